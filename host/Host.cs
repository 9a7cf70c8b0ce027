// The console host: plays the Unity player's part. It starts at the splash, then reads commands,
// one a line, and runs the frames each needs: click, type, key, drag, press, wait and show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    public static void Main() => Run(Console.In);

    /// <summary>
    /// Resets the engine, registers the three scene builders and queues LoadScene. The one frame
    /// builds and wakes that scene at the frame's end, so its scripts get Start on the next frame,
    /// which is the first command's frame.
    /// </summary>
    public static void Run(TextReader input)
    {
        Engine.Reset();
        Engine.scenes["LoadScene"] = BuildLoad;
        Engine.scenes["MenuScene"] = BuildMenu;
        Engine.scenes["GameScene"] = BuildGame;
        Engine.LoadScene("LoadScene");
        Frames(1);
        string line;
        while (!Application.quit && (line = input.ReadLine()) != null)
        {
            try
            {
                // Splits into at most three words, so "type name hello there" gives type, name and
                // "hello there", and typed text keeps its spaces. A blank line gives no words, and
                // case null skips it.
                Command(line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (InvalidOperationException e)
            {
                // Only InvalidOperationException, from Find or an unknown command, is printed
                // before reading goes on; any other exception leaves Run.
                Console.WriteLine(e.Message);
            }
        }
    }

    static void Command(string[] w)
    {
        switch (w.FirstOrDefault())
        {
            case null:
                return;
            case "click":
                GameObject g = Find(w[1]);
                // A disabled button ignores the click. An object with both a Button and a Toggle
                // gets both effects before the one frame runs.
                if (g.GetComponent<Button>() is Button button && button.enabled)
                {
                    button.onClick.Invoke();
                }
                if (g.GetComponent<Toggle>() is Toggle toggle)
                {
                    toggle.isOn = !toggle.isOn;
                }
                Frames(1);
                return;
            case "type":
                // With no third word the field is cleared.
                Find(w[1]).GetComponent<TMP_InputField>().text = w.Length > 2 ? w[2] : "";
                Frames(1);
                return;
            // Escape is the only key handled; another key name falls to the unknown-command error.
            // The key stays down for exactly one frame.
            case "key" when w[1] == "escape":
                Input.down = KeyCode.Escape;
                Frames(1);
                Input.down = null;
                return;
            case "drag":
                Drag(Find(w[1]), Find(w[2]));
                return;
            case "press":
                // A tap: the press and the release stay on the same object.
                Drag(Find(w[1]), Find(w[1]));
                return;
            case "wait":
                // Converts seconds to frames at 60 a second, so "wait 2.5" runs 150 frames. "wait
                // 0" still runs one frame, because Frames never runs fewer.
                Frames((int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60));
                return;
            case "show":
                // Without a name, every root object is printed; ToArray copies the roots first.
                foreach (GameObject o in w.Length > 1 ? new[] { Find(w[1]) } : Engine.roots.ToArray())
                {
                    Show(o, "");
                }
                return;
            default:
                throw new InvalidOperationException("unknown command: " + string.Join(" ", w));
        }
    }

    static void Frames(int count)
    {
        // Stops early once the game quits, so a long wait ends with the frame that quit.
        for (int i = 0; i < Math.Max(count, 1) && !Application.quit; i++)
        {
            Engine.Frame();
        }
    }

    // An active object by name, or by a path of names "parent/child" where names repeat.
    public static GameObject Find(string path) =>
        GameObject.Find(path) ?? throw new InvalidOperationException("no active " + path);

    // The finger presses g, moves onto target for a frame, and lets go.
    static void Drag(GameObject g, GameObject target)
    {
        // The press lands where g is. One frame then runs with the pointer on target, so Update
        // and the trigger check see it there, and the release gets a frame of its own.
        Input.mousePosition = g.transform.position;
        Engine.Message(g, "OnMouseDown");
        Input.mousePosition = target.transform.position;
        Frames(1);
        Engine.Message(g, "OnMouseUp");
        Frames(1);
    }

    /// <summary>
    /// Prints g and its active children depth first, two spaces deeper at each level, and an
    /// inactive object hides its whole subtree. Each line adds, in this order, the quoted text, the
    /// fill of a filled image, on or off for a toggle and disabled for a disabled button.
    /// </summary>
    static void Show(GameObject g, string indent)
    {
        if (!g.activeInHierarchy)
        {
            return;
        }
        string line = indent + g.name;
        if (g.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text)
        {
            line += " \"" + text.text + "\"";
        }
        if (g.GetComponent<TMP_InputField>() is TMP_InputField field)
        {
            line += " \"" + field.text + "\"";
        }
        if (g.GetComponent<Image>() is Image image && image.type == Image.Type.Filled)
        {
            // Uses at most three decimals with a dot: 0.3333 prints 0.333 and 1 prints 1.
            line += " fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture);
        }
        if (g.GetComponent<Toggle>() is Toggle toggle)
        {
            line += toggle.isOn ? " on" : " off";
        }
        if (g.GetComponent<Button>() is Button button && !button.enabled)
        {
            line += " disabled";
        }
        Console.WriteLine(line);
        foreach (Transform t in g.transform)
        {
            Show(t.gameObject, indent + "  ");
        }
    }
}
