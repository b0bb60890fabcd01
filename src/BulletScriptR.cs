using UnityEngine;

public class BulletScriptR : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        transform.localScale = TileScript.TScale/7;
        
    }

    // Update is called once per frame
    void Update()
    {
        // Mirror of BulletScriptL: moves right along local x at the shared speed.
        transform.Translate(NPCScript.bulletSpeed * Time.deltaTime, 0, 0);
        
    }
}
