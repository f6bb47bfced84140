/*
 * Builds each scene's objects in code. boot resets PlayerLoop, registers the three builder methods
 * with SceneManager by name and loads the main menu. Each builder creates GameObjects, adds the
 * game's scripts and fills their fields, setting private [SerializeField] ones by reflection.
 * Prefabs are built like other objects and then taken out of PlayerLoop.objects, so only their
 * Instantiate copies take part in the scene. Buttons and the slider are wired straight to script
 * methods through their events.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes in code, as their Unity scene files would hold them: objects,
/// scripts with their serialized fields, prefabs and the inspector's button and slider wiring.
/// Art and sound are blank placeholders that carry a name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One array shared by every board built here, set into each BoardMaterialController's private
    /// materials field.
    /// </summary>
    public static readonly Material[] materials = { new Material("wood"), new Material("marble"), new Material("slate") };

    /// <summary>Unity's part at launch: a fresh loop, the scene builders, then "mainmenu".</summary>
    public static void boot()
    {
        PlayerLoop.reset();
        SceneManager.scenes["mainmenu"] = mainmenu;
        SceneManager.scenes["game"] = game;
        SceneManager.scenes["SelectionScene"] = selectionScene;
        SceneManager.load("mainmenu");
        PlayerLoop.frame();
    }

    static GameObject make(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent?.transform);
        return o;
    }

    static GameObject prefab(GameObject o)
    {
        // Once out of PlayerLoop.objects, the object is missed by Find, show and raycasts, yet
        // Instantiate can still copy it, since cloning reads the object itself.
        PlayerLoop.objects.Remove(o);
        return o;
    }

    // A [SerializeField] field, set as the inspector sets it.
    static T serialize<T>(T script, string field, object value)
    {
        // Only a non-public instance field found on T, the static type passed, can be set; for any
        // other name GetField gives null and SetValue throws.
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
        return script;
    }

    static Text text(string name, GameObject parent)
    {
        return make(name, parent).AddComponent<Text>();
    }

    static void button(string name, GameObject parent, Action onClick)
    {
        make(name, parent).AddComponent<Button>().onClick.AddListener(onClick);
    }

    static void box(GameObject o, Vector3 center, Vector3 size)
    {
        // center offsets the box from the object's position, and size holds full edge lengths,
        // which Physics.Raycast halves.
        BoxCollider b = o.AddComponent<BoxCollider>();
        b.center = center;
        b.size = size;
    }

    static GameObject board(string tag = "Untagged")
    {
        GameObject b = make("board", tag: tag);
        b.AddComponent<Renderer>();
        serialize(b.AddComponent<BoardMaterialController>(), "materials", materials);
        return b;
    }

    static void mainmenu()
    {
        GameObject canvas = make("Canvas");
        GameObject panel1 = make("panel1", canvas), panel2 = make("panel2", canvas);
        GameObject difficulty = make("Difficulty", panel2);
        Text sliderText = text("sliderText", difficulty);
        sliderText.gameObject.AddComponent<Animation>();
        menuManager menu = serialize(make("menuManager").AddComponent<menuManager>(), "board", board());
        menu.panel1 = panel1;
        menu.panel2 = panel2;
        menu.sliderText = sliderText;
        button("SinglePlayer", panel1, menu.singlePlayer);
        button("TwoPlayers", panel1, menu.start2P);
        button("Boards", panel1, menu.loadBoardSelection);
        button("PlayAsTiger", panel2, menu.startGoatCPU);
        button("PlayAsGoat", panel2, menu.startTigerCPU);
        button("Back", panel2, menu.goBackToNormal);
        Slider slider = difficulty.AddComponent<Slider>();
        // Range and rounding are set before value because the setter clamps with them; with the
        // default maxValue of 1, the 2 would become 1.
        slider.wholeNumbers = true;
        slider.minValue = 1;
        slider.maxValue = 3;
        slider.value = 2;
        // Added after value is set, so building the menu does not call sliderChange.
        slider.onValueChanged.AddListener(v => menu.sliderChange(slider));
        // Only panel1 shows at start; Find and show skip everything under panel2.
        panel2.SetActive(false);
        make("adManager").AddComponent<adManager>();
    }

    /// <summary>A closed tetrahedron with outward normals, the scene's background.</summary>
    public static Mesh backgroundMesh()
    {
        Mesh mesh = new Mesh { name = "background" };
        // Alternate corners of a cube 100 units on a side, centred on the origin.
        mesh.vertices = new[] { new Vector3(50, 50, 50), new Vector3(50, -50, -50), new Vector3(-50, 50, -50), new Vector3(-50, -50, 50) };
        // Each normal points away from the origin, so show reports this mesh as outward.
        mesh.normals = mesh.vertices.Select(v => v.normalized).ToArray();
        mesh.SetTriangles(new[] { 0, 1, 2, 0, 3, 1, 0, 2, 3, 1, 3, 2 }, 0);
        return mesh;
    }

    static void game()
    {
        GameObject cameraObject = make("Main Camera");
        // 12 units above the board's top face at y = 0, looking straight down: the rotation turns
        // the view direction (0, 0, 1) into (0, -1, 0) and screen up into world +z.
        cameraObject.transform.position = new Vector3(5, 12, -5);
        cameraObject.transform.rotation = Quaternion.Euler(90, 0, 0);
        Camera camera = cameraObject.AddComponent<Camera>();
        // The tangent of half of 53.13 degrees is 0.5, so at 12 units the view spans 12 units of
        // z, from -11 to 1.
        camera.fieldOfView = 53.13f;
        cameraObject.AddComponent<userCamControl>();

        GameObject boardObject = board("board");
        boardObject.transform.position = new Vector3(5, -0.5f, -5);
        // A 13 by 13 box one unit thick whose top face lies at y = 0.
        box(boardObject, new Vector3(), new Vector3(13, 1, 13));
        boardObject.AddComponent<AudioSource>();
        SoundManager sounds = boardObject.AddComponent<SoundManager>();
        sounds.movingClip = new AudioClip("move");
        sounds.killClip = new AudioClip("kill");
        sounds.endClip = new AudioClip("end");

        // The gui tag makes each copy show as * in show's grid.
        GameObject markerPrefab = prefab(make("marker", tag: "gui"));
        markerPrefab.AddComponent<marker>();
        box(markerPrefab, new Vector3(), new Vector3(2, 0.1f, 2));
        // show finds copies of this bare prefab by name prefix, since they are named
        // spiral(Clone).
        GameObject spiral = prefab(make("spiral"));
        GameObject tigerPrefab = prefab(make("tiger", tag: "tiger"));
        tiger tigerScript = tigerPrefab.AddComponent<tiger>();
        tigerScript.circleprefab = markerPrefab;
        tigerScript.spiral = spiral;
        // Raised one unit, the 2-unit box spans from the piece's position up to 2 units above it.
        box(tigerPrefab, new Vector3(0, 1, 0), new Vector3(2, 2, 2));
        tigerPrefab.AddComponent<AudioSource>();
        GameObject goatPrefab = prefab(make("goat", tag: "goat"));
        goat goatScript = goatPrefab.AddComponent<goat>();
        goatScript.circleprefab = markerPrefab;
        goatScript.spiral = spiral;
        box(goatPrefab, new Vector3(0, 1, 0), new Vector3(2, 2, 2));

        newGameController controller = make("GameController").AddComponent<newGameController>();
        controller.cymera = camera;
        controller.tigers.Add(tigerPrefab);
        controller.goats.Add(goatPrefab);
        controller.board = boardObject;

        GameObject canvas = make("Canvas");
        GameObject endScreen = make("endScreen", canvas);
        EndScreen end = endScreen.AddComponent<EndScreen>();
        serialize(end, "timeText", text("timeText", endScreen));
        serialize(end, "goatskilled", text("goatsKilled", endScreen));
        serialize(end, "winState", text("winState", endScreen));
        serialize(controller, "endScreen", endScreen);
        GameObject pauseMenu = make("pauseMenu", canvas);
        GameObject panel = make("panel", canvas);
        panel.transform.position = new Vector3(40, 680, 0);
        UIManager ui = serialize(canvas.AddComponent<UIManager>(), "endScreen", endScreen);
        ui.gameController = controller.gameObject;
        ui.whiteGoat = indicator("whiteGoat", Color.white);
        // Alpha 0.3 makes show list redGoat copies as dimmed and whiteGoat copies as lit.
        ui.redGoat = indicator("redGoat", new Color(1, 1, 1, 0.3f));
        ui.panel = panel;
        ui.turnText = text("turnText", canvas);
        ui.timerText = text("timerText", canvas);
        ui.pauseMenu = pauseMenu;
        button("Pause", canvas, ui.showPauseMenu);
        // Resume and Quit sit in pauseMenu, hidden below, so press cannot reach them until
        // pauseMenu is made active.
        button("Resume", pauseMenu, ui.hidePauseMenu);
        button("Quit", pauseMenu, ui.quitTheGame);
        pauseMenu.SetActive(false);
        endScreen.SetActive(false);

        GameObject background = make("background");
        background.AddComponent<MeshFilter>().sharedMesh = backgroundMesh();
        background.AddComponent<MeshCollider>();
        background.AddComponent<ReverseNormals>();
    }

    static GameObject indicator(string name, Color color)
    {
        GameObject o = prefab(make(name));
        // A RectTransform replaces the Transform that every GameObject starts with, as add drops
        // the old one.
        o.AddComponent<RectTransform>();
        o.AddComponent<Image>().color = color;
        return o;
    }

    static void selectionScene()
    {
        GameObject cameraObject = make("Main Camera");
        cameraObject.transform.position = new Vector3(0, 8, -10);
        cameraObject.transform.rotation = Quaternion.Euler(40, 0, 0);
        cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<SelectionSceneCamera>();
        GameObject canvas = make("Canvas");
        // Cymera gets the camera's GameObject, not its Camera.
        BoardSelector selector = serialize(make("BoardSelector").AddComponent<BoardSelector>(), "Cymera", cameraObject);
        selector.board = prefab(board());
        // Three objects, marker0 to marker2, each given a white Image.
        selector.markers = Enumerable.Range(0, 3).Select(i => make("marker" + i, canvas)).ToArray();
        foreach (GameObject m in selector.markers)
            m.AddComponent<Image>();
        make("SwipeDetector").AddComponent<SwipeDetector>();
        button("Save", canvas, selector.saveAndQuit);
    }
}
