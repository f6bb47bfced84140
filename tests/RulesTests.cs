/*
 * Checks the rules and the CPU directly on gameState values built by state(), with no scene
 * running. Actions are three-int arrays of from, jumped and to cells, with -1 for a placement's
 * source and for a move that jumps nothing. Turn 0 is the tigers' and turn 1 the goats'.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RulesTests
{
    static gameState state(string board, int turn, int outsideGoats) =>
        new gameState { Board = board.ToCharArray(), turn = turn, OutsideGoats = outsideGoats };

    // Tigers at the corners, 16 goats, and one capture (24 over 19 onto 14) that takes the fifth.
    const string fifthCapture = "TEEETGGGGEGGGGEGGGGGTGGGT";

    [Fact]
    public void goatsArePlacedWhileAnyAreInHandAndOnlyMoveAfter()
    {
        List<int[]> placing = new gameState().getLegalActions();
        // A fresh state places on each of the 21 cells not held by the four tigers.
        Assert.Equal(21, placing.Count);
        Assert.All(placing, a => Assert.Equal(-1, a[0]));

        List<int[]> moving = state("TGEETEEEEEEEEEEEEEEEEEEET", 1, 0).getLegalActions();
        // With no goats in hand the goat on 1 moves instead, and cell 0 is barred by the tiger on
        // it.
        Assert.Equal(new[] { new[] { 1, -1, 2 }, new[] { 1, -1, 6 } }, moving.OrderBy(a => a[2]));
    }

    [Fact]
    public void aTigerCapturesByJumpingAGoatOntoAnEmptyCell()
    {
        gameState s = state("TGEEEEEEEEEEEEEEEEEEEEEEE", 0, 19);
        Assert.Contains(new[] { 0, 1, 2 }, s.getLegalActions());
        Assert.Equal("EETEE", new string(s.generateSuccessor(new[] { 0, 1, 2 }).Board, 0, 5));
        // With cell 2 also taken, the goat on 1 cannot be jumped, so no capture is offered.
        Assert.DoesNotContain(state("TGGEEEEEEEEEEEEEEEEEEEEEE", 0, 18).getLegalActions(), a => a[1] != -1);
    }

    [Fact]
    public void tigersWinOnceFiveGoatsAreGone()
    {
        gameState s = state(fifthCapture, 0, 0);
        // Result -1 means play goes on, and 0 is the tigers' win once this capture takes the fifth
        // goat.
        Assert.Equal(-1, s.generateSuccessor(new[] { 4, -1, 3 }).Result);
        Assert.Equal(0, s.generateSuccessor(new[] { 24, 19, 14 }).Result);
    }

    [Fact]
    public void theSideWithNoLegalMoveLoses()
    {
        // The goat placed on 12 leaves the tiger on 0 no step and no jump.
        gameState s = state("TGGEEGGEEEGEEEEEEEEEEEEEE", 1, 15).generateSuccessor(new[] { -1, -1, 12 });
        Assert.Empty(s.getLegalActions());
        Assert.Equal(1, s.Result);
    }

    [Fact]
    public void theCpuTigerTakesTheWinningCaptureAndHasNoMoveWhenBlocked()
    {
        newGameController.currentMode = newGameController.GameModes.TigerCPU;
        for (int depth = 1; depth <= 3; depth++)
            Assert.Equal(new[] { 24, 19, 14 }, new AI().getMove(state(fifthCapture, 0, 0), depth));
        // Goats on 1, 2, 5, 6, 10 and 12 fill every step and jump of the only tiger, so getMove
        // returns null.
        Assert.Null(new AI().getMove(state("TGGEEGGEEEGEGEEEEEEEEEEEE", 0, 14), 2));
    }

    [Fact]
    public void evaluateScoresForTheSideTheCpuPlays()
    {
        List<int[]> actions = Enumerable.Repeat(new[] { 0, -1, 1 }, 5).Append(new[] { 0, 1, 2 }).ToList();
        newGameController.currentMode = newGameController.GameModes.TigerCPU;
        Assert.Equal(-12, new AI().evaluate(state("TEEEEEEEEEEEEEEEEEEEEEEEE", 0, 18), actions, true));

        // The goat CPU: 20 goats, less one for each of the 12 empty cells next to a tiger.
        newGameController.currentMode = newGameController.GameModes.GoatCPU;
        Assert.Equal(8, new AI().evaluate(new gameState(), actions, true));
    }
}
