/*
 * Holds the destination cell index of a move marker, set by goat.showGUI.
 */
using UnityEngine;

public class marker : MonoBehaviour
{
    private int index;
    public void setIndex(int i)
    {
        index = i;
    }

    public int getIndex()
    {
        return index;
    }
}
