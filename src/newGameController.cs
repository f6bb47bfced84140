/*
 * Runs a game on a 5x5 grid of 25 points. Four tigers start in the corners, and 20 goats are
 * placed and then moved. The static boardInstance array holds one GameObject per point, tagged
 * "tiger", "goat" or "empty". It is the shared state read by the legal-move helpers, the tiger
 * pieces and the AI. Each frame, Update rechecks the end conditions, then sends the current turn
 * to mouse input or to the calculateMove coroutine, depending on the mode. Moves update the array,
 * tell the piece to animate and the board to play a sound, and then flip currentTurn; turnForGui
 * is flipped separately for the HUD.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class newGameController : MonoBehaviour
{
    public enum Turn{goat=1,tiger=0};
    public enum WinState{TigerWon=0,GoatWon=1,Running=2};
    public enum GameModes {TwoP=0,TigerCPU=1,GoatCPU=2};
    public WinState currentWinState = WinState.Running;
    public Turn currentTurn = Turn.goat;
    public Turn turnForGui = Turn.goat;
    /// <summary>
    /// Goats still to be placed. Goats can be selected and moved only once this reaches 0.
    /// </summary>
    public int remainingGoats = 20;
    public bool endState = false;
    public Camera cymera;
    /// <summary>
    /// Because the array is static, tiger and the static helpers can read it without a controller
    /// reference. boardInitialize overwrites all 25 slots on each Start.
    /// </summary>
    public static GameObject[] boardInstance = new GameObject[25];
    public List<GameObject> tigers = new List<GameObject>();
    public List<GameObject> goats = new List<GameObject>();
    /// <summary>
    /// Static, so the value is shared by all instances and is not reset when this component is
    /// created.
    /// </summary>
    public static GameModes currentMode = GameModes.TwoP;
    public int goatsKilled = 0;
    /// <summary>
    /// calculateMove sets this before its first yield, so it is already true when StartCoroutine
    /// returns. Later frames then do not start a second AI move.
    /// </summary>
    bool thinking = false;

    [SerializeField]
    GameObject endScreen;

    GameObject selectedTiger, selectedGoat;
    public GameObject board;

    // Start is called before the first frame update

    void Start()
    {
        boardInitialize ();
    }

    void boardInitialize(){
        // The saved board skin index, defaulting to 0 when none is stored.
        int boardChoice = PlayerPrefs.GetInt("BoardChoice",0);
        board.GetComponent<BoardMaterialController>().setMaterial(boardChoice);

        // Every point first gets an "empty"-tagged placeholder, so later tag checks always find an
        // object.
        for (int i=0;i<25;i++) {
            boardInstance [i] = createEmptyGO ();
        }
        // Tigers are placed at the four corners, indices 0, 4, 20 and 24, all copied from
        // tigers[0].
        Vector3 finalPosition = indexToVector (0);
        boardInstance[0] = Instantiate(tigers[0],finalPosition,tigers[0].transform.rotation);
        boardInstance [0].GetComponent<tiger> ().setMainIndex (0);
        finalPosition = indexToVector(4);
        boardInstance[4] = Instantiate(tigers[0],finalPosition,tigers[0].transform.rotation);
        boardInstance [4].GetComponent<tiger> ().setMainIndex (4);
        finalPosition = indexToVector(24);
        boardInstance[24] = Instantiate(tigers[0],finalPosition,tigers[0].transform.rotation);
        boardInstance [24].GetComponent<tiger> ().setMainIndex (24);
        finalPosition = indexToVector(20);
        boardInstance[20] = Instantiate(tigers[0],finalPosition,tigers[0].transform.rotation);
        boardInstance [20].GetComponent<tiger> ().setMainIndex (20);
    }

    public static Vector3 indexToVector(int x){
        // Columns are 2.5 units apart along +x and rows run toward -z. For example, index 7 is
        // column 2, row 1, giving (5, 0, -2.5).
        float xpos = (x % 5) * 2.5f;
        float zpos = (x / 5) * -2.5f;
        return new Vector3 (xpos, 0, zpos);
    }

    // Update is called once per frame
    void Update()
    {
        // endState makes checkGame stop after the first result, so endGame starts only once.
        if (endState==false) {
            checkGame();
        }
        if (currentWinState == WinState.Running) {
            if (currentMode == GameModes.TwoP) {
                if (currentTurn == Turn.goat) {
                    placeOrMoveGoat ();
                } else {
                    moveTiger ();
                }
            } else if (currentMode == GameModes.TigerCPU) {
                if (!thinking) {
                    if (currentTurn == Turn.goat) {
                        placeOrMoveGoat ();
                    } else {
                        StartCoroutine ("calculateMove");
                    }
                }
            } else if(currentMode == GameModes.GoatCPU){
                if (!thinking) {
                    if (currentTurn == Turn.tiger) {
                        moveTiger ();
                    } else {
                        StartCoroutine ("calculateMove");
                    }
                }
            }
        }
    }

    void placeOrMoveGoat(){
        if (Input.GetMouseButtonDown (0)) {
            RaycastHit hit;
            Ray ray = cymera.ScreenPointToRay(Input.mousePosition);
            // The return value is ignored. When nothing is hit, hit keeps its default and the
            // collider null check below skips the click.
            Physics.Raycast(ray, out hit);
            if (hit.collider != null) {
                if (hit.collider.tag == "board") {
                    if (remainingGoats > 0) {
                        int index = vectorToIndex (hit.point);
                        // Placement needs an empty point. Each placed goat uses a randomly chosen
                        // prefab from goats.
                        if (boardInstance [index].tag == "empty") {
                            int rnd = Random.Range (0, goats.Count);
                            Quaternion goatRot = goats [rnd].transform.rotation;
                            Vector3 finalPosition = indexToVector (index);
                            GameObject goatInstance = Instantiate (goats [rnd], finalPosition, goatRot);
                            goatInstance.GetComponent<goat> ().setIndex (index);
                            // The placeholder at that point is destroyed before the goat takes its
                            // slot.
                            Destroy (boardInstance [index]);
                            boardInstance [index] = goatInstance;
                            remainingGoats--;
                            changeTurn (); 
                            turnForGui = turnForGui == Turn.goat ? Turn.tiger : Turn.goat;

                        }
                    }
                } else if (hit.collider.tag == "goat") {
                    if (remainingGoats == 0) {
                        if(selectedGoat){
                            selectedGoat.SendMessage ("deselect");
                        }
                        selectedGoat = hit.collider.gameObject;
                        selectedGoat.GetComponent<goat> ().select ();
                    }
                } else if (hit.collider.tag == "gui") {
                    if (remainingGoats == 0) {
                        // Marker objects tagged "gui" carry their destination index. The move is
                        // accepted only if it matches a legal action from the selected goat's
                        // index.
                        int dest = hit.collider.gameObject.GetComponent<marker> ().getIndex ();
                        int src = selectedGoat.GetComponent<goat> ().getIndex ();
                        List<int[]> legalActions = getLegalActionsGoat (src);
                        foreach (int[] c in legalActions) {
                            if (c [2] == dest && c [0] == src) {
                                Destroy (boardInstance [dest]);
                                boardInstance [dest] = selectedGoat;
                                boardInstance [src] = createEmptyGO ();
                                selectedGoat.GetComponent<goat> ().move (dest);
                                changeTurn ();
                                turnForGui = turnForGui == Turn.goat ? Turn.tiger : Turn.goat;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// This is a linear search for the grid point nearest to the point in the x-z plane, ignoring
    /// height. For example, (3.4, 0.5, -1.0) is about 1.35 from index 1 at (2.5, 0, 0), which is
    /// closer than index 6 at 1.75 or index 2 at 1.89. Ties keep the lower index because of the
    /// strict comparison.
    /// </summary>
    public static int vectorToIndex(Vector3 point){
        Vector2 flatPoint = new Vector2 (point.x, point.z);
        int resultIndex = -1;
        float distance = float.MaxValue;
        for (int i = 0; i < 25; i++) {
            Vector3 threeCoor = indexToVector (i);
            Vector2 iCoord = new Vector2(threeCoor.x, threeCoor.z);
            float d = Vector2.Distance (flatPoint, iCoord);
            if (d < distance) {
                resultIndex = i;
                distance = d;
            }
        }
        return resultIndex;
    }

    void checkGame(){
        int goat_cnt = 0, moves_cnt = 0;
        for (int i = 0; i < 25; i++) {
            if (boardInstance [i].tag == "goat") {
                goat_cnt++;
            } else if (boardInstance [i].tag == "tiger") {
                List<int[]> moves = getLegalActionsTiger(i);
                moves_cnt += moves.Count;
            }
        }
        // The goat count includes goats not yet placed, so kills are counted only from goats
        // actually removed.
        goat_cnt += remainingGoats;
        // For example, 17 goats on the board and none left to place gives 3 killed.
        goatsKilled = 20 - goat_cnt;
        // Goats win when no tiger has any step or capture. If both conditions hold, the later
        // assignment makes it a tiger win.
        if (moves_cnt == 0) {
            currentWinState=WinState.GoatWon;
        }
        // Fewer than 16 goats means at least five have been captured.
        if (goat_cnt < 16) {
            currentWinState=WinState.TigerWon;
        }
        if (currentWinState != WinState.Running) {
            endState = true;
            endGame();
        }
    }

    void moveTiger(){
        // Clicks are ignored while the selected tiger is still tweening.
        if (selectedTiger != null && selectedTiger.GetComponent<tiger>().is_moving){
            return;
        }
        if(Input.GetMouseButtonDown(0)){
            RaycastHit hit;
            Ray ray = cymera.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(ray, out hit))
            {
                // Selecting another tiger deselects the previous one first, which also destroys
                // its markers.
                if (hit.collider.tag == "tiger") {
                    if(selectedTiger){
                        selectedTiger.SendMessage ("deselect");
                    }
                    selectedTiger = hit.collider.gameObject;
					selectedTiger.SendMessage("select");
				}
                if (hit.collider.tag == "gui") {
                    int dest = hit.collider.gameObject.GetComponent<marker> ().getIndex ();
                    int src  = selectedTiger.GetComponent<tiger> ().getIndex ();
                    List<int[]> legalActions = getLegalActionsTiger (src);
                    foreach (int[] c in legalActions) {
                        if (c [2] == dest && c[0]==src) {
                            // Actions have the form {from, jumped, to}. A middle value of -1 is a
                            // plain step; otherwise it is the index of the goat to remove.
                            if (c [1] == -1) {
                                movePiece (src, dest);
                            } else {
                                movePiece (src, dest);
                                killPiece (c [1]);
                            }
                            changeTurn ();
                            turnForGui = turnForGui == Turn.goat ? Turn.tiger : Turn.goat;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// getMove runs in full on the first frame. The 2-second wait uses scaled time, so it pauses
    /// while the game is paused.
    /// </summary>
    IEnumerator calculateMove(){
        AI ai = new AI ();
        int[] action = ai.getMove (ai.parseState (boardInstance, currentTurn, remainingGoats), menuManager.difficulty);
        thinking = true;
        yield return new WaitForSeconds(2.0f);
        // The HUD turn flips after the delay, but before the move is applied.
        turnForGui = turnForGui == Turn.goat ? Turn.tiger : Turn.goat;
        // A from value of -1 marks a placement at action[2].
        if (action [0] == -1) {
            int rnd = Random.Range (0, goats.Count);
            Vector3 finalPosition = indexToVector (action [2]);
            GameObject goatInstance = Instantiate (goats [rnd], finalPosition, goats [rnd].transform.rotation);
            Destroy (boardInstance[action[2]]);
            boardInstance[action[2]] = goatInstance;
            remainingGoats--;
        } else {
            if (action [1] == -1) {
                movePiece (action [0], action [2]);
            } else {
                movePiece (action [0], action [2]);
                killPiece (action [1]);
            }
        }
        changeTurn ();
        thinking = false;
    }

    void changeTurn(){
        currentTurn = currentTurn == Turn.goat ? Turn.tiger : Turn.goat;
    }

    public GameObject createEmptyGO(){
        GameObject emptyObject = new GameObject ();
        // Setting the tag needs an "empty" tag defined in the project's tag list.
        emptyObject.tag = "empty";
        return emptyObject;
    }

    /// <summary>
    /// Returns an empty list unless a tiger stands at i. mna.Capture rows are read as {from,
    /// jumped, to} and kept when the jumped point holds a goat and the landing point is empty.
    /// Plain steps come from mna.Moves[i] and are added with -1 in the middle.
    /// </summary>
    public static List<int[]> getLegalActionsTiger(int i){
        List<int[]> actions = new List<int[]> ();
        if (boardInstance [i].tag == "tiger") {
            for (int j = 0; j < mna.Capture.Length; j++) {
                if (mna.Capture [j] [0] == i && boardInstance [mna.Capture [j] [1]].tag == "goat" && boardInstance [mna.Capture [j] [2]].tag == "empty") {
                    actions.Add (mna.Capture [j]);
                }
            }
            for (int j = 0; j < mna.Moves [i].Length; j++) {
                if (boardInstance [mna.Moves [i] [j]].tag == "empty") {
                    actions.Add (new int[]{ i, -1, mna.Moves [i] [j] });
                }   
            }
        }
        return actions;
    }

    void endGame(){
        StartCoroutine ("showEndScreen");
    }

    void movePiece(int from, int to){
        // The piece is told to animate first, then the placeholder at the destination is destroyed
        // and the slots are swapped.
        GameObject piece = boardInstance [from];
        piece.SendMessage ("move", to);
        board.SendMessage ("playMoveSound");
        Destroy (boardInstance [to]);
        boardInstance [to] = piece;
        boardInstance [from] = createEmptyGO ();
    }

    void killPiece(int pos){
        Destroy (boardInstance [pos]);
        boardInstance [pos] = createEmptyGO ();
        board.SendMessage ("playKillSound");
    }

    IEnumerator showEndScreen(){
        // The object named "Canvas" is looked up before the delay, and the end sound plays during
        // it.
        GameObject canvas = GameObject.Find ("Canvas");
        board.SendMessage ("playEndSound");
        yield return new WaitForSeconds (2.0f);
        canvas.SendMessage ("showEndScreen");
    }

    /// <summary>
    /// Unlike the tiger version, this does not check what stands at i. It lists only plain steps to
    /// empty neighbours.
    /// </summary>
    public static List<int[]> getLegalActionsGoat(int i){
        List<int[]> actions = new List<int[]> ();
        for (int j = 0; j < mna.Moves [i].Length; j++) {
            if (boardInstance [mna.Moves [i] [j]].tag == "empty") {
                actions.Add (new int[]{ i, -1, mna.Moves [i] [j] });
            }
        }
        return actions;
    }
}
