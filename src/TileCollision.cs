/*
 * Lets the player preview and place a platform, wall or ramp on the tile under the mouse, with the
 * kind chosen by GeneralScript.BUILD. Entering the tile spawns a preview of the current kind with
 * its collider off. While the mouse hovers, a mode change replaces an unplaced preview with the
 * new kind, and the current preview gets hoverTex. A left click turns the collider on, applies
 * placeMat and marks that kind as placed, so it stays. Leaving the tile destroys an unplaced
 * preview of the current kind, and a placed kind gets no new preview on this tile.
 */
using UnityEngine;

public class TileCollision : MonoBehaviour
{
    public GameObject Plat;
    /// <summary>
    /// Holds the platform preview or the placed platform, and platplaced tells which. WallStore and
    /// RampStore work the same way for their kinds.
    /// </summary>
    GameObject PlatStore;
    public GameObject Wall;
    GameObject WallStore;
    public GameObject Ramp;
    GameObject RampStore;
    private bool click;
    private bool platplaced;
    private bool wallplaced;
    private bool rampplaced;
    /// <summary>
    /// Mode copied from GeneralScript.BUILD in OnMouseOver. OnMouseEnter and OnMouseExit use this
    /// copy, so they see the mode from the last hover frame, which is 0 before the first one.
    /// </summary>
    private int build;
    private Quaternion RampRotation;

    public Texture hoverTex;
    public Material placeMat;

    // Start is called before the first frame update
    void Start()
    {
        platplaced = false;
        wallplaced = false;
        rampplaced = false;
        RampRotation = new Quaternion(0,0,45,0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnMouseEnter()
    {
        if(build == 0 && platplaced == true){
            return;
        }
        if(build == 0 && platplaced == false){
            // Puts the platform half a tile height below the tile's centre, along its bottom edge,
            // at 1 less in z.
            PlatStore = Instantiate(Plat, transform.position - new Vector3(0, TileScript.TScale.y/2, 1), transform.rotation);
            // Disabling the collider keeps an unplaced preview from affecting physics until a
            // click places it.
            PlatStore.GetComponent<BoxCollider>().enabled = false;
        }
        if(build == 1 && wallplaced == true){
            return;
        }
        if(build == 1 && wallplaced == false){
            // Puts the wall half a tile width to the right, on the tile's right edge, at 1 less in
            // z.
            WallStore = Instantiate(Wall, transform.position + new Vector3(TileScript.TScale.x/2, 0, -1), transform.rotation);
            WallStore.GetComponent<BoxCollider>().enabled = false;
        }
        if(build == 2 && rampplaced == true){
            return;
        }
        if(build == 2 && rampplaced == false){
            // Centres the ramp on the tile and gives it the rotation that TileScript copied from
            // the ramp prefab.
            RampStore = Instantiate(Ramp, transform.position - new Vector3(0, 0, 1), TileScript.RampR);
            RampStore.GetComponent<BoxCollider>().enabled = false;
        }
        
    }

    void OnMouseOver()
    {
        // Reads the mode again on every hover frame, so a key press takes effect without leaving
        // the tile.
        build = GeneralScript.BUILD;
        // If the current kind is already placed, only a leftover unplaced preview of another kind
        // is cleared. Otherwise there is nothing to do this frame.
        if(build == 0 && platplaced == true){
            if(WallStore != null && wallplaced == false){
                Destroy(WallStore);
            }else if(RampStore != null && rampplaced == false){
                Destroy(RampStore);
            }else{
                return;
            }
        }else if(build == 0){
            // Here the current kind has no preview but another kind has one, because the mode just
            // changed. That preview is destroyed if unplaced, and OnMouseEnter spawns the current
            // kind.
            if(WallStore != null && PlatStore == null){
                if(wallplaced == true){
                    OnMouseEnter();
                }else{
                    Destroy(WallStore);
                    OnMouseEnter();
                }
            }else if(RampStore != null && PlatStore == null){
                if(rampplaced == true){
                    OnMouseEnter();
                    print("ONMOUSECALLING");
                }else{
                    Destroy(RampStore);
                    OnMouseEnter();
                }
            }else if(WallStore != null && wallplaced == false){
                Destroy(WallStore);
            }else if(RampStore != null && rampplaced == false){
                Destroy(RampStore);
            }
            // Gives the current preview hoverTex on every hover frame while it is unplaced.
            PlatStore.GetComponent<MeshRenderer>().material.mainTexture = hoverTex;
        }
        if(build == 1 && wallplaced == true){
            if(PlatStore != null && platplaced == false){
                Destroy(PlatStore);
            }else if(RampStore != null && rampplaced == false){
                Destroy(RampStore);
            }else{
                return;
            }
        }else if(build == 1){
            if(PlatStore != null && WallStore == null){
                if(platplaced == true){
                    OnMouseEnter();
                    print("ONMOUSECALLING");
                }else{
                    Destroy(PlatStore);
                    OnMouseEnter();
                }
            }else if(RampStore != null && WallStore == null){
                if(rampplaced == true){
                    OnMouseEnter();
                    print("ONMOUSECALLING");
                }else{
                    Destroy(RampStore);
                    OnMouseEnter();
                }
            }else if(PlatStore != null && platplaced == false){
                Destroy(PlatStore);
            }else if(RampStore != null && rampplaced == false){
                Destroy(RampStore);
            }
            WallStore.GetComponent<MeshRenderer>().material.mainTexture = hoverTex;
        }
        if(build == 2 && rampplaced == true){
            if(PlatStore != null && platplaced == false){
                Destroy(PlatStore);
            }else if(WallStore != null && wallplaced == false){
                Destroy(WallStore);
            }else{
                return;
            }
        }else if(build == 2){
            if(PlatStore != null && RampStore == null){
                if(platplaced == true){
                    OnMouseEnter();
                    print("ONMOUSECALLING");
                }else{
                    Destroy(PlatStore);
                    OnMouseEnter();
                }
            }else if(WallStore != null && RampStore == null){
                if(wallplaced == true){
                    OnMouseEnter();
                }else{
                    Destroy(WallStore);
                    OnMouseEnter();
                }
            }else if(WallStore != null && wallplaced == false){
                Destroy(WallStore);
            }else if(PlatStore != null && platplaced == false){
                Destroy(PlatStore);
            }
            RampStore.GetComponent<MeshRenderer>().material.mainTexture = hoverTex;
        }
        // A click makes the current preview permanent: the collider goes on, placeMat replaces the
        // material, and the flag is set so later enter, exit and mode-change passes leave it
        // alone.
        if(Input.GetMouseButtonDown(0)){
            if(build == 0){
                PlatStore.GetComponent<BoxCollider>().enabled = true;
                PlatStore.GetComponent<MeshRenderer>().material = placeMat;
                platplaced = true;
                return;
            }else if(build == 1){
                WallStore.GetComponent<BoxCollider>().enabled = true;
                WallStore.GetComponent<MeshRenderer>().material = placeMat;
                wallplaced = true;
                return;
            }else if(build == 2){
                RampStore.GetComponent<BoxCollider>().enabled = true;
                RampStore.GetComponent<MeshRenderer>().material = placeMat;
                rampplaced = true;
                return;
            }
        }
    }

    void OnMouseExit()
    {
        // Only an unplaced preview of the current kind is removed, judged by the mode cached
        // during hover.
        if(build == 0 && !platplaced){
            Destroy(PlatStore);
        }
        if(build == 1 && !wallplaced){
            Destroy(WallStore);
        }
        if(build == 2 && !rampplaced){
            Destroy(RampStore);
        }
        

    }

}
