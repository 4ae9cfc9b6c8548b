// The start's commands: a player's taps, typed one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    public const string Help = "commands: wait SECONDS | call Type.Method[@Object] [args] | type OBJECT TEXT | slide OBJECT VALUE | touch left|right SECONDS | key A|D SECONDS | swipe left|right | drag DX | show | quit";

    /// Runs one command line; false once the player quits.
    public static bool Run(string line)
    {
        var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0].ToLowerInvariant())
        {
            case "wait": Engine.Run(Seconds(rest)); break;
            case "call": Call(rest); Engine.Step(); break;
            case "type": Type(rest); Engine.Step(); break;
            case "slide": Slide(rest); Engine.Step(); break;
            case "touch": Touch(rest); break;
            case "key": Key(rest); break;
            case "swipe": Swipe(rest == "left" ? -1 : 1); break;
            case "drag": Drag(Seconds(rest)); break;
            case "show": Engine.Output(Show()); break;
            case "quit": return false;
            default: Engine.Output(Help); break;
        }
        return true;
    }

    static float Seconds(string s) { return float.Parse(s.Split(' ')[0], CultureInfo.InvariantCulture); }

    /// Calls a public handler of an active component (on the named object, after @), as a button, slider or input field wired to it does.
    public static object Call(string text)
    {
        var words = text.Split(' ');
        var at = words[0].Split('@');
        int dot = at[0].LastIndexOf('.');
        string type = at[0].Substring(0, dot), method = at[0].Substring(dot + 1);
        var target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(m => m.GetType().Name == type && (at.Length == 1 || m.name == at[1]));
        if (target == null) { Engine.Output("no active " + at[0].Substring(0, dot) + (at.Length > 1 ? " on " + at[1] : "")); return null; }
        return Engine.Invoke(target, method, words.Skip(1).Cast<object>().ToArray());
    }

    static void Type(string text)
    {
        var words = text.Split(new[] { ' ' }, 2);
        var field = UnityEngine.Object.FindObjectsOfType<InputField>().FirstOrDefault(f => f.name == words[0]);
        if (field == null) { Engine.Output("no input field " + words[0]); return; }
        field.text = words.Length > 1 ? words[1] : "";
    }

    /// Moves a slider (its change event fires, as the player's finger makes it).
    static void Slide(string text)
    {
        var words = text.Split(' ');
        var slider = UnityEngine.Object.FindObjectsOfType<Slider>().FirstOrDefault(s => s.name == words[0]);
        if (slider == null) { Engine.Output("no slider " + words[0]); return; }
        slider.value = float.Parse(words[1], CultureInfo.InvariantCulture);
    }

    static void Hold(UnityEngine.Touch t, float seconds)
    {
        t.phase = TouchPhase.Began;
        Input.HostTouches.Add(t);
        Engine.Step();
        float end = Time.realtimeSinceStartup + seconds;
        Input.HostTouches[0] = new UnityEngine.Touch { position = t.position, phase = TouchPhase.Stationary };
        while (Time.realtimeSinceStartup < end) Engine.Step();
        Input.HostTouches[0] = new UnityEngine.Touch { position = t.position, phase = TouchPhase.Ended };
        Engine.Step();
        Input.HostTouches.Clear();
    }

    static void Touch(string text)
    {
        var w = text.Split(' ');
        float x = w[0] == "left" ? Screen.width * 0.25f : Screen.width * 0.75f;
        Hold(new UnityEngine.Touch { position = new Vector2(x, Screen.height * 0.5f) }, w.Length > 1 ? Seconds(w[1]) : 0.1f);
    }

    static void Key(string text)
    {
        var w = text.Split(' ');
        var key = (KeyCode)Enum.Parse(typeof(KeyCode), w[0], true);
        Input.HostKeys.Add(key);
        Engine.Run(w.Length > 1 ? Seconds(w[1]) : 0.1f);
        Input.HostKeys.Remove(key);
        Engine.Step();
    }

    /// A swipe along the bottom of the screen, a third of its width long.
    static void Swipe(int direction)
    {
        float y = Screen.height * 0.05f, x0 = Screen.width * 0.5f, dx = direction * Screen.width / 3f;
        Input.HostTouches.Add(new UnityEngine.Touch { position = new Vector2(x0, y), phase = TouchPhase.Began });
        Engine.Step();
        Input.HostTouches[0] = new UnityEngine.Touch { position = new Vector2(x0 + dx, y), deltaPosition = new Vector2(dx, 0), phase = TouchPhase.Moved };
        Engine.Step();
        Input.HostTouches[0] = new UnityEngine.Touch { position = new Vector2(x0 + dx, y), phase = TouchPhase.Ended };
        Engine.Step();
        Input.HostTouches.Clear();
        Engine.Step();
    }

    /// A finger dragged sideways across the middle of the screen (the gallery's 3D model turns with it).
    static void Drag(float dx)
    {
        var mid = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        Input.HostTouches.Add(new UnityEngine.Touch { position = mid, phase = TouchPhase.Began });
        // The finger lands on the gallery's character view, whose pointer-down trigger starts the turntable.
        if (GameObject.Find("CharacterView") != null)
            foreach (var model in UnityEngine.Object.FindObjectsOfType<Rotate3DModel>()) model.BeginUpdating();
        Engine.Step();
        Input.HostTouches[0] = new UnityEngine.Touch { position = mid + new Vector2(dx, 0), deltaPosition = new Vector2(dx, 0), phase = TouchPhase.Moved };
        Engine.Step();
        Input.HostTouches[0] = new UnityEngine.Touch { position = mid + new Vector2(dx, 0), phase = TouchPhase.Ended };
        Engine.Step();
        Input.HostTouches.Clear();
    }

    /// The screen as a player sees it: the menu screen in front, the active panels (children of canvases) and every visible text.
    public static string Show()
    {
        var lines = new List<string> { "== scenes: " + string.Join(", ", Engine.LoadedScenes) + " ==" };
        // The menu's panels all stay active: the one in front is the screen whose camera position the main camera is at.
        var spots = GameObject.Find("CameraPositions");
        var cam = Camera.main;
        if (spots != null && cam != null)
            lines.Add("front: " + spots.transform.Cast<Transform>().OrderBy(t => (t.position - cam.transform.position).sqrMagnitude).First().name);
        foreach (var canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
        {
            var panels = canvas.transform.Cast<Transform>().Where(t => t.gameObject.activeInHierarchy).Select(t => t.name);
            lines.Add("[" + canvas.name + "] " + string.Join(", ", panels));
        }
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>())
            if (!string.IsNullOrEmpty(t.text) && t.enabled) lines.Add("  " + t.name + ": " + t.text.Replace("\n", " / "));
        return string.Join("\n", lines);
    }
}
