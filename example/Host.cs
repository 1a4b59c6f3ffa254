// The host's part that Unity plays in the real game: it starts the engine stand-in at a scene, runs
// frames, and turns a player's typed moves into taps, holds, slides, tilt and keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>The ARG of the tap being delivered (a toggle's on/off, for one).</summary>
    public static string Arg;
    static readonly Dictionary<Button, (Action down, Action up)> holds = new Dictionary<Button, (Action, Action)>();

    /// <summary>
    /// Boots at the scene named by the first argument, or "MM" when there is none, then carries out
    /// one typed move per input line until input ends or a move returns false, and calls
    /// Engine.Quit in both cases.
    /// </summary>
    public static void Main(string[] args)
    {
        Boot(args.Length > 0 ? args[0] : "MM");
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Run(line)) break;
        Engine.Quit();
    }

    /// <summary>A new app start at the named scene: services forget their state, saved prefs stay.</summary>
    public static void Boot(string scene)
    {
        // The engine and the billing and ad services are reset before the scenes are registered
        // and loaded, so the scene's builder runs against fresh state. PlayerPrefs is not touched,
        // which is how saved choices survive a reboot.
        Engine.Reset();
        Unibiller.Reset();
        UnityEngine.Advertisements.Advertisement.Reset();
        AppLovin.Reset();
        Scenes.Register();
        Engine.LoadScene(scene);
        Settle(1);
    }

    /// <summary>Runs n frames, then, while a scene was just loaded, lets it come up.</summary>
    public static void Settle(int n, Action input = null)
    {
        // The optional input runs inside the first frame. Every frame that returns true marks a
        // scene as just loaded. For example, if one of Settle(1)'s frames loads a scene, up to ten
        // more frames run until one returns false, and two further frames then follow it.
        bool loaded = input != null && Engine.Frame(input);
        for (int i = 0; i < n; i++) loaded |= Engine.Frame();
        for (int k = 0; loaded && k < 10; k++)
        {
            loaded = Engine.Frame();
            if (!loaded) { Engine.Frame(); Engine.Frame(); }
        }
    }

    /// <summary>
    /// Registers the press and release actions that the down and up moves deliver for this button.
    /// Boot does not clear these entries, and lookups go by the Button object itself.
    /// </summary>
    public static void Hold(Button button, Action down, Action up) { holds[button] = (down, up); }

    static T Find<T>(string name) where T : Behaviour
    {
        // Takes the first active object, in scene order, whose name matches exactly and that
        // carries a T. Objects under an inactive parent, such as the scenes' Prefabs holder, are
        // skipped.
        return Engine.SceneObjects.Where(o => o.name == name && o.activeInHierarchy)
            .Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    static Button Tappable(string name)
    {
        Button b = Find<Button>(name);
        // Prints why a button can't be used and returns null. Callers then end the move with true,
        // so no frame runs.
        if (b == null) Console.WriteLine("no button '" + name + "' on screen");
        else if (!b.interactable || !b.enabled) { Console.WriteLine("'" + name + "' can't be tapped now"); b = null; }
        return b;
    }

    /// <summary>Carries out one typed move; false on quit.</summary>
    public static bool Run(string line)
    {
        // Any exception from a move, such as an unparsable number or key name, is logged along
        // with the line. One frame then runs and the session goes on.
        try { return Move(line); }
        catch (Exception e) { Engine.LogException(e, "'" + line.Trim() + "'"); Settle(1); return true; }
    }

    static bool Move(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless. w[0] is the verb, w[1] the
        // name, and w[2] the argument.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        string name = w.Length > 1 ? w[1] : "";
        Action input = null;
        switch (w[0])
        {
            case "click":
                Button b = Tappable(name);
                if (b == null) return true;
                // Arg is set only by click and stays until the next click. Scenes read it through
                // On, where only "off" counts as off.
                Arg = w.Length > 2 ? w[2] : null;
                // The invoke is only queued here. Settle runs it inside the next frame, so
                // listeners fire during a frame like a real tap.
                input = b.onClick.Invoke;
                break;
            case "down":
            case "up":
                Button h = Tappable(name);
                if (h == null) return true;
                if (!holds.ContainsKey(h)) { Console.WriteLine("'" + name + "' can't be held"); return true; }
                input = w[0] == "down" ? holds[h].down : holds[h].up;
                break;
            case "slide":
                Slider s = Find<Slider>(name);
                if (s == null || !s.enabled || !s.interactable) { Console.WriteLine("no slider '" + name + "' to move"); return true; }
                // A missing third word throws an exception, which Run catches. The value is
                // assigned inside the frame, not here.
                float value = float.Parse(w[2], CultureInfo.InvariantCulture);
                input = () => s.value = value;
                break;
            case "tilt":
                // Tilt and key moves set input state directly and leave input null, so the Settle
                // after the switch just runs one frame.
                Input.acceleration = new Vector3(float.Parse(name, CultureInfo.InvariantCulture), 0, 0);
                break;
            case "key":
                // The KeyCode is parsed by its exact enum name.
                Input.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), name));
                break;
            case "pref":
                // Prefs and waits return early and skip the one-frame Settle at the end.
                PlayerPrefs.SetInt(name, int.Parse(w[2]));
                return true;
            case "wait":
                Settle(int.Parse(name));
                return true;
            case "show":
                Console.Write(Show());
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown move: " + line);
                return true;
        }
        // Click, hold, slide, tilt and key moves all reach this point. Their input runs in the
        // first frame, followed by any scene-load settling.
        Settle(1, input);
        return true;
    }

    /// <summary>The scene, its active texts, its active buttons (and whether each can be tapped), the coins.</summary>
    public static string Show()
    {
        // The live objects are snapshotted once, so texts, buttons and sliders come out in scene
        // order. Unlike Tappable, the button list marks only non-interactable buttons and does not
        // check enabled.
        var live = Engine.SceneObjects.Where(o => o.activeInHierarchy).ToList();
        var lines = new List<string> { "scene: " + Engine.sceneName };
        foreach (var o in live)
        {
            var t = o.GetComponent<Text>();
            if (t != null && t.enabled) lines.Add("  text " + o.name + ": " + t.text);
        }
        var buttons = live.Select(o => o.GetComponent<Button>()).Where(b => b != null)
            .Select(b => b.name + (b.interactable ? "" : " (locked)"));
        lines.Add("  buttons: " + string.Join(", ", buttons));
        var sliders = live.Select(o => o.GetComponent<Slider>()).Where(s => s != null)
            .Select(s => s.name + "=" + s.value.ToString(CultureInfo.InvariantCulture) + (s.enabled ? "" : " (off)"));
        // A sliders line appears only when some active slider exists. A disabled slider is shown
        // with "(off)".
        if (sliders.Any()) lines.Add("  sliders: " + string.Join(", ", sliders));
        lines.Add("  coins: " + Unibiller.GetCurrencyBalance("Coin"));
        return string.Join(Environment.NewLine, lines) + Environment.NewLine;
    }
}
