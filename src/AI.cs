/*
 * Chooses a computer move with a depth-limited alpha-beta search over gameState copies. parseState
 * turns the scene's 25 tagged pieces into a char board. getMove tries each legal action and scores
 * the resulting state with alphabeta. alphabeta recurses through generateSuccessor until the depth
 * runs out, a Result is set or no moves remain, and then calls evaluate. evaluate scores a board
 * for the side the CPU plays, which it reads from the static newGameController.currentMode.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI
{
    // 0 = Tiger | 1 = Goat
    public gameState parseState(GameObject[] go, newGameController.Turn turn, int remainingGoats)
    {
        gameState state = new gameState();

        char[] Board = new char[25];

        // The go array must hold at least 25 objects in board-index order. A cell whose tag is
        // none of the three keeps the default '\0', which no move test ever matches.
        for (int i = 0; i < 25; i++)
        if (go[i].tag == "tiger")
            Board[i] = 'T';
        else if (go[i].tag == "goat")
            Board[i] = 'G';
        else if (go[i].tag == "empty")
            Board[i] = 'E';

        state.Board = Board;

        // The enum value zero maps to 0, which is the tiger's turn in gameState. Every other value
        // maps to 1, the goat's turn.
        state.turn = turn == 0 ? 0 : 1;
        state.OutsideGoats = remainingGoats;

        return state;
    }


    /// <summary>
    /// The depth counts plies below the root move, so depth 2 looks three plies ahead in total. The
    /// method returns null when the state has no legal actions, because finalMove is never set.
    /// </summary>
    public int[] getMove(gameState state, int depth)
    {
        List<int[]> legal = state.getLegalActions();
        int v = int.MinValue;
        int[] finalMove = null;
        foreach (int[] action in legal)
        {
            gameState successor = state.generateSuccessor(action);
            // Each successor is scored with the opponent to move, so the search starts as the
            // minimizer. The bounds stay one step inside the int range.
            int value = alphabeta(successor, depth, int.MinValue + 1, int.MaxValue - 1, false);
            // The comparison is strict, so among equal scores the first action in list order is
            // kept.
            if(value > v)
            {
                v = value;
                finalMove = action;
            }
        }
        Debug.Log("Max value:" + v);
        return finalMove;

    }

    public int alphabeta(gameState node, int depth, int a, int b, bool maximizer)
    {
        List<int[]> legalActions = node.getLegalActions();
        // Leaves are a used-up depth, a decided game (Result is -1 only while undecided) or a side
        // with no moves. Each of these is scored with the leaf's own action list.
        if (depth < 1 || node.Result != -1 || legalActions.Count == 0)
            return evaluate(node, legalActions, maximizer);

        if(maximizer)
        {
            int value = int.MinValue;
            foreach(int[] action in legalActions)
            {
                int e = alphabeta(node.generateSuccessor(action), depth - 1, a, b, false);
                if (e > value)
                    value = e;
                
                a = Mathf.Max(a, value);
                if (a >= b)
                    break;
            }
            return value;
        }
        else
        {
            int value = int.MaxValue;
            foreach (int[] action in legalActions)
            {
                int e = alphabeta(node.generateSuccessor(action), depth - 1, a, b, true);
                if (e < value)
                    value = e;

                a = Mathf.Min(a, value);
                if (a >= b)
                    break;
            }
            return value;
        }
    }

    /// <summary>
    /// A higher score is better for the CPU side. With a tiger CPU, 18 goats and 6 available
    /// actions of which 2 are captures give -18 + 4 + 2 = -12.
    /// </summary>
    public int evaluate(gameState s,List<int[]> actions, bool maximizer)
    {
        int value = 0;

        // The goat total counts unplaced goats plus goats on the board, so only captures lower it.
        int totalGoats = s.OutsideGoats;
        for (int i = 0; i < s.Board.Length; i++)
            if (s.Board[i] == 'G')
                totalGoats++;

        int moveCount = 0;
        int captureCount = 0;
        foreach(int[] move in actions)
        {
            // A captured cell other than -1 marks a capture, as in the {origin, captured,
            // destination} actions from gameState.getLegalActions.
            if (move[1] > -1)
                captureCount++;
            else
                moveCount++;
            
        }


        if (newGameController.currentMode == newGameController.GameModes.TigerCPU)
        {
            value -= totalGoats;
            value += moveCount;
            value += captureCount;
        }
        else
        {
            // For a goat CPU the score rises with surviving goats. It drops by 1 for each empty
            // cell next to a tiger and by 5 for each capture a tiger could make now, whichever
            // side is to move.
            value += totalGoats;
            for (int i = 0; i < s.Board.Length; i++)
            {
                if (s.Board[i] == 'T')
                {
                    for (int j = 0; j < mna.Moves[i].Length; j++)
                    {
                        if (s.Board[mna.Moves[i][j]] == 'E')
                            value -= 1;
                    }
                    for (int j = 0; j < mna.Capture.Length; j++)
                    {
                        if (mna.Capture[j][0] == i && s.Board[mna.Capture[j][1]] == 'G' && s.Board[mna.Capture[j][2]] == 'E')
                            value -= 5;
                    }
                }
            }
        }
    

        return value;
    }
}
