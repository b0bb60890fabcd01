using UnityEngine;

public class BottomWallScript : MonoBehaviour
{
    public Transform Brick;
    private float xvalue;
    public Vector3 BrickPlace;
    public static float numBricks;

    // Start is called before the first frame update
    void Start()
    {
        xvalue = 2.5f;
        BrickPlace = new Vector3(GeneralScript.left - 43.7f, GeneralScript.bottom -1.5f, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // The counter is static, so all instances share it and together stop after 50 bricks.
        if (numBricks < 50)
        {
            Instantiate(Brick, BrickPlace, transform.rotation);
            // Each brick sits 2.5 units right of the last; 50 bricks span 125 units from left -
            // 43.7.
            BrickPlace = new Vector3(BrickPlace.x + xvalue, GeneralScript.bottom - 1.5f, 0);
            numBricks++;
            print(numBricks);
        }
    }
}
