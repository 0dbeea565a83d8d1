// Stand-in for the plain Unity parts the scripts use: renderers, sounds, particles, animators,
// colliders and bodies, PlayerPrefs (in memory), Debug (to standard output), Screen, Cursor, the
// enums, UnityEngine.UI.Button and the UnityEngine.Advertisements namespace.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public int sortingOrder;
        public bool flipX;
        public Vector2 size;
    }

    /// <summary>A played source goes on until it is stopped; there is no sound to end.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        internal AudioClip oneShot;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => oneShot = clip;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    /// <summary>A box in the x-y plane, scaled by the object; rotation is left out.</summary>
    public class Collider : Behaviour
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        (Vector3 lo, Vector3 hi) Box()
        {
            var s = transform.lossyScale;
            var c = transform.position + Vector3.Scale(s, center);
            var h = Vector3.Scale(new Vector3(Math.Abs(s.x), Math.Abs(s.y)), size) * 0.5f;
            return (c - h, c + h);
        }

        internal bool Contains(Vector3 p)
        {
            var (lo, hi) = Box();
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y;
        }

        internal bool Overlaps(Collider other)
        {
            var (a, b) = Box();
            var (c, d) = other.Box();
            return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y;
        }
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component { }

    /// <summary>Keeps the force and spin it is given.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 force;
        public float angularVelocity;

        public void AddForce(Vector2 f) => force = new Vector2(force.x + f.x, force.y + f.y);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Screen
    {
        public static ScreenOrientation orientation;
        public static bool fullScreen;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public enum KeyCode { Escape }

    public enum ScreenOrientation { LandscapeLeft }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
}

namespace UnityEngine.UI
{
    /// <summary>A tap runs what the scene wired to it, only while interactable.</summary>
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public Action onClick;

        void OnMouseUpAsButton()
        {
            if (interactable) onClick?.Invoke();
        }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Only names the namespace that mainmenu uses; the ads stand-in is TsAdsManager.</summary>
    internal static class Advertisement { }
}
