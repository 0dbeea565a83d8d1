// Stand-in for the DOTween plug-in (namespace DG.Tweening): jumps and moves of a Transform, run by
// one runner that lives across scene loads, so a tween goes on while its object is inactive and is
// dropped when its target is destroyed. Every ease runs linear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear }

    public class Tween
    {
        internal Transform target;
        internal Vector3 from, end;
        internal float delay, duration, elapsed, power;
        internal int jumps;
        internal bool local, onlyY, begun;
        internal TweenCallback done;

        /// <summary>A jump rises by its power and lands exactly on its end value; true when done.</summary>
        internal bool Advance(float dt)
        {
            if ((delay -= dt) > 0f) return false;
            var now = local ? target.localPosition : target.position;
            if (!begun) { begun = true; from = now; }
            elapsed += dt;
            float k = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
            var v = k < 1f ? Vector3.Lerp(from, end, k) + new Vector3(0f, power * Math.Abs(MathF.Sin(MathF.PI * jumps * k))) : end;
            if (onlyY) v = new Vector3(now.x, v.y, now.z);
            if (local) target.localPosition = v; else target.position = v;
            return k >= 1f;
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween { }

    class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner runner;
        readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                var g = new GameObject("[DOTween]");
                DontDestroyOnLoad(g);
                runner = g.AddComponent<DOTweenRunner>();
            }
            runner.tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.target == null) tweens.Remove(t);
                else if (t.Advance(Time.deltaTime)) { tweens.Remove(t); t.done?.Invoke(); }
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored in these shortcuts. In DOTween, true rounds the tweened
        /// values to whole numbers.
        /// </summary>
        public static Sequence DOLocalJump(this Transform t, Vector3 end, float power, int jumps, float duration, bool snapping = false) =>
            DOTweenRunner.Add(new Sequence { target = t, end = end, power = power, jumps = jumps, duration = duration, local = true });

        public static Sequence DOJump(this Transform t, Vector3 end, float power, int jumps, float duration, bool snapping = false) =>
            DOTweenRunner.Add(new Sequence { target = t, end = end, power = power, jumps = jumps, duration = duration });

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false) =>
            DOTweenRunner.Add(new Tweener { target = t, end = end, duration = duration, local = true });

        public static Tweener DOLocalMoveY(this Transform t, float y, float duration, bool snapping = false) =>
            DOTweenRunner.Add(new Tweener { target = t, end = new Vector3(0f, y), duration = duration, local = true, onlyY = true });

        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.done = action;
            return t;
        }
    }
}
