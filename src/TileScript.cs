/*
 * Fills the camera view with a grid of tiles one slot per frame and places NPCs at the ends of a
 * few random rows. Start splits the view into amountTiles (8) parts to size every prefab, and
 * publishes TScale and RampR as statics that the bullet, NPC and tile-collision scripts read.
 * Update first redraws the random NPC rows until all four differ, then moves a column cursor along
 * the row. When a row is finished, the cursor climbs one tile height.
 */
using UnityEngine;

public class TileScript : MonoBehaviour
{
    
    public Transform Tile;
    public Transform platform;
    public Transform Wall;
    public Transform Ramp;
    public Transform NPCR;
    public Transform NPCL;
    public Transform NPCR2;
    public Transform NPCL2;
    public Transform NPCR3;
    public Transform NPCL3;
    public Vector3 TilePos;
    public static Vector3 PlatPos;
    int column;
    int row;
    int amountTiles;
    int amountNpcsL;
    int amountNpcsR;
    int RanNum1;
    int RanNum2;
    int RanNum3;
    int RanNum4;
    int RanNumObstacle;
    int keepCountL;
    int keepCountR;
    
    public static Vector3 TScale;
    private float xScaleT;
    private float yScaleT;
    
    private static Vector3 PScale;
    private float xScaleP;
    private float yScaleP;

    private static Vector3 WScale;
    private float xScaleW;
    private float yScaleW;

    private static Vector3 RScale;
    private float xScaleR;
    private float yScaleR;
    public static Quaternion RampR;

    float height;
    float width;
    Vector3 startingPoint;

    // Start is called before the first frame update
    void Start()
    {
        Camera cam = Camera.main;
        height = 2f * cam.orthographicSize;
        width = height * cam.aspect;
        column = 0;
        row = 0;
        amountTiles = 8;
        amountNpcsL = 2;
        amountNpcsR = 2;
        keepCountL = 0;
        keepCountR = 0;
        // Random.Range with int bounds excludes the maximum, so each pick is a row from 1 to 7.
        RanNum1 = Random.Range(1, amountTiles); 
        RanNum2 = Random.Range(1, amountTiles);
        RanNum3 = Random.Range(1, amountTiles);
        RanNum4 = Random.Range(1, amountTiles);


        // For a 10 by 17.78 view: a tile is 2.22 by 1.25, a platform 2.22 by 0.156, a wall 0.278
        // by 1.25, and a ramp 0.278 thick and 2.55 long.
        xScaleT = width / amountTiles;
        yScaleT = height / amountTiles;
        TScale = new Vector3(xScaleT, yScaleT, 1);

        xScaleP = width / amountTiles;
        yScaleP = height / amountTiles / amountTiles;
        PScale = new Vector3(xScaleP, yScaleP, 1);

        xScaleW = width / amountTiles / amountTiles;
        yScaleW = height / amountTiles;
        WScale = new Vector3(xScaleW, yScaleW, 1);

        xScaleR = width / amountTiles / amountTiles;
        // Ramps are as long as the tile's diagonal.
        yScaleR = Mathf.Sqrt(xScaleT * xScaleT + yScaleT * yScaleT);
        RScale = new Vector3(xScaleR, yScaleR, 1);

        // Scales are written onto the prefab transforms so that each later Instantiate copies
        // them.
        Tile.transform.localScale = new Vector3(xScaleT, yScaleT, 1);
        // Centre of the bottom-left tile, half a tile in from the left and bottom edges. The edges
        // come from GeneralScript's statics, which are 0 until its Start has run.
        TilePos = new Vector3(GeneralScript.left + (Tile.transform.localScale.x/2), GeneralScript.bottom + (Tile.transform.localScale.y/2), 1);
        startingPoint = TilePos;

        platform.transform.localScale = PScale;
        Wall.transform.localScale = WScale;
        Ramp.transform.localScale = RScale;
        // TileCollision uses this rotation when it spawns ramp previews.
        RampR = Ramp.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        // Redraws until RanNum1 and RanNum2 differ and RanNum3 and RanNum4 differ from both and
        // from each other. After the first frame these loops exit at once.
        int rep1 = 1;
        while(rep1 == 1){
            if(RanNum1 == RanNum2){
            RanNum2 = UnityEngine.Random.Range(1, amountTiles);
            }else{
                rep1 = 0;
            }
        }
        int rep2 = 1;
        while(rep2 == 1){
            if(RanNum3 == RanNum1 || RanNum3 == RanNum2){
            RanNum3 = UnityEngine.Random.Range(1, amountTiles);
            }else if(RanNum4 == RanNum1 || RanNum4 == RanNum2){
                RanNum4 = UnityEngine.Random.Range(1, amountTiles);
            }else if(RanNum3 == RanNum4){
                RanNum3 = UnityEngine.Random.Range(1, amountTiles);
            }else{
                rep2 = 0;
            }
        }
        if (column < amountTiles)
        {
            // Last slot of row RanNum3, or of row RanNum4 while the count is below the limit.
            if(column == amountTiles - 1 && (row == RanNum3 || row == RanNum4 && keepCountR < amountNpcsR)){
                print("valid");
                // Places NPCL at the last column's position before the cursor moves past it.
                Instantiate(NPCL, TilePos, transform.rotation);
                keepCountR++;
                print(keepCountR);
            }

            // Edge columns 0 and 7 are skipped without a tile, while columns 1 to 6 each get one,
            // for six tiles per row.
            if (column == 0)
            {
                column++;
                TilePos += new Vector3(xScaleT, 0, 0);
            }
            else if (column == amountTiles - 1)
            {
                column++;
                TilePos += new Vector3(xScaleT, 0, 0);
            }
            else
            {
                Instantiate(Tile, TilePos, transform.rotation);
                TilePos += new Vector3(xScaleT, 0, 0);
                column++;
            }
        }
        else
        {
            // Row steps stop once row reaches 70, which gives rows 0 to 70. After that the cursor
            // stays at column 8 and nothing more is placed.
            if (row < (amountTiles - 1)*10)
            {
                // Sends the cursor back to the left column and up one tile height.
                TilePos.x = startingPoint.x;
                TilePos += new Vector3(0, yScaleT, 0);
                column = 0;
                row++;
            }

            // The && binds tighter than ||: row-start and RanNum1, or RanNum2 with count below the
            // limit.
            if (column == 0 && row == RanNum1 || row == RanNum2 && keepCountL < amountNpcsL)
            {
                // Runs once per row step, just after the cursor resets, so this NPC lands at
                // column 0 of the new row.
                Instantiate(NPCR, TilePos, transform.rotation);
                keepCountL++;
            }
        }
    }
}
