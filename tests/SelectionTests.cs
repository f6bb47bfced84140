/*
 * Opens the board selection scene and checks that the boards line up along x and that the camera
 * and the three markers follow the chosen board. It also checks that swipes step one board at a
 * time and stop at the ends, and that Save keeps the choice.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : HostTest
{
    static float cameraX => GameObject.Find("Main Camera").transform.position.x;

    /// <summary>
    /// The marker of the shown board is opaque and the other two sit at half alpha.
    /// </summary>
    static float[] markerAlphas => Enumerable.Range(0, 3).Select(i => find<Image>("marker" + i).color.a).ToArray();

    [Fact]
    public void threeBoardsTenApartWithTheCameraOnTheSavedOne()
    {
        PlayerPrefs.SetInt("BoardChoice", 2);
        Scenes.boot();
        run("press Boards", "wait 4");
        Renderer[] boards = PlayerLoop.objects.Select(o => o.GetComponent<Renderer>()).Where(r => r != null).ToArray();
        Assert.Equal(new[] { "wood", "marble", "slate" }, boards.Select(b => b.material.name));
        Assert.Equal(new[] { 0f, 10f, 20f }, boards.Select(b => b.transform.position.x));
        Assert.Equal(20, cameraX, 0);
        Assert.Equal(new[] { 0.5f, 0.5f, 1f }, markerAlphas);
    }

    [Fact]
    public void swipesStepBetweenBoardsWithinTheEnds()
    {
        Scenes.boot();
        run("press Boards", "drag 900 300 300 300", "wait 4");
        Assert.Equal(10, cameraX, 0);
        Assert.Equal(new[] { 0.5f, 1f, 0.5f }, markerAlphas);

        // From x 10 the first right swipe reaches 0, and the second stays there at the end.
        run("drag 300 300 900 300", "drag 300 300 900 300", "wait 4");
        Assert.Equal(0, cameraX, 0);
        Assert.Equal(new[] { 1f, 0.5f, 0.5f }, markerAlphas);

        int swipes = lines("Left") + lines("Right");
        // A click and a 10-pixel drag are too short to log a Left or Right swipe.
        run("click 500 300", "drag 500 300 510 300");
        Assert.Equal(swipes, lines("Left") + lines("Right"));

        run("drag 900 300 300 300", "drag 900 300 300 300", "drag 900 300 300 300", "wait 4");
        Assert.Equal(20, cameraX, 0);
    }

    [Fact]
    public void saveReturnsToTheMenuWithTheChoiceKept()
    {
        Scenes.boot();
        // One left swipe moves from wood to marble before Save.
        run("press Boards", "drag 900 300 300 300", "press Save");
        Assert.Equal("mainmenu", SceneManager.current);
        Assert.Equal("marble", find<Renderer>("board").material.name);

        Scenes.boot();
        Assert.Equal("marble", find<Renderer>("board").material.name);
    }
}
