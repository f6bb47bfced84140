/*
 * Plays the game from text: Main builds the scenes through Scenes.boot, then hands each line of
 * standard input to run. run matches a command word and its arguments, sets mouse, touch, key or
 * UI state, and advances PlayerLoop. show turns the active objects in PlayerLoop.objects into a
 * text snapshot and, in the game scene, adds a 5 by 5 grid of pieces. Every command shares the
 * static state of Input, PlayerLoop and SceneManager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads "mainmenu", then reads a player's commands from standard input, one a
/// line, runs the frames they take and prints what the screen shows. Screen pixels count from the
/// bottom left, as Unity's do.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.boot();
        for (string line; (line = Console.ReadLine()) != null;)
            run(line);
    }

    public static void run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Every word after the command becomes one entry, NaN when it is not a number, so n[k]
        // always matches words[k + 1]; slide relies on this to read its value from n[1] while
        // words[1] is a name.
        float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        // True only for exactly count arguments, all numeric, so "click 3 x" falls through to
        // can't read.
        bool numbers(int count) => n.Length == count && !n.Any(float.IsNaN);
        string command = words[0];
        if (command == "click" && numbers(2))
        {
            pointer(n[0], n[1], true);
            pointer(n[0], n[1], false);
        }
        else if (command == "drag" && numbers(4))
        {
            // Five held frames a quarter of the way apart, then a release at the end: drag 0 0 100
            // 40 holds at (0,0), (25,10), (50,20), (75,30) and (100,40).
            for (int i = 0; i <= 4; i++)
                pointer(n[0] + (n[2] - n[0]) * i / 4, n[1] + (n[3] - n[1]) * i / 4, true);
            pointer(n[2], n[3], false);
        }
        else if (command == "pinch" && numbers(1))
        {
            // The fingers end apart by at least 200 pixels, and started so.
            float apart = 200 + Math.Max(n[0], 0), x = Screen.width / 2f, y = Screen.height / 2f;
            // Both fingers sit on the screen's middle row, each moving half of n[0] away from the
            // other; on an 800 by 600 screen, pinch 50 puts them at x 275 and 525 with deltas -25
            // and +25.
            Input.touches = new[] {
                new Touch { position = new Vector2(x - apart / 2, y), deltaPosition = new Vector2(-n[0] / 2, 0) },
                new Touch { position = new Vector2(x + apart / 2, y), deltaPosition = new Vector2(n[0] / 2, 0) } };
            PlayerLoop.frame();
        }
        else if (command == "wait" && numbers(1))
            PlayerLoop.run(n[0]);
        else if (command == "show" && words.Length == 1)
            Console.Write(show());
        else if (command == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
        {
            Input.pressKey(key);
            PlayerLoop.run(2 * PlayerLoop.step);
        }
        else if (command == "press" && words.Length == 2)
        {
            // Find sees only active objects, so a hidden button reports no button, as does one
            // that is not interactable.
            Button button = GameObject.Find(words[1])?.GetComponent<Button>();
            if (button != null && button.interactable) button.onClick.Invoke();
            else Console.WriteLine("no button to press: " + words[1]);
            PlayerLoop.run(2 * PlayerLoop.step);
        }
        else if (command == "slide" && words.Length == 3 && !float.IsNaN(n[1]) && GameObject.Find(words[1])?.GetComponent<Slider>() is Slider slider)
        {
            slider.value = n[1];
            PlayerLoop.run(2 * PlayerLoop.step);
        }
        else
            Console.WriteLine("can't read: " + line);
    }

    static void pointer(float x, float y, bool down)
    {
        Input.setMouse(x, y, down);
        PlayerLoop.frame();
    }

    static IEnumerable<T> live<T>() where T : Component =>
        PlayerLoop.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null);

    /// <summary>
    /// Clones count under their prefab's name and repeats fold together, so three goat(Clone)
    /// objects give goatx3.
    /// </summary>
    static string names(IEnumerable<GameObject> objects) => string.Join(" ", objects
        .GroupBy(o => o.name.Replace("(Clone)", "")).Select(g => g.Count() > 1 ? g.Key + "x" + g.Count() : g.Key));

    /// <summary>What the player sees, compactly.</summary>
    public static string show()
    {
        string s = "scene " + SceneManager.current + "\n";
        s += "texts: " + string.Join(" | ", live<Text>().Select(t => t.gameObject.name + " \"" + t.text + "\"")) + "\n";
        List<Button> buttons = live<Button>().ToList();
        s += "buttons: " + names(buttons.Select(b => b.gameObject)) + " / can't be pressed: " + names(buttons.Where(b => !b.interactable).Select(b => b.gameObject)) + "\n";
        List<Image> images = live<Image>().ToList();
        // Only opaque pure white counts as lit, so a colour of (1, 1, 1, 0.3) is listed as dimmed.
        Func<Image, bool> lit = i => i.color.r == 1 && i.color.g == 1 && i.color.b == 1 && i.color.a == 1;
        s += "images lit: " + names(images.Where(lit).Select(i => i.gameObject)) + " / dimmed: " + names(images.Where(i => !lit(i)).Select(i => i.gameObject)) + "\n";
        foreach (Renderer r in live<Renderer>())
            s += "board " + r.material?.name + " at " + r.transform.position + "\n";
        foreach (Camera c in live<Camera>())
            s += "camera at " + c.transform.position + " turned " + c.transform.rotation.eulerAngles + "\n";
        foreach (MeshFilter f in live<MeshFilter>())
        {
            Mesh m = f.sharedMesh;
            // Inward only if every normal has a negative dot product with its vertex, pointing
            // back toward the mesh origin; empty arrays count as inward, since All is true on an
            // empty sequence.
            bool inward = m.normals.Zip(m.vertices, (a, b) => a.x * b.x + a.y * b.y + a.z * b.z).All(d => d < 0);
            s += f.gameObject.name + " normals " + (inward ? "inward" : "outward") + "\n";
        }
        if (SceneManager.current != "game") return s;
        char[] cells = Enumerable.Repeat('.', 25).ToArray();
        int spiral = -1;
        foreach (GameObject o in PlayerLoop.objects.Where(o => o.activeInHierarchy))
        {
            // Later objects in PlayerLoop.objects overwrite earlier ones in the same cell.
            int i = newGameController.vectorToIndex(o.transform.position);
            if (o.tag == "tiger") cells[i] = 'T';
            else if (o.tag == "goat") cells[i] = 'G';
            else if (o.tag == "gui") cells[i] = '*';
            else if (o.name.StartsWith("spiral")) spiral = i;
        }
        // Five cells a row, breaking after indexes 4, 9, 14, 19 and 24; the spiral's cell is
        // bracketed.
        for (int i = 0; i < 25; i++)
            s += (i == spiral ? "[" + cells[i] + "]" : " " + cells[i] + " ") + (i % 5 == 4 ? "\n" : "");
        return s;
    }
}
