// The start: a console host that does the engine's part. It creates the scene objects the game looks
// up, runs frames and reads typed commands (a script file or standard input). See the README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        string script = null;
        string demo = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--prefs": Environment.SetEnvironmentVariable("GAME_PREFS", args[++i]); break;
                case "--seed": Environment.SetEnvironmentVariable("GAME_SEED", args[++i]); break;
                case "--resources": Environment.SetEnvironmentVariable("GAME_RESOURCES", args[++i]); break;
                case "--demo": demo = args[++i]; break;
                default: script = args[i]; break;
            }
        }
        JavaSide.Register();
        if (demo == null)
        {
            StartGame();
        }
        else
        {
            StartDemo(demo);
        }
        TextReader input = script == null ? Console.In : new StreamReader(script);
        // Between commands this host runs no frames itself; only the start, wait, frames and gui
        // run them, whereas Unity's player loop keeps running frames on its own.
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                if (!Run(line))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("[Host] " + e.Message);
            }
        }
        WWW.WaitForPending(10000);
        return 0;
    }

    // The scene the game expects: camera, canvas, walls, and the object carrying the game's managers.
    static void StartGame()
    {
        GameObject camera = new GameObject("MainCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        GameObject canvas = new GameObject("MainCanvas");
        canvas.AddComponent<Canvas>();
        canvas.transform.localScale = Vector3.one * 0.01f;
        Wall("WallButtom", new Vector3(0, -6.4f, 0));
        Wall("WallLeft", new Vector3(-5.4f, 0, 0));
        Wall("WallRight", new Vector3(5.4f, 0, 0));
        GameObject game = new GameObject("GameManager");
        game.SetActive(false);
        game.AddComponent<UrlController>();
        game.AddComponent<UmengManager>();
        game.AddComponent<jalvoLia.GameManager>();
        game.SetActive(true);
        EngineLoop.Frame();
    }

    static void Wall(string name, Vector3 position)
    {
        GameObject wall = new GameObject(name);
        wall.tag = name;
        wall.AddComponent<BoxCollider2D>();
        wall.transform.position = position;
    }

    static void StartDemo(string name)
    {
        GameObject go = new GameObject(name);
        switch (name)
        {
            case "SimpletonDemo": go.AddComponent<SimpletonDemo>(); break;
            case "ObsoleteDemo": go.AddComponent<ObsoleteDemo>(); break;
            default: throw new ArgumentException("unknown demo scene: " + name);
        }
        EngineLoop.Frame();
    }

    static bool Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(w[0].Length).Trim();
        switch (w[0])
        {
            case "wait": EngineLoop.RunSeconds(F(w[1])); break;
            case "frames": for (int i = int.Parse(w[1]); i > 0; i--) EngineLoop.Frame(); break;
            case "screen": PrintScreen(); break;
            case "click":
                Button button = Find(w[1]).GetComponent<Button>();
                if (button == null || !button.isActiveAndEnabled) throw new InvalidOperationException("no active button at " + w[1]);
                // The button's listeners are called directly, not through a pointer click that
                // Unity's EventSystem would route to the button, and this host runs no frame
                // afterwards.
                button.onClick.Invoke();
                break;
            case "down":
                Vector2 at = w.Length > 3 ? new Vector2(F(w[2]), F(w[3])) : new Vector2(540, 960);
                if (EventSystemStandIn.Send(Find(w[1]), w[0], at) == null) Console.WriteLine("[Host] nothing handled " + w[0]);
                break;
            // The pointer position and pressed state are set by this command, whereas Unity's
            // Input reads them from the mouse or touch device.
            case "touch": Input.SetPointer(new Vector3(F(w[1]), F(w[2]), 0), true); break;
            case "release": Input.SetPointer(Input.mousePosition, false); break;
            case "list":
                foreach (GameObject go in Matches(w[1]))
                {
                    Vector3 p = go.transform.position;
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} ({1:0.##}, {2:0.##})", SceneStandIn.PathOf(go).Replace("(Clone)", ""), p.x, p.y));
                }
                break;
            // Trigger and collision messages are sent here only when a command names the two
            // objects, whereas Unity's 2D physics step raises them from colliders that overlap or
            // touch.
            case "trigger": Physics2DStandIn.Trigger(Find(w[1]), Find(w[2]).GetComponent<Collider2D>()); break;
            case "collide": Physics2DStandIn.Collision(Find(w[1]), Find(w[2]), false); break;
            case "stay": Physics2DStandIn.Collision(Find(w[1]), Find(w[2]), true); break;
            // Pause, resume and quit messages come only from these commands, whereas Unity sends
            // them when the application loses focus or exits.
            case "pause": EngineLoop.SendApplicationPause(true); break;
            case "resume": EngineLoop.SendApplicationPause(false); break;
            case "quit": EngineLoop.SendApplicationQuit(); return false;
            case "gui": GUI.Click(rest); EngineLoop.Frame(); break;
            case "echo": Console.WriteLine(rest); break;
            default: throw new ArgumentException("unknown command: " + w[0]);
        }
        return true;
    }

    static float F(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // The active scene objects whose path ends with the given names ("(Clone)" left out of names);
    // "Name#k" takes the k-th of them.
    static List<GameObject> Matches(string path)
    {
        string[] names = path.Split('#')[0].Split('/');
        return SceneStandIn.All.Where(go => go.activeInHierarchy && EndsWith(go.transform, names)).ToList();
    }

    static bool EndsWith(Transform t, string[] names)
    {
        for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
        {
            if (t == null || t.name.Replace("(Clone)", "") != names[i])
            {
                return false;
            }
        }
        return true;
    }

    static GameObject Find(string path)
    {
        List<GameObject> found = Matches(path);
        int k = path.Contains('#') ? int.Parse(path.Split('#')[1]) : 0;
        if (found.Count <= k)
        {
            throw new InvalidOperationException("no active object " + path);
        }
        return found[k];
    }

    // The screen: every active text with its path below the canvas layers, then the active buttons.
    static void PrintScreen()
    {
        foreach (GameObject go in SceneStandIn.All.Where(g => g.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            if (text != null)
            {
                Console.WriteLine("  " + ScreenPath(go) + ": " + text.text);
            }
            TMPro.TextMeshPro mesh = go.GetComponent<TMPro.TextMeshPro>();
            if (mesh != null)
            {
                Console.WriteLine("  " + ScreenPath(go) + ": " + mesh.text);
            }
        }
        string buttons = string.Join(" ", SceneStandIn.All.Where(g => g.activeInHierarchy && g.GetComponent<Button>() != null).Select(ScreenPath));
        Console.WriteLine("  buttons: " + buttons);
    }

    static string ScreenPath(GameObject go)
    {
        string path = SceneStandIn.PathOf(go).Replace("(Clone)", "");
        return path.StartsWith("MainCanvas/") ? path.Substring(path.IndexOf('/', 11) + 1) : path;
    }
}
