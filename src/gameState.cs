/*
 * Models a game position with 25 cells, whose turn it is, goats still to place and a result. It
 * lists legal actions as {origin, captured, destination} triples, using the mna adjacency and
 * capture tables. Successor states are built on cloned boards, so the search can branch without
 * touching the parent.
 */
using System.Collections.Generic;

public class gameState
{
    /// <summary>
    /// 'T' marks a tiger, 'G' a goat and 'E' an empty cell. The start position puts tigers on cells
    /// 0, 4, 20 and 24.
    /// </summary>
    public char[] Board = new char[25] {
        'T','E','E','E','T',
        'E','E','E','E','E',
        'E','E','E','E','E',
        'E','E','E','E','E',
        'T','E','E','E','T'
    };

    public int turn = 1; // 0 = Tiger || 1 = Goat
    public int OutsideGoats = 20;
    /// <summary>
    /// -1 means the game is undecided. Otherwise it holds the winner, 0 for tiger and 1 for goat.
    /// </summary>
    public int Result = -1;


    // Generates a list of valid moves
    public List<int[]> getLegalActions()
    {
        List<int[]> Moves = new List<int[]>();
        if (turn == 1)
        {
            // While any goats are unplaced, goats may only place one ({-1, -1, cell}). After that
            // they may only slide to an adjacent empty cell.
            if (OutsideGoats > 0)
            {
                for (int i = 0; i < Board.Length; i++)
                    if (Board[i] == 'E')
                        Moves.Add(new int[] { -1, -1, i });
            }
            else
                for (int i = 0; i < Board.Length; i++)
                    if (Board[i] == 'G')
                        for (int j = 0; j < mna.Moves[i].Length; j++)
                            if (Board[mna.Moves[i][j]] == 'E')
                                Moves.Add(new int[] { i, -1, mna.Moves[i][j] });
        }
        else
        {
            for (int i = 0; i < Board.Length; i++)
                if (Board[i] == 'T')
                {
                    for (int j = 0; j < mna.Capture.Length; j++)
                    {
                        // Capture entries are added as the same arrays stored in mna.Capture, so
                        // callers must not modify them. Tiger captures come before the tiger's
                        // slides in the list.
                        if (mna.Capture[j][0] == i && Board[mna.Capture[j][1]] == 'G' && Board[mna.Capture[j][2]] == 'E')
                            Moves.Add(mna.Capture[j]);
                    }
                    for (int j = 0; j < mna.Moves[i].Length; j++)
                        if (Board[mna.Moves[i][j]] == 'E')
                            Moves.Add(new int[] { i, -1, mna.Moves[i][j] });
                }
        }

        return Moves;
    }

    public gameState generateSuccessor(int[] action)
    {
        gameState gs = new gameState();
        // Turns alternate 0 and 1, so a successor of tiger's turn is goat's turn.
        gs.turn = (turn + 1) % 2;
        gs.Result = Result;
        gs.OutsideGoats = OutsideGoats;
        gs.Board = (char[])Board.Clone();
        // A null action means the side to move takes the win.
        if (action == null)
        {
            gs.Result = turn;
        }
        else if (action[0] == -1)
        {
            gs.OutsideGoats--;
            gs.Board[action[2]] = 'G';
        }
        else
        {
            // The moving piece goes to the destination and its origin is cleared. A capture also
            // empties the jumped cell.
            char temp = gs.Board[action[0]];
            gs.Board[action[0]] = 'E';
            gs.Board[action[2]] = temp;
            if (action[1] != -1) // If there is a capture
                    gs.Board[action[1]] = 'E';
        }

        int totalGoats = gs.OutsideGoats;
        for (int i = 0; i < gs.Board.Length; i++)
        {
            if (gs.Board[i] == 'G')
                totalGoats++;
        }
        // Twenty goats start in play, so five captures leave 15 and the tiger wins. Otherwise, if
        // the side now to move has no legal action, the side that just moved wins.
        if (totalGoats < 16)
            gs.Result = 0;
        else if (gs.getLegalActions().Count == 0)
            gs.Result = (gs.turn + 1) % 2;

        return gs;

    }

}
