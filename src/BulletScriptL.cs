using UnityEngine;

public class BulletScriptL : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Bullets are a seventh of a tile, so TileScript.Start must have set TScale first or the
        // scale is zero.
        transform.localScale = TileScript.TScale/7;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves left in local space at the shared NPC bullet speed, independent of frame rate.
        transform.Translate(-NPCScript.bulletSpeed * Time.deltaTime, 0, 0);
    }
}
