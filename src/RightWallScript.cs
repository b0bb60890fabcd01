/*
 * Builds the right wall as a column of prefabs, one per frame, rising 2.5 units at a time from the
 * view's bottom edge at an x that sits 3.5 units in from the right edge. When the count reaches 5,
 * 15 and so on up to 95, a Quit prefab also goes in the next slot in the same frame. numBricks
 * counts both kinds, and once it reaches 100 nothing more is placed.
 */
using UnityEngine;

public class RightWallScript : MonoBehaviour
{
    public Transform Brick;
    public Transform Quit;
    private float yvalue;
    public Vector3 BrickPlace;
    /// <summary>
    /// Counts bricks and Quit objects together for this instance, and each placement adds one.
    /// </summary>
    public float numBricks;

    // Start is called before the first frame update
    void Start()
    {
        // Bottom and right come from GeneralScript's statics, which stay 0 until its Start has
        // run.
        BrickPlace = new Vector3(GeneralScript.right - 3.5f, GeneralScript.bottom, 100);
        yvalue = 2.5f;
    }

    // Update is called once per frame
    void Update()
    {
        // Places one brick per frame. At 2.5 units a slot, the 100th object sits 247.5 units above
        // the bottom edge.
        if (numBricks < 100)
        {
            Instantiate(Brick, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 3.5f, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        // At most one of these checks fires in a frame, because each one pushes the count one past
        // its target. For example, the brick that makes 5 is followed by a Quit that makes 6, so
        // the next Quit waits for the brick that makes 15. Over the whole run this gives 10 Quits
        // and 90 bricks.
        if (numBricks == 5)
        {
            Instantiate(Quit, BrickPlace, transform.rotation);
            // Moving BrickPlace up after placing the Quit keeps the next brick from landing on top
            // of it.
            BrickPlace = new Vector3(GeneralScript.right - 3.5f, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if (numBricks == 15)
        {
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 3.5f, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        } 
        if (numBricks == 25)
        {
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 3.5f, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 35){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 3.5f, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 45){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 3.5f, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 55){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 3.5f, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 65){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 3.5f, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 75){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 3.5f, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 85){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 3.5f, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
        if(numBricks == 95){
            Instantiate(Quit, BrickPlace, transform.rotation);
            BrickPlace = new Vector3(GeneralScript.right - 3.5f, BrickPlace.y + yvalue, 100);
            numBricks++;
            // The brick that makes 95 is followed by this Quit, which makes 96. Four more bricks
            // then bring the count to 100.
            print(numBricks);
        }

    }
}
