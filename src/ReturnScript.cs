using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only the press frame counts, so holding the button does not repeat the raycast each
        // frame.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Casts up to 100 units from the main camera through the cursor; only 3D colliders can
            // be hit.
            if (Physics.Raycast(ray.origin, ray.direction, out hit, 100))
            {
                if (hit.transform.tag == "Quit")
                {
                    print("hit quit");
                }
            }
        }
    }
}
