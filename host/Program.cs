// The start: plays the engine's part and no more. It builds scene 0 as the editor held it,
// registers the builder of scene 1, runs the frames and reads commands, one a line, from
// standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal static class Program
{
    private static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs")
            {
                Engine.PlayerPrefsFile = args[i + 1];
            }
            else if (args[i] == "--seed")
            {
                Engine.Seed(int.Parse(args[i + 1]));
            }
        }
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Run(1f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Run(line.Trim()))
            {
                return 0;
            }
        }
        Engine.SendApplicationQuit();
        return 0;
    }

    /// <summary>
    /// Runs one command; false once the game has quit.
    /// </summary>
    private static bool Run(string line)
    {
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "":
                break;
            case "tap":
                Tap(rest, 0);
                break;
            case "press":
                int space = rest.LastIndexOf(' ');
                Tap(rest.Substring(0, space), float.Parse(rest.Substring(space + 1)));
                break;
            case "wait":
                Engine.Run(float.Parse(rest));
                break;
            case "show":
                Show(UIRoot, string.Empty);
                Console.WriteLine("--");
                break;
            case "drag":
                string[] d = rest.Split(' ');
                Drag(float.Parse(d[0]), float.Parse(d[1]));
                break;
            case "pinch":
                Pinch(float.Parse(rest));
                break;
            case "pause":
                Engine.SendApplicationPause(true);
                Engine.Frame();
                break;
            case "resume":
                Engine.SendApplicationPause(false);
                Engine.Frame();
                break;
            case "quit":
                Engine.SendApplicationQuit();
                return false;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return true;
    }

    private static Transform UIRoot
    {
        get { return Singletons<ViewManager>.Instance.UIRoot; }
    }

    /// <summary>
    /// Pointer down, held for that much game time, then click and pointer up, as Unity's event
    /// system sends them; the click is refused on an inactive node or a button that is not
    /// interactable.
    /// </summary>
    private static void Tap(string path, float hold)
    {
        Transform node = Find(path);
        if (node == null)
        {
            Console.WriteLine("tap refused: no node " + path);
            return;
        }
        if (!node.gameObject.activeInHierarchy)
        {
            Console.WriteLine("tap refused: " + path + " is inactive");
            return;
        }
        PointerEventData pointer = new PointerEventData();
        foreach (Component c in node.gameObject.components.ToArray())
        {
            if (c is IPointerDownHandler handler)
            {
                Guard(() => handler.OnPointerDown(pointer));
            }
        }
        Engine.Run(hold);
        Button button = node.GetComponent<Button>();
        if (button != null && button.enabled && button.interactable)
        {
            button.onClick.Invoke();
        }
        else
        {
            Console.WriteLine("tap refused: " + path + " is not interactable");
        }
        foreach (Component c in node.gameObject.components.ToArray())
        {
            if (c is IPointerUpHandler handler)
            {
                Guard(() => handler.OnPointerUp(pointer));
            }
        }
        Engine.Frame();
    }

    /// <summary>
    /// A path under the UI root; "name#2" is the second child of that name, as `show` prints it.
    /// </summary>
    private static Transform Find(string path)
    {
        Transform node = UIRoot;
        foreach (string segment in path.Split('/'))
        {
            if (node == null)
            {
                break;
            }
            string[] parts = segment.Split('#');
            int wanted = parts.Length > 1 ? int.Parse(parts[1]) : 1;
            Transform found = null;
            foreach (Transform child in node.children)
            {
                if (child.name == parts[0] && --wanted == 0)
                {
                    found = child;
                    break;
                }
            }
            node = found;
        }
        return node;
    }

    private static void Guard(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Each active Text as "PATH: text", each active button as "PATH [button]"; the second child
    /// of a name is "name#2", and so on.
    /// </summary>
    private static void Show(Transform node, string path)
    {
        Dictionary<string, int> seen = new Dictionary<string, int>();
        foreach (Transform child in node.children.ToArray())
        {
            seen[child.name] = seen.TryGetValue(child.name, out int count) ? count + 1 : 1;
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            string childPath = path + child.name + (seen[child.name] > 1 ? "#" + seen[child.name] : string.Empty);
            Text text = child.GetComponent<Text>();
            if (text != null && text.enabled)
            {
                Console.WriteLine(childPath + ": " + text.text.Replace("\n", "\\n"));
            }
            Button button = child.GetComponent<Button>();
            if (button != null && button.enabled)
            {
                Console.WriteLine(childPath + (button.interactable ? " [button]" : " [button, off]"));
            }
            Show(child, childPath + "/");
        }
    }

    private const float CentreX = 540;
    private const float CentreY = 960;
    private const int Steps = 5;

    /// <summary>
    /// One finger down at the screen's centre, moved by dx, dy over a few frames, then lifted.
    /// </summary>
    private static void Drag(float dx, float dy)
    {
        Engine.SetTouches(Finger(TouchPhase.Began, CentreX, CentreY));
        Engine.Frame();
        for (int i = 1; i <= Steps; i++)
        {
            Engine.SetTouches(Finger(TouchPhase.Moved, CentreX + dx * i / Steps, CentreY + dy * i / Steps));
            Engine.Frame();
        }
        Engine.SetTouches(Finger(TouchPhase.Ended, CentreX + dx, CentreY + dy));
        Engine.Frame();
        Engine.SetTouches();
        Engine.Frame();
    }

    /// <summary>
    /// Two fingers around the screen's centre, spread from 200 points apart to factor times that.
    /// </summary>
    private static void Pinch(float factor)
    {
        const float start = 200;
        Engine.SetTouches(Finger(TouchPhase.Stationary, CentreX - start / 2, CentreY), Finger(TouchPhase.Began, CentreX + start / 2, CentreY));
        Engine.Frame();
        for (int i = 1; i <= Steps; i++)
        {
            float half = (start + (start * factor - start) * i / Steps) / 2;
            Engine.SetTouches(Finger(TouchPhase.Moved, CentreX - half, CentreY), Finger(TouchPhase.Moved, CentreX + half, CentreY));
            Engine.Frame();
        }
        float end = start * factor / 2;
        Engine.SetTouches(Finger(TouchPhase.Ended, CentreX - end, CentreY), Finger(TouchPhase.Ended, CentreX + end, CentreY));
        Engine.Frame();
        Engine.SetTouches();
        Engine.Frame();
    }

    private static Touch Finger(TouchPhase phase, float x, float y)
    {
        return new Touch { phase = phase, position = new Vector2(x, y) };
    }
}
