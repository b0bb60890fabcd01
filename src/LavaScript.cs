using UnityEngine.SceneManagement;
using UnityEngine;

public class LavaScript : MonoBehaviour
{

    public float lavaspeed;
    // Start is called before the first frame update
    void Start()
    {
        // Starts 50 units below the screen bottom, giving the player time before it rises into
        // view.
        transform.position = new Vector3(transform.position.x, GeneralScript.bottom - 50, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        // Rises lavaspeed / 200 units per frame at 60 frames a second, whatever the frame rate.
        transform.position = new Vector3(transform.position.x, transform.position.y + lavaspeed / 200 * 60 * Time.deltaTime, transform.position.z);
    }

    void OnTriggerEnter(Collider other) {
        // Touching the player loads the game-over scene; the collider must be a trigger for this
        // to fire.
        if(other.tag.Equals("Player")) {
            SceneManager.LoadScene("GameOverScene");
        }
    }
}
