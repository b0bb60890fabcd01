/*
 * Works out the camera's visible world bounds once at startup and stores them in static fields for
 * other scripts to read. Keeps a static build mode that the F, E and R keys switch.
 */
using UnityEngine;

public class GeneralScript : MonoBehaviour
{
    public static float top;
    public static float bottom;
    public static float left;
    public static float right;

    /// <summary>
    /// Build mode that TileCollision reads: E gives 0, F gives 1 and R gives 2. Being a static int,
    /// it starts at 0.
    /// </summary>
    public static int BUILD;

    // Start is called before the first frame update
    void Start()
    {
        top = Camera.main.orthographicSize;
        // Bounds are symmetric about the origin. For example, orthographicSize 5 with aspect 1.6
        // gives top 5, bottom -5, right 8 and left -8.
        bottom = -top;
        right = top * Camera.main.aspect;
        left = -right;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            BUILD = 1;
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            BUILD = 0;
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            BUILD = 2;
        }
    }

    public int Build()
    {
        return BUILD;
    }

    public void PlaySound(AudioClip clip)
    {
        AudioSource ClickSound = GetComponent<AudioSource>();
        // Assigns and plays the clip unless that same clip is already playing, so repeated calls
        // don't restart it.
        if (!ClickSound.isPlaying || ClickSound.clip != clip)
        {
            ClickSound.clip = clip;
            ClickSound.Play();
        }
    }


}
