/*
 * Lets the player pick a board skin in the selection scene. It lays out one board copy per
 * material, moves the camera between them on swipes and highlights the matching marker. The choice
 * is stored in PlayerPrefs under "BoardChoice", which menuManager reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BoardSelector : MonoBehaviour
{
    /// <summary>
    /// This count must match the number of materials and markers. It also sets the upper limit on
    /// currentBoardIndex.
    /// </summary>
    private int numberOfMaterials = 3;
    private int currentBoardIndex;
    public GameObject[] markers;
    public GameObject board;
    [SerializeField]
    private GameObject Cymera;
    private void Awake()
    {
        // The handler is attached to a static event, so OnDestroy must detach it, or a later swipe
        // would reach this destroyed object.
        SwipeDetector.OnSwipe += swipe;
    }
    void Start()
    {
        int posX = 0;
        for (int i = 0; i < numberOfMaterials; i++)
        {
            // The copies sit 10 units apart on x (0, 10, 20), and board i gets material i, so the
            // camera can move to each board by index.
            GameObject tempBoard = Instantiate(board, new Vector3(posX, 0, 0), board.transform.rotation);
            tempBoard.GetComponent<BoardMaterialController>().setMaterial(i);
            posX += 10;
        }
        loadSavedBoard();
        setMarkerActive();

    }

    void swipe(SwipeData data)
    {
        Debug.Log(data.Direction);
        // A right swipe steps back to a lower index and a left swipe steps forward. The index is
        // held within 0 to numberOfMaterials - 1.
        if (data.Direction == SwipeDirection.Right)
        {
            if (currentBoardIndex > 0)
            {
                currentBoardIndex--;
                Cymera.GetComponent<SelectionSceneCamera>().moveUsingIndex(currentBoardIndex);
            }
        }
        else if (data.Direction == SwipeDirection.Left)
        {
            if (currentBoardIndex < numberOfMaterials - 1)
            {
                currentBoardIndex++;
                Cymera.GetComponent<SelectionSceneCamera>().moveUsingIndex(currentBoardIndex);

            }
        }
        setMarkerActive();
    }

    private void setMarkerActive()
    {
       

        // The selected marker is fully opaque and every other marker is at half alpha. Only alpha
        // changes, so each marker keeps its own colour.
        for (int i = 0; i < markers.Length; i++)
        {
            if (i != currentBoardIndex)
            {
                Color tempColor = markers[i].GetComponent<Image>().color;
                tempColor.a = 0.5f;
                markers[i].GetComponent<Image>().color = tempColor;
            }
            else
            {


                Color tempColor = markers[i].GetComponent<Image>().color;
                tempColor.a = 1;
                markers[i].GetComponent<Image>().color = tempColor;
            }
        }
    }


    public void saveAndQuit()
    {
        PlayerPrefs.SetInt("BoardChoice", currentBoardIndex);
        SceneManager.LoadScene("mainmenu");
    }

    public void loadSavedBoard()
    {
        // With nothing saved the choice falls back to board 0, and the camera jumps straight to
        // the saved board.
        currentBoardIndex = PlayerPrefs.GetInt("BoardChoice", 0);
        Cymera.GetComponent<SelectionSceneCamera>().moveUsingIndex(currentBoardIndex);
    }

    private void OnDestroy()
    {
        SwipeDetector.OnSwipe -= swipe;
    }
}
