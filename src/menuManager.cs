/*
 * Runs the main menu. It opens a secondary panel for single player, reads a difficulty slider into
 * a static value and applies the saved board material. Each start button writes its game mode to
 * newGameController.currentMode before the "game" scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class menuManager : MonoBehaviour
{
    public GameObject panel1;
    public GameObject panel2;
    public Text sliderText;
    private bool isSecondaryMenuActive;
    /// <summary>
    /// This is static so it outlives the menu scene, and the game reads it after the load. It
    /// defaults to 2.
    /// </summary>
    public static int difficulty = 2;
    private int sliderValue = 2;
    public newGameController.GameModes mode = newGameController.GameModes.GoatCPU;
    [SerializeField]
    private GameObject board;



    // Start is called before the first frame update
    void Start()
    {
        sliderText.text = sliderValue.ToString();
        setBoardMaterial();
    }

    private void Update()
    {
        // Escape only closes the secondary panel. It does nothing on the main panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isSecondaryMenuActive == true)
            {
                goBackToNormal();
            }
        }
    }

    public void singlePlayer()
    {
        // Every child of panel1 must carry a Button. They are disabled while panel2 is open, so
        // the main buttons cannot be pressed behind it.
        for (int i = 0; i < panel1.transform.childCount; i++)
            panel1.transform.GetChild(i).GetComponent<Button>().interactable = false;
        panel2.SetActive(true);
        isSecondaryMenuActive = true;
    }

    public void goBackToNormal()
    {
        panel2.SetActive(false);
        for (int i = 0; i < panel1.transform.childCount; i++)
            panel1.transform.GetChild(i).GetComponent<Button>().interactable = true;
        isSecondaryMenuActive = false;
    }

    public void sliderChange(Slider slider)
    {
        // The label is written first because saveDifficulty parses the label text, not the slider
        // itself.
        sliderText.text = slider.value.ToString();
        saveDifficulty();
        slider.gameObject.transform.Find("sliderText").GetComponent<Animation>().Play();
    }

    public void startTigerCPU()
    {
        mode = newGameController.GameModes.TigerCPU;
        loadGame();

    }
    public void startGoatCPU()
    {
        mode = newGameController.GameModes.GoatCPU;
        loadGame();
    }
    public void start2P()
    {
        mode = newGameController.GameModes.TwoP;
        loadGame();
    }

    private void loadGame()
    {
        // The mode must be set before the scene loads, because the game side reads this static
        // field.
        newGameController.currentMode = mode;
        SceneManager.LoadScene("game");
    }

    public void saveDifficulty()
    {
        // This relies on the label holding an integer string, as written by sliderChange.
        difficulty = int.Parse(sliderText.text);
    }

    public void loadBoardSelection()
    {
        SceneManager.LoadScene("SelectionScene");
    }

    public void setBoardMaterial()
    {
        // The key and default match BoardSelector, so an unset choice shows material 0.
        int matIndex = PlayerPrefs.GetInt("BoardChoice", 0);
        board.GetComponent<BoardMaterialController>().setMaterial(matIndex);
    }

}
