/*
 * Boots the main menu and checks the board material taken from the saved choice, the banner
 * requests and the second panel that Single Player opens. It also checks the difficulty slider and
 * the scene and game mode each button loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void theMenuShowsTheSavedBoardAndAsksForOneBanner()
    {
        Scenes.boot();
        Assert.Equal("wood", find<Renderer>("board").material.name);

        // With no saved choice the menu showed wood; choice 2 shows slate.
        PlayerPrefs.SetInt("BoardChoice", 2);
        Scenes.boot();
        Assert.Equal("slate", find<Renderer>("board").material.name);
        run("press TwoPlayers", "press Pause", "press Quit");
        Assert.Equal("mainmenu", SceneManager.current);
        // One banner for each start, none for coming back.
        Assert.Equal(2, lines("[ad] banner"));
        // Coming back from the game leaves a single ad manager alive.
        Assert.Equal(1, count("adManager"));
    }

    [Fact]
    public void singlePlayerOpensTheSecondPanelUntilBackOrEscape()
    {
        Scenes.boot();
        // While the second panel is open the first panel's buttons are disabled, so pressing
        // TwoPlayers stays in the menu.
        run("press SinglePlayer", "press TwoPlayers");
        Assert.Equal("mainmenu", SceneManager.current);
        Assert.False(find<Button>("Boards").interactable);
        Assert.NotNull(GameObject.Find("panel2"));

        run("press Back");
        Assert.Null(GameObject.Find("panel2"));
        Assert.True(find<Button>("SinglePlayer").interactable);

        run("press SinglePlayer", "key Escape");
        Assert.Null(GameObject.Find("panel2"));
        Assert.True(find<Button>("TwoPlayers").interactable);
    }

    [Fact]
    public void theSliderShowsAndSetsTheDifficulty()
    {
        Scenes.boot();
        // The slider value shows as text and lands in the static difficulty.
        run("press SinglePlayer", "slide Difficulty 3");
        Assert.Equal("3", find<Text>("sliderText").text);
        Assert.Equal(3, menuManager.difficulty);
    }

    /// <summary>
    /// Playing as tiger gives the goats to the CPU, and playing as goat gives it the tigers.
    /// </summary>
    [Theory]
    [InlineData("TwoPlayers", newGameController.GameModes.TwoP)]
    [InlineData("PlayAsTiger", newGameController.GameModes.GoatCPU)]
    [InlineData("PlayAsGoat", newGameController.GameModes.TigerCPU)]
    public void eachModeButtonLoadsTheGameInItsMode(string button, newGameController.GameModes mode)
    {
        Scenes.boot();
        if (button != "TwoPlayers")
            run("press SinglePlayer");
        run("press " + button);
        Assert.Equal("game", SceneManager.current);
        Assert.Equal(mode, newGameController.currentMode);
    }

    [Fact]
    public void theBoardsButtonLoadsTheSelectionScene()
    {
        Scenes.boot();
        run("press Boards");
        Assert.Equal("SelectionScene", SceneManager.current);
    }
}
