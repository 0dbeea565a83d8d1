// Stand-in for the iTween plug-in: each tween is a component on the tweened object (so it waits
// while the object is inactive) that moves, turns or scales it over time and then sends its
// oncomplete message. Every ease runs linear.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring, easeInOutBack, easeInOutQuint, easeInOutSine, easeOutElastic, easeOutQuad }

    public enum LoopType { none, loop, pingPong }

    string kind;
    Hashtable args;
    bool local, running, paused, stopped;
    float delay, time, elapsed;
    Vector3 from, to;

    /// <summary>Keys are read case-insensitively.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);

    public static void Pause(GameObject target)
    {
        foreach (var t in target.comps.OfType<iTween>()) t.paused = true;
    }

    public static void Resume(GameObject target)
    {
        foreach (var t in target.comps.OfType<iTween>()) t.paused = false;
    }

    public static void Stop(GameObject target)
    {
        foreach (var t in target.comps.OfType<iTween>()) t.Halt();
    }

    /// <summary>A new tween of the same kind replaces the running one.</summary>
    static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (var old in target.comps.OfType<iTween>().Where(t => t.kind == kind)) old.Halt();
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.local = args["islocal"] is bool b && b;
        tween.delay = Number("delay", args, 0f);
    }

    static float Number(string key, Hashtable args, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    void Halt()
    {
        stopped = true;
        Destroy(this);
    }

    void Update()
    {
        if (stopped || paused) return;
        if (!running)
        {
            if ((delay -= Time.deltaTime) > 0f) return;
            Begin();
        }
        elapsed += Time.deltaTime;
        float k = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
        Set(Vector3.Lerp(from, to, k));
        if (k < 1f) return;
        // A looptype given as a string counts as none here, whereas iTween also parses the name.
        var loop = args["looptype"] is LoopType l ? l : LoopType.none;
        if (loop != LoopType.none)
        {
            elapsed = 0f;
            if (loop == LoopType.pingPong) (from, to) = (to, from);
            return;
        }
        Halt();
        // Sends no oncompleteparams value and logs an error for a missing receiver, unlike iTween,
        // which passes the params and needs no receiver.
        if (args["oncomplete"] is string message && message != "")
            (args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(message);
    }

    /// <summary>From where the object is now; speed gives time = distance / speed.</summary>
    void Begin()
    {
        running = true;
        from = kind == "move" ? (local ? transform.localPosition : transform.position)
            : kind == "scale" ? transform.localScale : (local ? transform.localRotation : transform.rotation).eulerAngles;
        // Rotate and scale tweens also take their target from position here, not from iTween's
        // rotation or scale key, and a Transform given as target is ignored.
        to = args["position"] is Vector3 p ? p : from;
        to = new Vector3(Number("x", args, to.x), Number("y", args, to.y), Number("z", args, to.z));
        time = args.ContainsKey("speed") ? Vector3.Distance(from, to) / Number("speed", args, 1f) : Number("time", args, 1f);
    }

    void Set(Vector3 v)
    {
        if (kind == "scale") transform.localScale = v;
        else if (kind == "move" && local) transform.localPosition = v;
        else if (kind == "move") transform.position = v;
        else if (local) transform.localRotation = Quaternion.Euler(v);
        else transform.rotation = Quaternion.Euler(v);
    }
}
