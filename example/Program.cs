// The host: starts the game at its first scene (the logo) and runs the commands read from standard input,
// one a line. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

static class Program
{
    const float FrameTime = 1f / 30f;
    static bool quitting;

    static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string data = "data";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data": data = args[i + 1]; break;
                case "--resources": Resources.Folders.Insert(0, args[i + 1]); break;
                case "--device": SystemInfo.deviceUniqueIdentifier = args[i + 1]; break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        Directory.CreateDirectory(data);
        PlayerPrefs.FilePath = Path.Combine(data, "PlayerPrefs.json");
        Application.persistentDataPath = data;
        Engine.LogSink = line => Console.WriteLine("[game] " + line);

        Scenes.Register();
        Engine.StartScene("LogoUIScene");

        string command;
        while (!quitting && !Engine.QuitRequested && (command = Console.ReadLine()) != null)
        {
            // a command with a missing argument, a number that is none or an unknown key is told and skipped
            try { Run(command.Trim()); }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is OverflowException || e is ArgumentException) { Console.WriteLine("bad command: " + command); }
        }
        if (Engine.QuitRequested) Console.WriteLine("Application.Quit()");
        return 0;
    }

    static void Run(string command)
    {
        // words are split at spaces; a "quoted path" may hold spaces
        string[] words = command.Split('"').SelectMany((part, i) => i % 2 == 1 ? new[] { part } : part.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToArray();
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "frames": Frames(int.Parse(words[1])); break;
            case "seconds": Frames((int)Math.Round(Number(words[1]) / FrameTime)); break;
            case "send": Send(words); break;
            case "key": Input.PressKey(Key(words[1])); Frames(1); Input.ReleaseKey(Key(words[1])); Frames(1); break;
            case "hold": Input.PressKey(Key(words[1])); break;
            case "release": Input.ReleaseKey(Key(words[1])); break;
            case "drag": Drag(Number(words[1]), Number(words[2])); break;
            case "tilt": Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3])); break;
            case "touch": Touch(words[1], new Vector2(Number(words[2]), Number(words[3]))); break;
            case "lift": Lift(words[1]); break;
            case "type": Target(words[1], target => target.GetComponent<UIInput>().value = string.Join(" ", words.Skip(2))); break;
            case "slide": Target(words[1], target => target.GetComponent<UIProgressBar>().value = Number(words[2])); break;
            case "screen": Screen(); break;
            case "quit": quitting = true; break;
            default: Console.WriteLine("unknown command: " + command); break;
        }
    }

    static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name); }

    static float Number(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

    // A drag with the left mouse button from screen x `from` to `to`: down, moved, up, a frame each.
    static void Drag(float from, float to)
    {
        Input.mousePosition = new Vector3(from, UnityEngine.Screen.height / 2f, 0f);
        Input.SetMouseButton(true);
        Frames(1);
        Input.mousePosition = new Vector3(to, UnityEngine.Screen.height / 2f, 0f);
        Frames(1);
        Input.SetMouseButton(false);
        Frames(1);
    }

    static void Frames(int n)
    {
        var clock = Stopwatch.StartNew();
        for (int i = 0; i < n && !Engine.QuitRequested; i++)
        {
            Engine.Frame(FrameTime);
            int wait = (int)((i + 1) * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0) Thread.Sleep(wait);
        }
    }

    // A tap on an NGUI button: SendMessage on the active object at the path.
    // One finger on the object at PATH, as NGUI reports it: down (OnPress true), moved (OnDrag), up (OnPress false).
    static bool fingerDown;
    static Vector2 finger;

    static void Touch(string path, Vector2 at)
    {
        Input.SetTouches(new Touch { position = at, phase = fingerDown ? TouchPhase.Moved : TouchPhase.Began });
        if (fingerDown) Target(path, target => target.SendMessage("OnDrag", at - finger));
        else Target(path, target => target.SendMessage("OnPress", true));
        fingerDown = true;
        finger = at;
        Frames(1);
    }

    static void Lift(string path)
    {
        Input.SetTouches(new Touch { position = finger, phase = TouchPhase.Ended });
        Target(path, target => target.SendMessage("OnPress", false));
        fingerDown = false;
        Frames(1);
        Input.SetTouches();
    }

    static void Send(string[] words)
    {
        Target(words[1], target =>
        {
            if (words.Length > 3) target.SendMessage(words[2], string.Join(" ", words.Skip(3)));
            else target.SendMessage(words[2]);
        });
    }

    static void Target(string path, Action<GameObject> act)
    {
        GameObject target = Find(path);
        if (target == null) Console.WriteLine("no active object " + path);
        else act(target);
    }

    // PATH#N is the N-th (from 0) active object at PATH, for lists of objects of one name.
    static GameObject Find(string path)
    {
        int n = 0, hash = path.LastIndexOf('#');
        if (hash > 0 && int.TryParse(path.Substring(hash + 1), out n)) path = path.Substring(0, hash);
        string[] names = path.Split('/');
        var found = new List<GameObject>();
        foreach (GameObject root in Engine.Roots)
        {
            if (names.Length == 1) FindByName(root.transform, names[0], found); else FindByPath(root.transform, names, 0, found);
        }
        return n < found.Count ? found[n] : null;
    }

    static void FindByName(Transform t, string name, List<GameObject> found)
    {
        if (!t.gameObject.activeSelf) return;
        if (t.name == name) found.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++) FindByName(t.GetChild(i), name, found);
    }

    static void FindByPath(Transform t, string[] names, int depth, List<GameObject> found)
    {
        if (!t.gameObject.activeSelf || t.name != names[depth]) return;
        if (depth == names.Length - 1) { found.Add(t.gameObject); return; }
        for (int i = 0; i < t.childCount; i++) FindByPath(t.GetChild(i), names, depth + 1, found);
    }

    // The screen as text: the active objects directly under each scene root, then each active label.
    static void Screen()
    {
        Console.WriteLine("scene: " + Application.loadedLevelName);
        foreach (GameObject root in Engine.Roots.Where(r => r.activeSelf))
        {
            var children = Enumerable.Range(0, root.transform.childCount).Select(i => root.transform.GetChild(i).gameObject).Where(g => g.activeSelf);
            Console.WriteLine("[" + root.name + "] " + string.Join(", ", children.Select(g => g.name)));
        }
        foreach (GameObject root in Engine.Roots) Labels(root.transform, root.name);
    }

    static void Labels(Transform t, string path)
    {
        if (!t.gameObject.activeSelf) return;
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && label.enabled) Console.WriteLine(path + ": " + label.text.Replace("\n", "\\n"));
        for (int i = 0; i < t.childCount; i++) Labels(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
