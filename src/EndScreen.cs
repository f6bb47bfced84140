/*
 * Fills the end-of-game panel with the elapsed time, the number of goats captured and the winner.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndScreen : MonoBehaviour
{
    [SerializeField]
    private Text timeText;
    [SerializeField]
    private Text goatskilled;
    [SerializeField]
    private Text winState;

    /// <summary>
    /// The time string is shown exactly as the caller formats it.
    /// </summary>
    public void setTime(string time)
    {
        timeText.text = time;
    }

    public void setgoatsKilled(int goats)
    {
        goatskilled.text = "Total Goats Captured :" + goats;
    }

    /// <summary>
    /// Any WinState other than GoatWon or TigerWon leaves the label as it was.
    /// </summary>
    public void setWinState(newGameController.WinState state)
    {
        if (state == newGameController.WinState.GoatWon)
        {
            winState.text = "Goat Won";
        }
        else if (state == newGameController.WinState.TigerWon)
        {
            winState.text = "Tiger Won";
        }
    }
}
