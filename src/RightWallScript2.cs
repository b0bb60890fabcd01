/*
 * Builds a column of prefabs one unit in from the view's right edge, one per frame, starting at
 * the bottom edge and rising 2.5 units per slot. When the count reaches 5, 15 and so on up to 95,
 * a Quit prefab also goes into the next slot in the same frame. numBricks counts both kinds, and
 * placement stops at 100.
 */
using UnityEngine;

public class RightWallScript2 : MonoBehaviour
{
    public Transform Brick;
    public Transform Quit;
    private float yvalue;
    public Vector3 BrickPlace;
    /// <summary>
    /// Count for this instance of every object placed, bricks and Quits alike.
    /// </summary>
    public float numBricks;

    // Start is called before the first frame update
    void Start()
    {
        // Bottom and right come from GeneralScript's statics, which stay 0 until its Start has
        // run.
        BrickPlace = new Vector3(GeneralScript.right - 1, GeneralScript.bottom, 100);
        yvalue = 2.5f;
    }

    // Update is called once per frame
    void Update()
    {
        // Places one brick per frame. The last of the 100 slots sits 99 × 2.5 = 247.5 units above
        // the bottom edge.
        if (numBricks < 100)
        {
            Instantiate(Brick, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 1, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        // No more than one of these checks can fire in a frame, since each leaves the count one
        // past its own target. The brick that makes 5 is followed by a Quit that makes 6, and the
        // next Quit waits for the brick that makes 15. The finished column holds 90 bricks and 10
        // Quits.
        if (numBricks == 5)
        {
            Instantiate(Quit, BrickPlace, transform.rotation);
            // Moving BrickPlace up after the Quit keeps the next brick out of its slot.
            BrickPlace = new Vector3(GeneralScript.right - 1, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if (numBricks == 15)
        {
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 1, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        } 
        if (numBricks == 25)
        {
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 1, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 35){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 1, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 45){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 1, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 55){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 1, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 65){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 1, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 75){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 1, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 85){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 1, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 95){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 1, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }

    }
}
