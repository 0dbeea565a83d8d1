// The player: the host's part of the game. It opens scene 0, builds each scene's objects in code
// (Scenes.cs), steps frames and turns commands typed on standard input into taps, drags and keys.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static partial class Player
{
    /// <summary>
    /// At Engine.Step 0.02, each drag point takes 0.2 seconds of simulated time.
    /// </summary>
    const int FramesPerDragPoint = 10;
    const string Usage = "commands: tap NAME | drag NAME X Y [X Y ...] | key escape | net on|off | wait SECONDS | load NAME | show NAME | quit";
    static Vector3 pointer;

    public static void Main()
    {
        // Makes the numbers interpolated in Show, such as positions and the z rotation, print with
        // a dot whatever the host's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Open("1MainMenu");
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") Do(line);
    }

    /// <summary>Starts the game afresh and opens the scene; its objects start on the next frame.</summary>
    public static void Open(string scene)
    {
        Engine.Reset();
        // Reset leaves Engine.Scenes alone, so the table is filled on the first Open only. Each
        // build first prints an '== scene NAME' line.
        if (Engine.Scenes.Count == 0)
            foreach (var (name, build) in Scenes)
                Engine.Scenes.Add((name, () => { Console.WriteLine("== scene " + name); build(); }));
        // LoadLevel only records the request. Engine.Frame opens the scene at the end of the
        // frame, after Start and Update have run.
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    public static void Do(string line)
    {
        // Extra spaces are dropped. A blank line gives an empty array whose FirstOrDefault is
        // null, which does nothing.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.FirstOrDefault())
            {
                case null: break;
                case "tap":
                    // A tap takes two frames, press then release. When Press finds no active
                    // object, no release frame runs.
                    if (Press(w[1])) Release();
                    break;
                case "drag":
                    if (!Press(w[1])) break;
                    // Coordinates come in world-unit pairs, and a trailing odd number is skipped.
                    // 'drag Saw 0 0 2 1' moves to (0,0) and then (2,1), 20 frames in all, then
                    // releases.
                    for (int i = 2; i + 1 < w.Length; i += 2) MoveTo(new Vector3(Number(w[i]), Number(w[i + 1])));
                    Release();
                    break;
                case "key":
                    // Parsing ignores case, so 'escape' gives KeyCode.Escape. Frame clears Key at
                    // its end, so the key is down for one frame.
                    Engine.Key = Enum.Parse<KeyCode>(w[1], true);
                    Engine.Frame();
                    break;
                case "net":
                    Application.internetReachability = w[1] switch
                    {
                        "on" => NetworkReachability.ReachableViaLocalAreaNetwork,
                        "off" => NetworkReachability.NotReachable,
                        _ => throw new ArgumentException(w[1])
                    };
                    break;
                case "wait":
                    // Seconds are rounded to frames. 'wait 1.5' runs 75 frames of 0.02, and
                    // anything under 0.01 runs none. The loop stops early once the game quits.
                    for (int n = (int)Math.Round(Number(w[1]) / Engine.Step); n > 0 && !Engine.Quit; n--) Engine.Frame();
                    break;
                case "load":
                    // Unlike Open, this runs no Reset, so kept objects and prefs carry over.
                    Application.LoadLevel(w[1]);
                    Engine.Frame();
                    break;
                case "show":
                    Console.WriteLine(Show(w[1]));
                    break;
                default:
                    Console.WriteLine(Usage);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // A missing word, a bad number, or an unknown key or net value ends here. Other
            // exceptions propagate.
            Console.WriteLine(Usage);
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>The newest object of that name that is active, else (when active is false) any.</summary>
    public static GameObject Find(string name, bool active = false) =>
        Engine.objects.LastOrDefault(g => g.name == name && g.activeInHierarchy) ?? (active ? null : Engine.objects.LastOrDefault(g => g.name == name));

    /// <summary>The pointer stays on the screen, so an object off-screen cannot be pressed.</summary>
    static void Point(Vector3 world)
    {
        // The unclamped world point is kept, so MoveTo interpolates from the object's real
        // position even when its screen position was clamped.
        pointer = world;
        var s = Camera.main.WorldToScreenPoint(world);
        // With the camera at x 0, world x 10 maps to 1680 pixels and is clamped to 1360, which
        // reads back as world x 6.8.
        Input.mousePosition = new Vector3(Math.Clamp(s.x, 0f, 1360f), Math.Clamp(s.y, 0f, 768f));
    }

    public static bool Press(string name)
    {
        var g = Find(name, true);
        if (g == null)
        {
            Console.WriteLine("no active object " + name);
            return false;
        }
        Point(g.transform.position);
        // The first held frame sends OnMouseDown to the topmost collider under the pointer, which
        // may be another object covering this one. True only means the object was found.
        Engine.MouseHeld = true;
        Engine.Frame();
        return true;
    }

    public static void MoveTo(Vector3 to)
    {
        var from = pointer;
        for (int i = 1; i <= FramesPerDragPoint; i++)
        {
            // Counting from 1, the first frame already moves a tenth of the way and the tenth
            // lands on the target. From (0,0) to (2,1), each step is (0.2,0.1).
            Point(Vector3.Lerp(from, to, i / (float)FramesPerDragPoint));
            Engine.Frame();
        }
    }

    public static void Release()
    {
        // Sends OnMouseUp, and also OnMouseUpAsButton if the pointer is still over the pressed
        // object.
        Engine.MouseHeld = false;
        Engine.Frame();
    }

    /// <summary>One line: active, position, scale, z rotation, and the state of its parts.</summary>
    public static string Show(string name)
    {
        // Unlike Press, this falls back to inactive objects, so their state still shows.
        var g = Find(name);
        if (g == null) return "no object " + name;
        var t = g.transform;
        var s = $"{g.name}: {(g.activeInHierarchy ? "active" : "inactive")} at {t.position} scale {t.localScale} z {t.rotation.eulerAngles.z:0.##}";
        foreach (var c in g.comps)
            s += c switch
            {
                SpriteRenderer r => $"; sprite {r.sprite?.name ?? "-"} {(r.enabled ? "shown" : "hidden")} {r.color} order {r.sortingOrder}" +
                    (r.flipX ? " flipped" : "") + (r.size.x != 0f ? " size " + r.size : ""),
                AudioSource a => $"; sound {a.clip?.name ?? "-"} {(a.isPlaying ? "playing" : "stopped")}" + (a.oneShot ? " once " + a.oneShot.name : ""),
                ParticleSystem p => "; particles " + (p.isPlaying ? "playing" : "stopped"),
                tk2dButton b => "; button " + (b.enabled ? "enabled" : "disabled"),
                UnityEngine.UI.Button b => "; button " + (b.interactable ? "interactable" : "not interactable"),
                Animator a => "; animator " + (a.enabled ? "enabled" : "disabled") + string.Concat(a.bools.Select(p => $" {p.Key}={p.Value}")),
                tk2dSpriteAnimator a => "; animation " + (a.Playing ? "playing" : "stopped"),
                tk2dClippedSprite clip => $"; clip width {clip.ClipRect.width:0.00}",
                _ => ""
            };
        return s;
    }
}
