/*
 * Tests the game with xUnit. Each test clears the shared scene and statics with Reset, builds a
 * scene through Example, steps Engine.Frame, and checks Engine.scene, the scripts' statics or
 * console output captured by Printed. Input is set just before a frame, as Mouse does, because
 * Frame clears key presses and the click afterwards while the mouse position stays. The layout
 * numbers follow from the 1600 by 900 orthographic camera of size 5, which shows x from Left to
 * -Left and y from -5 to 5.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scene and the scripts' statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Left is -5·1600/900, the camera's left edge; Bottom is minus its orthographic size.
    /// </summary>
    const float Left = -8.888889f, Bottom = -5;

    // Clears the last test's scene and the statics that outlive scenes.
    static void Reset()
    {
        // A load plus one frame destroys every object the last test left and makes "Empty" the
        // active scene.
        SceneManager.LoadScene("Empty");
        Engine.Frame();
        // Frame never resets the mouse position or the frame time, and the scripts' statics
        // outlive loads, so they are set back here.
        Input.mousePosition = default;
        Time.deltaTime = 1f / 60;
        GeneralScript.BUILD = 0;
        BottomWallScript.numBricks = LeftWallScript.numBricks = LeftWallScript2.numBricks = 0;
    }

    static GeneralScript NewGame()
    {
        Reset();
        return Example.BuildGame();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    static GameObject[] Named(string name) => Engine.scene.Where(g => g.name == name).ToArray();

    /// <summary>
    /// Restores standard output in finally, so a throwing action does not leave the console
    /// redirected.
    /// </summary>
    static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// The click is cleared by this frame, but the position stays for later frames.
    /// </summary>
    static void Mouse(float x, float y, bool click = false)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseDown = click;
        Engine.Frame();
    }

    [Fact]
    public void ExampleRunsTypedCommands()
    {
        Reset();
        // Pixel (300, 56) is world (-5.56, -4.38), which lies inside the bottom tile of slot 1.
        // After "key F" the wall preview sits half a tile width right of that tile's centre, at x
        // -4.44.
        string output = Printed(() => Example.Run(new StringReader("wait 3\nkey F\nmouse 300 56\nwait 1\nshow Wall\nsound Click\nfly\n")));
        Assert.Contains("Wall(Clone) (-4.44, -4.38, 0.00) (0.28, 1.25, 1.00) collider off material Piece texture Hover", output);
        Assert.Contains("playing Click", output);
        Assert.Contains("unknown command: fly", output);
    }

    [Fact]
    public void EdgesComeFromTheCameraAndKeysPickTheBuildMode()
    {
        GeneralScript general = NewGame();
        Engine.Frame();
        Assert.Equal((5f, -5f), (GeneralScript.top, GeneralScript.bottom));
        Assert.Equal(8.89f, GeneralScript.right, 2);
        Assert.Equal(-8.89f, GeneralScript.left, 2);
        // Each key is down for one frame, and Build then reports F as 1, R as 2 and E as 0.
        foreach ((KeyCode key, int mode) in new[] { (KeyCode.F, 1), (KeyCode.R, 2), (KeyCode.E, 0) })
        {
            Input.down.Add(key);
            Engine.Frame();
            Assert.Equal(mode, general.Build());
        }
    }

    [Fact]
    public void PlaySoundRestartsOnlyWhenIdleOrSwitchingClips()
    {
        GeneralScript general = NewGame();
        var click = new AudioClip { name = "Click", length = 1 };
        var boom = new AudioClip { name = "Boom", length = 1 };
        string output = Printed(() =>
        {
            // Thirty frames is half a second into the one-second clip, so Click does not restart
            // but Boom, a different clip, does. After 61 more frames, just over a second, Boom has
            // ended and Click plays again.
            general.PlaySound(click);
            Frames(30);
            general.PlaySound(click);
            general.PlaySound(boom);
            Frames(61);
            general.PlaySound(click);
        });
        Assert.Equal(new[] { "playing Click", "playing Boom", "playing Click" }, output.Split('\n').Where(l => l.StartsWith("playing")));
    }

    [Fact]
    public void TilesFillSixSlotsOfSeventyOneRows()
    {
        NewGame();
        Frames(700);
        Transform[] tiles = Named("Tile(Clone)").Select(g => g.transform).ToArray();
        // Six filled slots in each of 71 rows.
        Assert.Equal(426, tiles.Length);
        Vector3 scale = TileScript.TScale;
        // The 17.78 by 10 view split eight ways: about 2.22 wide and 1.25 high.
        Assert.Equal((2.22f, 1.25f, 1f), (MathF.Round(scale.x, 2), scale.y, scale.z));
        // Slots 1 to 6 of each row; slots 0 and 7 stay empty.
        int[] slots = tiles.Select(t => (int)MathF.Round((t.position.x - Left - scale.x / 2) / scale.x)).Distinct().OrderBy(s => s).ToArray();
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, slots);
        Assert.Equal(71, tiles.Select(t => MathF.Round(t.position.y, 2)).Distinct().Count());
        // The lowest row's centre sits half a tile height above the bottom edge.
        Assert.Equal(Bottom + 0.625f, tiles.Min(t => t.position.y), 3);
        Assert.All(tiles, t => Assert.Equal((1f, scale.x, scale.y), (t.position.z, t.localScale.x, t.localScale.y)));
        TileCollision prefab = Named("Tile(Clone)")[0].GetComponent<TileCollision>();
        // A platform is an eighth of a tile high, a wall an eighth of a tile wide, and a ramp as
        // long as the tile's diagonal, about 2.55.
        Assert.Equal(scale.y / 8, prefab.Plat.transform.localScale.y, 4);
        Assert.Equal(scale.x / 8, prefab.Wall.transform.localScale.x, 4);
        Assert.Equal(MathF.Sqrt(scale.x * scale.x + scale.y * scale.y), prefab.Ramp.transform.localScale.y, 4);
        Assert.Equal(prefab.Ramp.transform.rotation, TileScript.RampR);
    }

    [Fact]
    public void NpcsSpawnInTheSideSlotsOfTheChosenRows()
    {
        // Games whose third and fourth row picks come in either order.
        for (int seed = 0; seed < 6; seed++)
        {
            UnityEngine.Random.InitState(seed);
            NewGame();
            Frames(80);
            // NPCR clones stand at the centre of slot 0 and NPCL clones at the centre of slot 7.
            foreach ((string name, float x) in new[] { ("NPCR(Clone)", Left + 1.111f), ("NPCL(Clone)", -Left - 1.111f) })
            {
                Transform[] npcs = Named(name).Select(g => g.transform).ToArray();
                Assert.Equal(2, npcs.Length);
                Assert.All(npcs, npc => Assert.Equal(x, npc.position.x, 2));
                Assert.NotEqual(npcs[0].position.y, npcs[1].position.y);
            }
        }
    }

    [Fact]
    public void TileShowsThePreviewOfTheModeAndPlacesItOnClick()
    {
        NewGame();
        Frames(4);
        Transform tile = Named("Tile(Clone)")[0].transform;
        // The preview sits on the tile's lower edge at z 0, with its collider off and the hover
        // texture. The prefab's material keeps no texture, so the texture went onto a copy.
        Mouse(300, 56);
        GameObject platform = Assert.Single(Named("Platform(Clone)"));
        Assert.Equal((tile.position.x, tile.position.y - 0.625f, 0f), (platform.transform.position.x, platform.transform.position.y, platform.transform.position.z));
        Assert.False(platform.GetComponent<BoxCollider>().enabled);
        Assert.Equal("Hover", platform.GetComponent<MeshRenderer>().sharedMaterial.mainTexture.name);
        Assert.Null(tile.GetComponent<TileCollision>().Plat.GetComponent<MeshRenderer>().sharedMaterial.mainTexture);

        // The click turns the preview into a placed piece: collider on, Placed material.
        Mouse(300, 56, click: true);
        Assert.True(platform.GetComponent<BoxCollider>().enabled);
        Assert.Equal("Placed", platform.GetComponent<MeshRenderer>().sharedMaterial.name);

        // Leaving keeps the placed platform and removes another tile's preview; the tile shows no
        // second platform.
        Mouse(500, 56);
        // Pixel 500 is x -3.33, the tile in the next slot.
        Mouse(300, 56);
        Assert.Same(platform, Assert.Single(Named("Platform(Clone)")));

        Input.down.Add(KeyCode.F);
        // The key is down only for the first of the two frames. The wall preview then sits on the
        // tile's right edge at its centre height.
        Frames(2);
        GameObject wall = Assert.Single(Named("Wall(Clone)"));
        Assert.Equal(tile.position.x + TileScript.TScale.x / 2, wall.transform.position.x, 4);
        Assert.Equal(tile.position.y, wall.transform.position.y);
        Assert.False(wall.GetComponent<BoxCollider>().enabled);

        // A tile not yet hovered shows the wall of the current mode.
        Mouse(700, 56);
        // Pixel 700 is x -1.11, the centre of slot 3. The old preview was destroyed and so
        // compares equal to null, and the new wall is half a width right of that centre.
        Assert.True(wall == null);
        Assert.Equal(tile.position.x + 2.5f * TileScript.TScale.x, Assert.Single(Named("Wall(Clone)")).transform.position.x, 4);
        Assert.Same(platform, Assert.Single(Named("Platform(Clone)")));
    }

    [Fact]
    public void LeftFacingNpcIsMirroredAndFiresLeft()
    {
        NewGame();
        // The clone's Start runs on the frame after the one that made it.
        while (Named("NPCL(Clone)").Length == 0)
        {
            Engine.Frame();
        }
        Transform npc = Named("NPCL(Clone)")[0].transform;
        Engine.Frame();
        // A negative x scale mirrors the NPC; its width is a quarter of a tile.
        Assert.Equal(-TileScript.TScale.x / 4, npc.localScale.x, 4);
        int waited = 1;
        while (Named("BulletL(Clone)").Length == 0 && waited < 300)
        {
            Engine.Frame();
            waited++;
        }
        // Difficulty 2 waits 3 or 4 seconds.
        Assert.InRange(waited, 181, 242);
        Transform bullet = Named("BulletL(Clone)").Select(g => g.transform).Single();
        Vector3 start = bullet.position;
        // Compared through the two-decimal ToString: the bullet starts one unit further along z
        // than a left-facing NPC.
        Assert.Contains(Named("NPCL(Clone)"), n => (n.transform.position + new Vector3(0, 0, 1)).ToString() == start.ToString());
        Frames(60);
        // Sixty frames make one second, in which the bullet moves 4 units toward -x.
        Assert.Equal(start.x - 4, bullet.position.x, 3);
        Assert.Equal(TileScript.TScale.y / 7, bullet.localScale.y, 4);
    }

    [Fact]
    public void LavaRisesPastBricksAndEndsTheGameOnThePlayer()
    {
        NewGame();
        Engine.Frame();
        Transform lava = Named("Lava")[0].transform;
        // The lava starts 50 below the bottom edge and rises 0.025 a frame at 60 frames a second,
        // 1.5 units a second.
        Assert.Equal(Bottom - 50 + 0.025f, lava.position.y, 3);
        Engine.Frame();
        Assert.Equal(Bottom - 50 + 0.05f, lava.position.y, 3);
        // At 30 frames a second a frame rises twice as far.
        Time.deltaTime = 1f / 30;
        Engine.Frame();
        Time.deltaTime = 1f / 60;
        // 0.05 after two frames, plus a doubled step of 0.05.
        Assert.Equal(Bottom - 50 + 0.1f, lava.position.y, 3);
        // The bottom wall's untagged bricks at y -6.5 are touched first and load nothing.
        Frames(1760);
        // After 1763 frames the centre is near -55 + 44.1 = -10.9. The top, at about -5.9, then
        // overlaps the bricks at -6.5 but not the player's lower edge at -4.5.
        Assert.InRange(lava.position.y + 5, -6, -5);
        Assert.Equal("Empty", SceneManager.GetActiveScene().name);
        // 120 more frames raise the top 3 units, to about -2.9, over the player. The load then
        // empties the scene, and nothing rebuilds it.
        Frames(120);
        Assert.Equal("GameOverScene", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.scene);
    }

    [Fact]
    public void WallsRiseOnePieceAFrame()
    {
        NewGame();
        Frames(101);
        Vector3[] bottom = Named("Brick(Clone)").Select(g => g.transform.position).Where(p => p.y == Bottom - 1.5f).ToArray();
        // Bricks 1.5 below the view, 50 of them spaced 2.5 apart from Left - 43.7.
        Assert.Equal(50, bottom.Length);
        Assert.Equal(Enumerable.Range(0, 50).Select(i => MathF.Round(Left - 43.7f + 2.5f * i, 2)), bottom.Select(p => MathF.Round(p.x, 2)));
        // About 5.39: 90 bricks, with a Quit clone at steps 5, 15, … 95 of 2.5.
        float x = -Left - 3.5f;
        Assert.Equal(90, Named("Brick(Clone)").Count(g => g.transform.position.x == x));
        float[] quits = Named("Quit(Clone)").Select(g => g.transform.position).Where(p => p.x == x).Select(p => p.y).ToArray();
        Assert.Equal(Enumerable.Range(0, 10).Select(i => Bottom + 2.5f * (5 + 10 * i)), quits);
    }

    [Fact]
    public void ClickOnQuitPrintsHitQuit()
    {
        Reset();
        Example.BuildGameOver();
        // Pixel (800, 450) is the origin, inside Quit. (1250, 720) is (5.0, 3.0), inside this box,
        // and (100, 100) is (-7.78, -3.89), inside neither.
        var box = new GameObject("Box");
        box.AddComponent<BoxCollider>();
        box.transform.position = new Vector3(5, 3, 0);
        Assert.Contains("hit quit", Printed(() => Mouse(800, 450, click: true)));
        Assert.DoesNotContain("hit quit", Printed(() => Mouse(1250, 720, click: true)));
        Assert.DoesNotContain("hit quit", Printed(() => Mouse(100, 100, click: true)));
    }
}
