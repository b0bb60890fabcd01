/*
 * Fires a bullet from the NPC after a random wait, to the right or the left depending on
 * faceRight, and draws a new wait after each shot. The range for the wait depends on difficulty.
 * Start sets the static bulletSpeed that both bullet scripts read every frame.
 */
using UnityEngine;


public class NPCScript : MonoBehaviour
{
    float Deltacount;
    int ranTime;
    public bool faceRight;
    public int difficulty;

    public Transform bulletR;
    public Transform bulletL;

    public static float bulletSpeed;

    // Start is called before the first frame update
    void Start()
    {
        bulletSpeed = 4f;
        transform.localScale = TileScript.TScale / 4;
        Vector3 temp = transform.localScale;
        // Negating x mirrors the NPC, so one that does not face right is drawn flipped.
        temp.x = -temp.x;
        if (!faceRight)
        {
            transform.localScale = temp;
        }
        switch (difficulty)
        {
            case 1:
                // Random.Range with int bounds excludes the maximum. Difficulty 1 waits 4 or 5 s,
                // difficulty 2 waits 3 or 4 s, and any other value waits 1 to 3 s.
                ranTime = Random.Range(4, 6);
                break;
            case 2:
                ranTime = Random.Range(3, 5);
                break;
            default:
                ranTime = Random.Range(1, 4);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        Deltacount += Time.deltaTime;
        // Deltacount counts the seconds since the last shot and is reset after firing. With
        // ranTime 4, the shot comes on the first frame past 4 s.
        if (Deltacount > ranTime)
        {
            if (faceRight)
            {
                Instantiate(bulletR, transform.position + new Vector3(0, 0, 1), transform.rotation);
            }
            else
            {
                Instantiate(bulletL, transform.position + new Vector3(0, 0, 1), transform.rotation);
            }
            switch (difficulty)
            {
                case 1:
                    ranTime = Random.Range(4, 6);
                    break;
                case 2:
                    ranTime = Random.Range(3, 5);
                    break;
                default:
                    ranTime = Random.Range(1, 4);
                    break;
            }
            Deltacount = 0;

        }
    }
}
