/*
 * Plays the game through one shared Host much as a player would, and reads the results back from
 * the scene by object name: cell tints, the counter's digit images, marker positions and the
 * line's colour. Each test first calls Begin, which puts in a scripted random source and clicks
 * "refr" to start a new round, and then sends clicks, touches and keys. Script sets which 20-cell
 * block of Res.pack Init hides as the fleet and which cells the computer fires at, so each reply
 * can be predicted. The scene and Init's state outlive each test, so every test starts from
 * Begin's reset, not from a new scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Init keeps its state in statics: one scene serves every test, one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Built once, when the class is first used; its constructor makes the camera and runs Init's
    /// Awake and Start, so this scene serves all the tests.
    /// </summary>
    private static readonly Host host = new Host();

    // A valid fleet for P1 ("xy"): 33 ends a ship whose cells at -10, -1 and +10 are empty.
    private static readonly string[] Fleet = { "00", "10", "20", "30", "33", "34", "35", "58", "68", "78",
                                               "90", "91", "06", "16", "62", "63", "55", "99", "09", "83" };

    // Numbers for Init's Random.Range: the hidden fleet it takes, then the computer's shots from
    // Cells while any are left; the rest from a fixed seed.
    private class Script : System.Random
    {
        /// <summary>
        /// The index of the 20-byte block of Res.pack that is returned when Init picks its hidden
        /// fleet.
        /// </summary>
        public int fleet;
        public Queue<int> Cells = new Queue<int>();

        /// <summary>
        /// Seed 1 makes the numbers drawn after the script runs out the same on every run.
        /// </summary>
        public Script() : base(1) { }

        /// <summary>
        /// The stub's Random.Range passes its bounds straight to Next, so every integer the game
        /// draws comes through here.
        /// </summary>
        public override int Next(int minValue, int maxValue)
        {
            // A draw is known by its upper bound alone: a bound equal to the number of 20-byte
            // fleets means the fleet pick, and 100 means a cell. For example, 60 bytes give a
            // bound of 3, and fleet 2 picks bytes 40 to 59. Any other draw with the same bound is
            // answered the same way.
            if (maxValue == Res.pack.Length / 20) { return fleet; }
            // Once Cells is empty, cell draws fall through to the seeded base.
            if ((maxValue == 100) && (Cells.Count > 0)) { return Cells.Dequeue(); }
            return base.Next(minValue, maxValue);
        }
    }

    //**************************************************************
    private static Script Begin()
    {
        // Each test gets a new Script, so a fleet or queue set in one test does not carry into the
        // next. The tests set fleet and Cells after Begin returns, before the shots that need
        // them.
        Script s = new Script();
        UnityEngine.Random.source = s;
        // The quit tests leave this true; clearing it lets the next test start with it false.
        Application.quit = false;
        host.Run("click refr");
        return s;
    }

    /// <summary>
    /// Each cell gets a full Run, so its half second of frames ends before the next click.
    /// </summary>
    private static void Click(string grid, IEnumerable<string> cells)
    {
        foreach (string c in cells) { host.Run("click " + grid + c); }
    }

    /// <summary>
    /// A name that is not in the scene throws rather than giving a default colour.
    /// </summary>
    private static Color32 Color(string name) { return GameObject.Find(name).GetComponent<SpriteRenderer>().color; }

    private static string Image(string name)
    {
        // The match is by array identity, so this is null for any texture whose bytes are not one
        // of Res's own arrays.
        return Host.Image(GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.texture.image);
    }

    // The counter: "c1" shows the tens, "c0" the ones.
    private static int Count() { return int.Parse(Image("c1").Substring(1) + Image("c0").Substring(1)); }

    // The markers of a kind ("sun", "red") standing on a cell.
    private static int Markers(string kind, string cell)
    {
        Vector3 p = GameObject.Find(cell).transform.position;
        // Only x and y are compared, within 0.001; the marker's z plays no part.
        return GameObject.LstScene.Count(go => go.name.StartsWith(kind) &&
            Math.Abs(go.transform.position.x - p.x) < 0.001f && Math.Abs(go.transform.position.y - p.y) < 0.001f);
    }

    // The markers the computer dropped on P1 (z 0) or the player on P2 (z 2).
    private static int Shots(float z)
    {
        // The names are matched by prefix and z is compared exactly.
        return GameObject.LstScene.Count(go => (go.name.StartsWith("sun") || go.name.StartsWith("red")) && go.transform.position.z == z);
    }

    private static List<string> Hidden(int fleet)
    {
        // A byte value of 7 becomes "07", to match the cell names "P1:07" and "P2:07".
        return Res.pack.Skip(fleet * 20).Take(20).Select(b => b.ToString("00")).ToList();
    }

    private static List<string> Misses(int fleet)
    {
        List<string> hidden = Hidden(fleet);
        // Misses are in ascending order, so misses[0] is the lowest cell with no ship in it.
        return Enumerable.Range(0, 100).Select(i => i.ToString("00")).Where(c => !hidden.Contains(c)).ToList();
    }

    private static string Printed(string line)
    {
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        // The stub's OpenURL writes the address to Console, so redirecting Console.Out during the
        // Run captures it; finally puts the old writer back even if Run throws.
        Console.SetOut(sw);
        try { host.Run(line); }
        finally { Console.SetOut(old); }
        return sw.ToString();
    }

    /// <summary>
    /// An error bar is checked by its tint and its height only.
    /// </summary>
    private static void Bar(string name, Color32 color, float y)
    {
        GameObject go = GameObject.Find(name);
        Assert.Equal(color, go.GetComponent<SpriteRenderer>().color);
        Assert.Equal(y, go.transform.position.y);
    }

    //**************************************************************
    // job 1
    [Fact]
    public void StartShowsCameraIconsVersionCounterLineAndGrids()
    {
        Begin();
        Camera cam = Camera.main;
        Assert.True(cam.orthographic);
        Assert.Equal(CameraClearFlags.SolidColor, cam.clearFlags);
        Assert.Equal(GO.Color_bg, cam.backgroundColor);
        Assert.Equal("backspace question refr", Image("backspace") + " " + Image("question") + " " + Image("refr"));
        Assert.Equal("c2 point c3", Image("ver0") + " " + Image("ver1") + " " + Image("ver2"));
        Assert.Equal(0, Count());
        Assert.Equal(GO.ColorDarkBlue, Color("line"));
        // Both grids, all 200 cells, start white.
        for (int i = 0; i < 100; i++)
        {
            Assert.Equal(GO.ColorWhite, Color("P1:" + i.ToString("00")));
            Assert.Equal(GO.ColorWhite, Color("P2:" + i.ToString("00")));
        }
    }

    [Fact]
    public void StartWithoutMainCameraShowsTheRedBar()
    {
        Begin();
        GameObject cam = GameObject.Find("Main Camera");
        cam.name = "Other Camera";
        // With the camera renamed, Camera.main finds nothing, so a second Init's Start should show
        // the start error bar; finally restores the name so later tests keep their camera.
        try { Host.Call(new GameObject("Init 2").AddComponent<Init>(), "Start"); }
        finally { cam.name = "Main Camera"; }
        Bar("repStart", GO.ColorRed, 5f);
    }

    //**************************************************************
    // job 2
    [Fact]
    public void PlacingSetsAndClearsCellsAndACompleteFleetAllowsFiring()
    {
        Begin();
        // The first click sets the cell, and a second click on it clears it again.
        host.Run("click P1:00");
        Assert.Equal(GO.ColorClick, Color("P1:00"));
        host.Run("click P1:00");
        Assert.Equal(GO.ColorWhite, Color("P1:00"));

        // Only once Fleet is fully placed does a click on P2 count as a shot.
        Click("P1:", Fleet);
        host.Run("click P2:00");
        Assert.Equal(1, Count());
    }

    [Theory]
    [InlineData("11", "00")]                    // corner, touching at a corner
    [InlineData("14", "05")]                    // edge, touching at a corner
    [InlineData("44", "55")]                    // inside, touching at a corner
    [InlineData("31 32 33 34", "35")]           // inside, a run of five
    public void PlacingRefusesACellThatTouchesAtACornerOrMakesARunOfFive(string set, string tried)
    {
        Begin();
        Click("P1:", set.Split(' '));
        host.Run("click P1:" + tried);
        // The refused cell stays white, and the cells that were already set keep their click
        // colour.
        Assert.Equal(GO.ColorWhite, Color("P1:" + tried));
        Assert.All(set.Split(' '), c => Assert.Equal(GO.ColorClick, Color("P1:" + c)));
    }

    [Fact]
    public void AShipTooManyOfASizeIsPaintedAndFiringStaysRefused()
    {
        Begin();
        // Cell 39 touches no cell of Fleet, so it makes a fifth one-cell ship beside 55, 99, 09
        // and 83; exactly one cell is expected to turn dark violet, and firing stays refused.
        Click("P1:", Fleet.Append("39"));
        Assert.Equal(1, Enumerable.Range(0, 100).Count(i => Color("P1:" + i.ToString("00")).Equals(GO.ColorDarkViolet)));
        host.Run("click P2:00");
        Assert.Equal(0, Count());
    }

    //**************************************************************
    // job 3
    [Fact]
    public void FiringCountsShotsMarksHitsAndMissesAndWinsOnTwentyHits()
    {
        Script s = Begin();
        // With fleet 2 hidden on P2, Hidden(2) gives the player's hits and Misses(2) the empty
        // cells.
        s.fleet = 2;
        // This shot comes before the fleet is placed, so the counter stays at 0.
        host.Run("click P2:" + Misses(2)[0]);
        Assert.Equal(0, Count());

        Click("P1:", Fleet);
        host.Run("click P2:" + Misses(2)[0]);
        Assert.Equal(1, Count());
        Assert.Equal(GO.ColorDarkViolet, Color("line"));
        Assert.Equal(1, Markers("sun", "P2:" + Misses(2)[0]));
        // 55 is already set; clicking it after firing has begun leaves it set, because placement
        // no longer toggles cells.
        host.Run("click P1:55");
        Assert.Equal(GO.ColorClick, Color("P1:55"));

        foreach (string c in Hidden(2))
        {
            host.Run("click P2:" + c);
            Assert.Equal(GO.ColorDarkViolet, Color("P2:" + c));
            Assert.Equal(1, Markers("red", "P2:" + c));
        }
        // One miss and 20 hits make 21 shots, and win is checked at z -3. A further shot leaves
        // the count at 21.
        Assert.Equal(21, Count());
        Assert.Equal(-3f, GameObject.Find("win").transform.position.z);
        host.Run("click P2:" + Misses(2)[1]);
        Assert.Equal(21, Count());
    }

    [Fact]
    public void ACellFiredAtTwiceIsCountedOnce()
    {
        Begin();
        Click("P1:", Fleet);
        host.Run("click P2:00");
        host.Run("click P2:00");
        Assert.Equal(1, Count());
        // The second click on P2:00 fires nothing, so only one computer reply lands on P1.
        Assert.Equal(1, Shots(0f));
    }

    //**************************************************************
    // job 4
    [Fact]
    public void TheComputerRepliesPlansItsNextShotAndStopsOnTwentyHits()
    {
        Script s = Begin();
        Click("P1:", Fleet);
        // The queue holds 44, an empty cell, then 58, one end of the ship 58-68-78, then Fleet
        // twice over, so the queue can still answer later draws.
        s.Cells = new Queue<int>(new[] { 44, 58 }.Concat(Fleet.Select(int.Parse)).Concat(Fleet.Select(int.Parse)));
        List<string> misses = Misses(0);

        host.Run("click P2:" + misses[0]);
        Assert.Equal(1, Markers("sun", "P1:44"));
        host.Run("click P2:" + misses[1]);
        Assert.Equal(1, Markers("red", "P1:58"));
        host.Run("click P2:" + misses[2]);
        // After the hit on 58, the next reply lands on 48, the cell at -10 from the hit, not on
        // 00, the next cell in the queue.
        Assert.Equal(1, Markers("sun", "P1:48"));

        // Misses are fired, at most all 80 of them, until the line turns dark blue again. Then all
        // 20 Fleet cells must hold a red marker, and a further shot must leave the counter where
        // it was.
        for (int i = 3; (i < misses.Count) && !Color("line").Equals(GO.ColorDarkBlue); i++) { host.Run("click P2:" + misses[i]); }
        Assert.Equal(GO.ColorDarkBlue, Color("line"));
        Assert.Equal(20, Fleet.Count(c => Markers("red", "P1:" + c) == 1));
        int count = Count();
        host.Run("click P2:" + misses.Last());
        Assert.Equal(count, Count());
    }

    //**************************************************************
    // job 5
    [Fact]
    public void RefrStartsANewRound()
    {
        Script s = Begin();
        Click("P1:", Fleet);
        // With fleet 1 hidden, clicking every cell of Hidden(1) wins the round before refr resets
        // it.
        s.fleet = 1;
        s.Cells.Enqueue(44);
        Click("P2:", Hidden(1));
        host.Run("click refr");

        Assert.Equal(0, Count());
        Assert.Equal(GO.ColorDarkBlue, Color("line"));
        Assert.Equal(100f, GameObject.Find("win").transform.position.y);
        Assert.Equal(0, Shots(0f) + Shots(2f));
        Assert.All(Enumerable.Range(0, 100), i => Assert.Equal(GO.ColorWhite, Color("P1:" + i.ToString("00"))));
        Assert.All(Enumerable.Range(0, 100), i => Assert.Equal(GO.ColorWhite, Color("P2:" + i.ToString("00"))));

        Click("P1:", Fleet);
        // After the reset the queue still answers the computer's first reply, so 44 gets the sun
        // again.
        s.Cells.Enqueue(44);
        host.Run("click P2:" + Misses(1)[0]);
        Assert.Equal(1, Markers("sun", "P1:44"));
    }

    //**************************************************************
    // job 6
    [Fact]
    public void IconsAndKeysOpenThePagesAndAPressedIconShrinksFor03Seconds()
    {
        Begin();
        // The icon click and the matching key both print the same address.
        Assert.Contains("/GP/GamePortal/index.html", Printed("click backspace"));
        Assert.Contains("/GP/GamePortal/index.html", Printed("key Backspace"));
        Assert.Contains("About", Printed("click question"));
        Assert.Contains("About", Printed("key Question"));

        // Send runs one frame, and the icon then shows at 1/1.3 of its 1.7 scale. After 15 frames
        // (0.30 s) it is still shrunk; after 17 frames (0.34 s) it is back to full size.
        host.Send("click question");
        Assert.Equal(1.7f / 1.3f, GameObject.Find("question").transform.localScale.x);
        host.Frames(0.28f);
        Assert.Equal(1.7f / 1.3f, GameObject.Find("question").transform.localScale.x);
        host.Frames(0.04f);
        Assert.Equal(1.7f, GameObject.Find("question").transform.localScale.x);
    }

    //**************************************************************
    // job 7
    [Theory]
    [InlineData("Escape")]
    [InlineData("Q")]
    public void EscapeOrQQuits(string key)
    {
        Begin();
        // Run still plays its half second of frames after the key; only the flag is checked.
        host.Run("key " + key);
        Assert.True(Application.quit);
    }

    //**************************************************************
    // job 8
    [Fact]
    public void ATouchWorksAsAClick()
    {
        Begin();
        // The touch lands at the cell's screen point, which the camera works out as it does for a
        // click.
        host.Run("touch P1:55");
        Assert.Equal(GO.ColorClick, Color("P1:55"));
    }

    [Fact]
    public void AnErrorInUpdateShowsTheVioletBarOnce()
    {
        Begin();
        GameObject cam = GameObject.Find("Main Camera");
        cam.name = "Other Camera";
        try
        {
            // With no camera found, the click fails inside Update and shows the violet bar at y
            // 4.9.
            Input.mouseDown = true;
            host.Frame();
            Bar("repUpdate", GO.ColorDarkViolet, 4.9f);

            // The bar is moved to y 100 and a second failing frame leaves it there, so the bar is
            // shown only once.
            GameObject.Find("repUpdate").transform.position = new Vector3(0f, 100f, 1f);
            Input.mouseDown = true;
            host.Frame();
            Bar("repUpdate", GO.ColorDarkViolet, 100f);
        }
        finally { cam.name = "Main Camera"; }
    }

    //**************************************************************
    // issue 3: slips in Init
    [Fact]
    public void ClearingACellOfACompleteFleetStopsFiring()
    {
        Begin();
        Click("P1:", Fleet);
        // Clearing 55 breaks the complete fleet, so the P2 click adds no shot and no marker; a
        // later click sets 55 again, because placement is open once more.
        host.Run("click P1:55");
        host.Run("click P2:00");
        Assert.Equal(0, Count());
        Assert.Equal(0, Shots(0f) + Shots(2f));
        host.Run("click P1:55");
        Assert.Equal(GO.ColorClick, Color("P1:55"));
    }

    [Fact]
    public void AfterAHitWithMinus10AndMinus1DecidedTheComputerTriesPlus10ThenPlus1()
    {
        Script s = Begin();
        Click("P1:", Fleet);
        // Replies 23 and 32 miss the cells at -10 and -1 from 33, and 33 hits. The next replies
        // are 43 (+10, empty) and then 34 (+1, a hit).
        s.Cells = new Queue<int>(new[] { 23, 32, 33, 99 });
        for (int i = 0; i < 5; i++) { host.Run("click P2:" + Misses(0)[i]); }
        Assert.Equal(1, Markers("sun", "P1:43"));
        Assert.Equal(1, Markers("red", "P1:34"));
    }

    //**************************************************************
    // issue 6: a hit on an inner cell rules out no cell of the fleet
    [Fact]
    public void TheComputerFiresAtEveryCellOfTheFleetLeftAfterItsHits()
    {
        Script s = Begin();
        Click("P1:", Fleet);
        // 68 hits the middle of the ship 58-68-78, and 10 and 33 hit other ships. The loop fires
        // at most 30 shots and stops as soon as 78 holds a red marker.
        s.Cells = new Queue<int>(new[] { 68, 10, 33, 78 });
        List<string> misses = Misses(0);
        for (int i = 0; (i < 30) && (Markers("red", "P1:78") == 0); i++) { host.Run("click P2:" + misses[i]); }
        Assert.Equal(1, Markers("red", "P1:78"));
    }
}
