using UnityEngine;

public class LeftWallScript : MonoBehaviour
{
    public Transform Brick;
    private float yvalue;
    public Vector3 BrickPlace;
    public static float numBricks;
    public static float numBricks2;

    // Start is called before the first frame update
    void Start()
    {
        yvalue = 2.5f;
        BrickPlace = new Vector3(GeneralScript.left + 3.5f, GeneralScript.bottom, 100);
    }

    // Update is called once per frame
    void Update()
    {
        // Static counter shared across instances; 100 bricks at 2.5 spacing make a 250-unit
        // column.
        if (numBricks < 100)
        {
            Instantiate(Brick, BrickPlace, transform.rotation);
            // X is recomputed from the screen edge each time, so only y advances.
            BrickPlace = new Vector3(GeneralScript.left + 3.5f, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
    }
}
