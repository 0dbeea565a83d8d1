/*
 * Shared helpers that every test class imports with using static. Open resets the culture and
 * opens a scene, and Do runs command strings in order. The lookup helpers find an object by name
 * through Player on each call.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time, each opening its scene afresh.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Support
{
    public static void Open(string scene)
    {
        // With the invariant culture, interpolated floats such as $"drag Nail {x} {y}" format 4.5
        // as "4.5" rather than "4,5".
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Player.Open(scene);
    }
    public static void Do(params string[] commands)
    {
        foreach (var c in commands) Player.Do(c);
    }
    public static GameObject Find(string name) => Player.Find(name);
    public static T Get<T>(string name) => Player.Find(name).GetComponent<T>();
    public static Vector3 At(string name) => Player.Find(name).transform.position;
    public static bool Shown(string name) => Player.Find(name).activeInHierarchy;
    public static float Alpha(string name) => Get<SpriteRenderer>(name).color.a;

    public static string Output(Action action)
    {
        var old = Console.Out;
        var text = new StringWriter();
        // Console.Out is restored in finally even when the action throws, so later tests still
        // write to the real console.
        Console.SetOut(text);
        try { action(); }
        finally { Console.SetOut(old); }
        return text.ToString();
    }

    /// <summary>Exactly one of the four final particle effects plays, with its sound.</summary>
    public static void Celebrated()
    {
        var f = Find("FinalParticles").transform;
        int playing = 0;
        // Counts FinalParticles children whose ParticleSystem is playing. Zero or two or more
        // playing effects fail the check.
        for (int i = 0; i < f.childCount; i++) if (f.GetChild(i).GetComponent<ParticleSystem>().isPlaying) playing++;
        Assert.Equal(1, playing);
        Assert.True(Get<AudioSource>("ParSound").isPlaying);
    }
}
