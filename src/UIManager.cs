/*
 * Runs the in-game HUD. Start lays out 20 white goat icons and 5 red icons under a panel, then two
 * coroutines poll the game controller. One removes a white icon whenever the remaining goat count
 * drops, and the other recolors a red icon whenever the kill count rises. Every frame the turn
 * label and elapsed-time text are refreshed. The pause, resume and quit handlers set
 * Time.timeScale, and showEndScreen passes the timer text, kill count and win state to the end
 * screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    [SerializeField]
    GameObject endScreen;
    public GameObject gameController;
    newGameController controllerInstance;
    public GameObject whiteGoat, redGoat, panel;
    /// <summary>
    /// Filled in Start. Icons are removed from the highest index down as goats are placed.
    /// </summary>
    GameObject[] goatIndicators = new GameObject[20];
    GameObject[] deadGoatIndicators = new GameObject[5];
    /// <summary>
    /// The remaining-goat count last seen by updateGoatIndicators. It is counted down until it
    /// matches the controller.
    /// </summary>
    int goatNumber = 20;
    int goatKilled =0;
    public Text turnText,timerText;
    public GameObject pauseMenu;
    float startTime;

    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
        controllerInstance = gameController.GetComponent<newGameController> ();
        Vector3 goatpos = panel.transform.position;
        // The white icons form two rows with a 40-unit pitch. Icons 0 to 9 sit on the panel's row
        // and icons 10 to 19 sit 40 units lower. For example, icon 13 has an x offset of 3 * 40 =
        // 120 in the lower row.
        float xdiff = 40.0f;
        for (int i = 0; i < 20; i++) {
            Vector3 instpos = goatpos;
            if (i < 10) {
                instpos=new Vector3 (goatpos.x + xdiff * i, goatpos.y, goatpos.z);
            } else {
                instpos=new Vector3 (goatpos.x + xdiff * (i % 10), goatpos.y - xdiff, goatpos.z);
            }
            GameObject goatinstance = Instantiate (whiteGoat, instpos, Quaternion.identity);
            goatinstance.GetComponent<RectTransform> ().SetParent (panel.transform);
            goatIndicators[i] = goatinstance;
        }

        for (int i = 0; i < 5; i++) {
            // The red icons sit in their own row, 90 units below the panel's position.
            Vector3 instpos = new Vector3 (goatpos.x + xdiff * i, goatpos.y - 90, goatpos.z);
            GameObject goatinstance = Instantiate (redGoat, instpos, Quaternion.identity);
            goatinstance.GetComponent<RectTransform> ().SetParent (panel.transform);
            deadGoatIndicators [i] = goatinstance;
        }
        // Both coroutines are started by name, so they run until their loop conditions end,
        // independent of Update.
        StartCoroutine ("updateGoatIndicators");
        StartCoroutine ("updateDeadGoatIndicators");
    }

    IEnumerator updateGoatIndicators(){
        while(goatNumber>0){
            // The coroutine waits until the controller's count differs, then removes one icon per
            // pass. If the count fell by two, the condition stays false and the next pass removes
            // another icon.
            yield return new WaitWhile (() => goatNumber == controllerInstance.remainingGoats);
            Destroy (goatIndicators [goatNumber - 1]);
            goatNumber--;
        }
    }

    IEnumerator updateDeadGoatIndicators(){
        // The loop stops at 5 kills, which matches the controller declaring a tiger win once fewer
        // than 16 goats remain.
        while(goatKilled<5){
            yield return new WaitWhile (() => goatKilled == controllerInstance.goatsKilled);
            // The icon at the old kill count is whitened, then the local count jumps to the
            // controller's value.
            deadGoatIndicators [goatKilled].GetComponent<Image> ().color = Color.white;
            goatKilled = controllerInstance.goatsKilled;
        }
    }

    public void showEndScreen(){
        endScreen.SetActive (true);
        EndScreen end = endScreen.GetComponent<EndScreen> ();
        end.setTime (timerText.text);
        end.setgoatsKilled (goatKilled);
        end.setWinState (controllerInstance.currentWinState);
    }

    void updateText(){
        newGameController.Turn turn = controllerInstance.turnForGui;
        if (turn == newGameController.Turn.goat) {
            turnText.text = "Goat's Turn";
        }
        if (turn == newGameController.Turn.tiger) {
            turnText.text = "Tiger's Turn";
        }
    }

    /// <summary>
    /// Minutes use integer division and seconds are whole and padded to two digits. For example,
    /// 754.2 s shows as "12:34" and 65.9 s as "1:05". Time.time is scaled, so the timer halts
    /// while paused.
    /// </summary>
    void updateTime(){
        float diff = Time.time - startTime;
        string minutes = ((int)diff / 60).ToString();
        string seconds = ((int)diff % 60).ToString ("00");
        timerText.text = minutes + ":" + seconds;
    }

    // Update is called once per frame
    void Update()
    {
        updateText ();
        updateTime ();
    }

    public void showPauseMenu(){
        // A timeScale of 0 freezes Time.time, so the HUD timer stops, but Update and this UI still
        // run.
        Time.timeScale = 0;
        pauseMenu.SetActive (true);
    }

    public void hidePauseMenu(){
        Time.timeScale = 1;
        pauseMenu.SetActive (false);
    }

    public void quitTheGame(){
        // Time.timeScale is static and carries across scene loads, so it is reset before leaving
        // the scene.
        Time.timeScale = 1;
        SceneManager.LoadScene ("mainmenu");
    }
}
