/*
 * Drives the booted scenes through scripted presses, clicks, drags, pinches and waits. It then
 * checks the board read back through board(), named live objects, HUD texts and printed sound and
 * search lines. Clicks go to cell() pixels, which hit the intended cells only while the camera
 * keeps its starting place. placed() skips the placing phase by swapping goats into boardInstance
 * and emptying the hand.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests : HostTest
{
    static newGameController controller => find<newGameController>("GameController");

    static string text(string name) => find<Text>(name).text;

    // Each empty cell keeps one placeholder; beside them stay only the four set under the tigers at the start.
    static void onePlaceholderAnEmptyCell() => Assert.Equal(board().Count(c => c == 'E') + 4, count("New Game Object"));

    /// <summary>
    /// The indices are sorted, so comparisons with fixed arrays ignore the order in which clones
    /// were spawned.
    /// </summary>
    static int[] cellsOf(string objectName) => PlayerLoop.objects
        .Where(o => o.name == objectName && o.activeInHierarchy)
        .Select(o => newGameController.vectorToIndex(o.transform.position)).OrderBy(i => i).ToArray();

    // Goats stand on these cells as if placed, and none are left in hand.
    static void placed(params int[] cells)
    {
        foreach (int i in cells)
        {
            // Each goat is cloned from the first goat prefab and told its index, then replaces and
            // destroys the cell's old object, so board() reads G there.
            GameObject g = Object.Instantiate(controller.goats[0], newGameController.indexToVector(i), Quaternion.identity);
            g.GetComponent<goat>().setIndex(i);
            Object.Destroy(newGameController.boardInstance[i]);
            newGameController.boardInstance[i] = g;
        }
        controller.remainingGoats = 0;
    }

    [Fact]
    public void twoPlayersPlaceMoveAndCapture()
    {
        Scenes.boot();
        // Cell 0 holds a tiger during the goats' turn, so the first click changes nothing.
        run("press TwoPlayers", "click " + cell(0), "click " + cell(6));
        Assert.Equal("TEEETEGEEEEEEEEEEEEETEEET", board());
        Assert.Equal("Tiger's Turn", text("turnText"));

        run("click " + cell(0));
        // Cells 1 and 5 are steps and 12 is the jump over the goat on 6; the spiral marks the
        // selected tiger.
        Assert.Equal(new[] { 1, 5, 12 }, cellsOf("marker(Clone)"));
        Assert.Equal(new[] { 0 }, cellsOf("spiral(Clone)"));

        run("click " + cell(12), "wait 1");
        Assert.Equal("EEEETEEEEEEETEEEEEEETEEET", board());
        Assert.Equal(1, lines("[sound] move"));
        Assert.Equal(1, lines("[sound] kill"));
        Assert.Empty(cellsOf("marker(Clone)"));

        // A goat goes on 1 and the tiger on 4 steps to 3. The last click lands on that goat while
        // goats are still in hand, so it shows no marker and keeps the goats' turn.
        run("click " + cell(1), "click " + cell(4), "click " + cell(3), "wait 1", "click " + cell(1));
        Assert.Empty(cellsOf("marker(Clone)"));
        Assert.Equal("Goat's Turn", text("turnText"));
        onePlaceholderAnEmptyCell();
    }

    [Fact]
    public void goatsMoveOnceAllArePlaced()
    {
        Scenes.boot();
        run("press TwoPlayers");
        // Cell 2's only free neighbours are then 1 and 3.
        placed(2, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19);
        run("click " + cell(2));
        Assert.Equal(new[] { 1, 3 }, cellsOf("marker(Clone)"));
        run("click " + cell(3));
        Assert.Equal("TEEGT", board().Substring(0, 5));
        onePlaceholderAnEmptyCell();
        Assert.Equal("Tiger's Turn", text("turnText"));
    }

    [Fact]
    public void theCpuAnswersAboutTwoSecondsLater()
    {
        Scenes.boot();
        // Playing as goat gives the tigers to the CPU, whose reply lands between 1.8 and 2.2 s
        // after the goat goes on 12.
        run("press SinglePlayer", "press PlayAsGoat", "click " + cell(12), "wait 1.8");
        Assert.Equal("TEEETEEEEEEEGEEEEEEETEEET", board());
        run("wait 0.4");
        Assert.Equal(4, board().Count(c => c == 'T'));
        Assert.NotEqual("TEEETEEEEEEEGEEEEEEETEEET", board());
        Assert.Equal(newGameController.Turn.goat, controller.currentTurn);

        Scenes.boot();
        run("press SinglePlayer", "press PlayAsTiger", "wait 2.2");
        Assert.Equal(1, board().Count(c => c == 'G'));
        onePlaceholderAnEmptyCell();
        Assert.Equal(newGameController.Turn.tiger, controller.currentTurn);
    }

    [Fact]
    public void theCpuSearchesAsDeepAsTheDifficulty()
    {
        string cpuLine(int difficulty)
        {
            output.GetStringBuilder().Clear();
            Scenes.boot();
            run("press SinglePlayer", "slide Difficulty " + difficulty, "press PlayAsTiger", "wait 2.2");
            string line = output.ToString().Split('\n').Single(l => l.StartsWith("Max value"));
            output.GetStringBuilder().Clear();
            // The same search, run directly on a fresh state with the difficulty as depth, must
            // print the same line, which ties the slider to the depth.
            new AI().getMove(new gameState(), difficulty);
            Assert.Equal(output.ToString().Trim(), line.Trim());
            return line;
        }
        Assert.NotEqual(cpuLine(1), cpuLine(3));
    }

    [Fact]
    public void theHudCountsGoatsCapturesAndTime()
    {
        Scenes.boot();
        run("press TwoPlayers", "click " + cell(6), "click " + cell(0), "click " + cell(12), "wait 0.5");
        // Twenty goats less the one placed leaves 19 in hand, and the one capture shows as a
        // single opaque red goat.
        Assert.Equal(19, count("whiteGoat(Clone)"));
        Assert.Equal(1, PlayerLoop.objects.Count(o => o.name == "redGoat(Clone)" && o.GetComponent<Image>().color.a == 1));
        run("wait 60");
        Assert.Matches(@"^1:0\d$", text("timerText"));
    }

    [Fact]
    public void pauseStopsTheTimerAndTheCpuUntilResumedOrQuit()
    {
        Scenes.boot();
        run("press SinglePlayer", "press PlayAsGoat", "click " + cell(12), "press Pause");
        string time = text("timerText"), before = board();
        run("wait 3");
        Assert.Equal(time, text("timerText"));
        Assert.Equal(before, board());

        run("press Resume", "wait 2.2");
        Assert.NotEqual(before, board());
        run("press Pause", "press Quit");
        Assert.Equal("mainmenu", SceneManager.current);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void theEndScreenShowsTheWinnerTwoSecondsAfterTheEndSound()
    {
        Scenes.boot();
        run("press TwoPlayers");
        // Sixteen goats are on the board and none are in hand. After goat 6 steps to 1, the jump
        // from 24 over 19 onto 14 leaves 15, and the end screen reports 5 captured.
        placed(5, 6, 7, 8, 10, 11, 12, 13, 15, 16, 17, 18, 19, 21, 22, 23);
        run("click " + cell(6), "click " + cell(1), "click " + cell(24), "click " + cell(14));
        Assert.Equal(1, lines("[sound] end"));
        Assert.Null(GameObject.Find("endScreen"));
        run("wait 2.1");
        Assert.Equal("Tiger Won", text("winState"));
        Assert.Equal("Total Goats Captured :5", text("goatsKilled"));
        Assert.Matches(@"^\d+:\d+$", text("timeText"));

        Scenes.boot();
        run("press TwoPlayers");
        // These 17 goats fill every step and jump cell of all four corner tigers, so the goats win
        // with no click.
        placed(1, 2, 3, 5, 6, 8, 9, 10, 12, 14, 15, 16, 18, 19, 21, 22, 23);
        run("wait 2.1");
        Assert.Equal("Goat Won", text("winState"));
    }

    [Fact]
    public void draggingTurnsTheCameraAndPinchingMovesItWithinBounds()
    {
        Scenes.boot();
        // The 640-pixel drag turns the camera to (90, 90, 0). Pixel 340 210, which is cell 15 from
        // the starting view, then lands on cell 1.
        run("press TwoPlayers", "drag 50 360 690 360", "click 340 210");
        Assert.Equal(new Vector3(90, 90, 0), find<Camera>("Main Camera").transform.rotation.eulerAngles);
        Assert.Equal('G', board()[1]);

        run("pinch 300");
        // The camera height stays between 7 and 17 however far a pinch goes.
        Assert.Equal(9, find<Camera>("Main Camera").transform.position.y, 3);
        run("pinch 500");
        Assert.Equal(7, find<Camera>("Main Camera").transform.position.y);
        run("pinch -2000");
        Assert.Equal(17, find<Camera>("Main Camera").transform.position.y);
    }

    [Fact]
    public void theBackgroundIsTurnedInside()
    {
        Scenes.boot();
        run("press TwoPlayers");
        MeshFilter filter = find<MeshFilter>("background");
        Mesh original = Scenes.backgroundMesh();
        int[] t = original.GetTriangles(0);
        Assert.Equal(original.normals.Select(n => -n), filter.mesh.normals);
        // Each triangle (a, b, c) becomes (b, a, c), which reverses its winding to match the
        // negated normals.
        Assert.Equal(t.Select((v, i) => i % 3 == 0 ? t[i + 1] : i % 3 == 1 ? t[i - 1] : v), filter.mesh.GetTriangles(0));
        Assert.Same(filter.mesh, find<MeshCollider>("background").sharedMesh);
    }

    [Fact]
    public void theGameBoardShowsTheSavedBoard()
    {
        PlayerPrefs.SetInt("BoardChoice", 1);
        Scenes.boot();
        run("press TwoPlayers");
        Assert.Equal("marble", find<Renderer>("board").material.name);
    }
}
