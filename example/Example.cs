// Plays Unity's part: builds the scenes that Unity's scene files would hold, runs them frame by frame
// and feeds them the commands read from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Example
{
    public static void Main() => Run(Console.In);

    /// <summary>
    /// Builds the game scene, then reads one command per line until the input ends. Commands that
    /// set input, wait or play a sound are followed by their frames; "show" and unrecognised lines
    /// end with continue and run no frame. Input set here lasts one frame, because Engine.Frame
    /// clears key presses and the click once it has run.
    /// </summary>
    public static void Run(TextReader input)
    {
        GeneralScript general = BuildGame();
        // Comparing the active scene's name with this one after each frame is how a script's
        // LoadScene is noticed and printed.
        string scene = SceneManager.GetActiveScene().name;
        // Clips are kept by name, so repeating "sound Click" hands PlaySound the same clip object
        // rather than a fresh one.
        var clips = new Dictionary<string, AudioClip>();
        for (string line; (line = input.ReadLine()) != null;)
        {
            // Runs of spaces are dropped. An empty line gives no words, so FirstOrDefault is null
            // and the line falls to the unknown-command case.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A command runs one frame unless "wait" sets the count. "wait 0" or a negative count
            // runs no frame, and a failed parse skips this case, so the line is reported as
            // unknown.
            int frames = 1;
            switch (words.FirstOrDefault())
            {
                // Enum.TryParse also accepts numbers such as "7", so IsDefined limits the command
                // to the named keys.
                case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key):
                    Input.down.Add(key);
                    break;
                case "mouse" when words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y):
                    Input.mousePosition = new Vector3(x, y, 0);
                    break;
                case "click" when words.Length == 1:
                    Input.mouseDown = true;
                    break;
                case "wait" when words.Length == 2 && int.TryParse(words[1], out frames):
                    break;
                // The game-over load destroys every object of the game scene. Object's null rule
                // then makes general compare equal to null, so from then on sound commands are
                // reported as unknown.
                case "sound" when words.Length == 2 && general != null:
                    if (!clips.TryGetValue(words[1], out AudioClip clip))
                    {
                        // A length of 1 is one second of Time.time, which is sixty frames at the
                        // default frame time.
                        clips[words[1]] = clip = new AudioClip { name = words[1], length = 1 };
                    }
                    general.PlaySound(clip);
                    break;
                case "show" when words.Length <= 2:
                    Show(words.ElementAtOrDefault(1) ?? "");
                    continue;
                default:
                    Console.WriteLine("unknown command: " + line);
                    continue;
            }
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
                // Activate renames the scene at the end of Frame, so the change shows right after
                // the frame that called LoadScene.
                if (SceneManager.GetActiveScene().name != scene)
                {
                    scene = SceneManager.GetActiveScene().name;
                    Console.WriteLine("scene " + scene);
                    // The load destroyed every object, so this scene is rebuilt here; any other
                    // loaded scene stays empty.
                    if (scene == "GameOverScene")
                    {
                        BuildGameOver();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Prints a line for each scene object whose name starts with the prefix, compared ordinally,
    /// e.g. "Wall(Clone) (-4.44, -4.38, 0.00) (0.28, 1.25, 1.00) collider off material Piece
    /// texture Hover". An empty prefix lists the whole scene.
    /// </summary>
    static void Show(string prefix)
    {
        foreach (GameObject gameObject in Engine.scene.Where(g => g.name.StartsWith(prefix, StringComparison.Ordinal)))
        {
            string line = gameObject.name + " " + gameObject.transform.position + " " + gameObject.transform.localScale;
            Collider collider = gameObject.GetComponent<Collider>();
            if (collider != null)
            {
                line += collider.enabled ? " collider on" : " collider off";
            }
            // Reads sharedMaterial, because reading material would give the renderer its own copy.
            Material material = gameObject.GetComponent<Renderer>()?.sharedMaterial;
            if (material != null)
            {
                line += " material " + material.name + (material.mainTexture != null ? " texture " + material.mainTexture.name : "");
            }
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Size 5 on the 1600 by 900 view spans y -5 to 5 and x ±5·16/9 ≈ ±8.89. At z -10, its +z rays
    /// reach pieces at z 0 and tiles at z 1.
    /// </summary>
    static void MakeCamera()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>().orthographicSize = 5;
        camera.transform.position = new Vector3(0, 0, -10);
    }

    // The game scene, made in the order its Start messages run.
    public static GeneralScript BuildGame()
    {
        MakeCamera();
        var general = new GameObject("General").AddComponent<GeneralScript>();
        general.gameObject.AddComponent<AudioSource>();

        var pieceMaterial = new Material { name = "Piece" };
        // Prefabs get no messages or hits. All three pieces share one Piece material until reading
        // Renderer.material gives a renderer its own copy.
        GameObject Piece(string name)
        {
            GameObject piece = Engine.Prefab(name);
            piece.AddComponent<BoxCollider>();
            piece.AddComponent<MeshRenderer>().sharedMaterial = pieceMaterial;
            return piece;
        }
        GameObject platform = Piece("Platform"), wall = Piece("Wall"), ramp = Piece("Ramp");
        // 45 degrees about z.
        ramp.transform.rotation = new Quaternion(0, 0, 0.3826834f, 0.9238795f);
        // Instantiate copies field values, so every Tile clone's TileCollision points at these
        // same piece prefabs and materials.
        GameObject tile = Engine.Prefab("Tile");
        tile.AddComponent<BoxCollider>();
        var collision = tile.AddComponent<TileCollision>();
        collision.Plat = platform;
        collision.Wall = wall;
        collision.Ramp = ramp;
        collision.hoverTex = new Texture { name = "Hover" };
        collision.placeMat = new Material { name = "Placed" };
        Transform bulletR = Engine.Prefab("BulletR").AddComponent<BulletScriptR>().transform;
        Transform bulletL = Engine.Prefab("BulletL").AddComponent<BulletScriptL>().transform;
        Transform Npc(string name, bool faceRight, int difficulty)
        {
            var npc = Engine.Prefab(name).AddComponent<NPCScript>();
            npc.faceRight = faceRight;
            npc.difficulty = difficulty;
            npc.bulletR = bulletR;
            npc.bulletL = bulletL;
            return npc.transform;
        }
        Transform npcR = Npc("NPCR", true, 1), npcL = Npc("NPCL", false, 2);
        Transform brick = Engine.Prefab("Brick").AddComponent<BoxCollider>().transform;
        GameObject quit = Engine.Prefab("Quit");
        quit.tag = "Quit";
        quit.AddComponent<BoxCollider>();

        var tiles = new GameObject("Tiles").AddComponent<TileScript>();
        tiles.Tile = tile.transform;
        tiles.platform = platform.transform;
        tiles.Wall = wall.transform;
        tiles.Ramp = ramp.transform;
        tiles.NPCR = npcR;
        tiles.NPCL = npcL;

        new GameObject("BottomWall").AddComponent<BottomWallScript>().Brick = brick;
        new GameObject("LeftWall").AddComponent<LeftWallScript>().Brick = brick;
        new GameObject("LeftWall2").AddComponent<LeftWallScript2>().Brick = brick;
        var right = new GameObject("RightWall").AddComponent<RightWallScript>();
        right.Brick = brick;
        right.Quit = quit.transform;
        var right2 = new GameObject("RightWall2").AddComponent<RightWallScript2>();
        right2.Brick = brick;
        right2.Quit = quit.transform;

        // Each frame a trigger's box is tested against every enabled collider, and a new overlap
        // sends OnTriggerEnter to both objects. This 20 by 10 box reaches 5 units above its
        // centre.
        var lava = new GameObject("Lava");
        lava.AddComponent<LavaScript>().lavaspeed = 5;
        lava.AddComponent<BoxCollider>().isTrigger = true;
        lava.transform.localScale = new Vector3(20, 10, 1);

        // The scripts hold no player controller, so the player stands still.
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<BoxCollider>();
        player.transform.position = new Vector3(0, -4, 0);
        return general;
    }

    /// <summary>
    /// A click at the screen centre (800, 450) lands on the origin, inside the 4 by 2 Quit box.
    /// </summary>
    public static void BuildGameOver()
    {
        MakeCamera();
        new GameObject("Return").AddComponent<ReturnScript>();
        var quit = new GameObject("Quit") { tag = "Quit" };
        quit.AddComponent<BoxCollider>();
        quit.transform.localScale = new Vector3(4, 2, 1);
    }
}
