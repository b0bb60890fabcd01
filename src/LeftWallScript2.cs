using UnityEngine;

public class LeftWallScript2 : MonoBehaviour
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
        BrickPlace = new Vector3(GeneralScript.left + 1, GeneralScript.bottom, 100);
    }

    // Update is called once per frame
    void Update()
    {
        // This class has its own static counter, so it builds its column independently of
        // LeftWallScript.
        if (numBricks < 100)
        {
            Instantiate(Brick, BrickPlace, transform.rotation);
            // Column sits 1 unit inside the left edge, 2.5 units outward of LeftWallScript's
            // column.
            BrickPlace = new Vector3(GeneralScript.left + 1, BrickPlace.y + yvalue, 100);
            numBricks++;
            print(numBricks);
        }
    }
}
