// Stand-in for DOTween: sequences of intervals and callbacks, and a linear path tween that moves a
// transform along its points (relative to where it starts) back and forth. Tweens run each frame on a
// [DOTween] object that survives scene loads; a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType
    {
        Linear
    }

    public enum PathMode
    {
        Ignore
    }

    public enum Ease
    {
        Linear
    }

    public enum LoopType
    {
        Yoyo
    }

    public abstract class Tween
    {
        protected float elapsed;

        /// <summary>
        /// Moves the tween on by the frame's time; false once it is done.
        /// </summary>
        internal abstract bool Advance(float seconds);
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Action>> steps = new List<KeyValuePair<float, Action>>();
        float length;

        public Sequence AppendInterval(float interval)
        {
            length += interval;
            return this;
        }

        public Sequence AppendCallback(Action callback)
        {
            steps.Add(new KeyValuePair<float, Action>(length, callback));
            return this;
        }

        internal override bool Advance(float seconds)
        {
            elapsed += seconds;
            while (steps.Count > 0 && steps[0].Key <= elapsed + 1e-6f)
            {
                Action callback = steps[0].Value;
                steps.RemoveAt(0);
                callback();
            }
            return steps.Count > 0;
        }
    }

    public class Tweener : Tween
    {
        internal Transform target;
        internal Vector3[] points;
        internal float duration;
        internal int loops = 1;
        internal bool relative;
        Vector3 start;

        internal override bool Advance(float seconds)
        {
            if (target == null)
            {
                return false;
            }
            if (elapsed == 0)
            {
                start = target.position;
            }
            elapsed += seconds;
            int loop = (int)(elapsed / duration);
            bool done = loops >= 0 && loop >= loops;
            float t = done ? 1 : elapsed / duration - loop;
            target.position = PointAt(loop % 2 == 1 && !done ? 1 - t : t);
            return !done;
        }

        /// <summary>
        /// The point at part t of the polyline from the start through the points, by length.
        /// </summary>
        Vector3 PointAt(float t)
        {
            List<Vector3> path = new[] { start }.Concat(points.Select(p => relative ? start + p : p)).ToList();
            float[] lengths = path.Skip(1).Select((p, i) => Length(p - path[i])).ToArray();
            float left = t * lengths.Sum();
            for (int i = 0; i < lengths.Length; i++)
            {
                if (left <= lengths[i] && lengths[i] > 0)
                {
                    return path[i] + (path[i + 1] - path[i]) * (left / lengths[i]);
                }
                left -= lengths[i];
            }
            return path[path.Count - 1];
        }

        static float Length(Vector3 v)
        {
            return (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            DOTweenComponent runner = UnityEngine.Object.FindObjectOfType<DOTweenComponent>();
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            runner.tweens.Add(tween);
            return tween;
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        internal List<Tween> tweens = new List<Tween>();

        void Update()
        {
            tweens.ToList().Where(t => !t.Advance(Time.deltaTime)).ToList().ForEach(t => tweens.Remove(t));
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// pathType and pathMode are ignored here; DOTween itself uses the path type to choose
        /// between straight and curved paths.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
        {
            return DOTween.Add(new Tweener { target = target, points = path, duration = duration });
        }

        /// <summary>
        /// The ease is ignored in this stub, so every path moves at an even speed, unlike DOTween,
        /// which applies the chosen ease curve.
        /// </summary>
        public static Tweener SetEase(this Tweener tweener, Ease ease)
        {
            return tweener;
        }

        public static Tweener SetLoops(this Tweener tweener, int loops, LoopType loopType)
        {
            tweener.loops = loops;
            return tweener;
        }

        public static Tweener SetRelative(this Tweener tweener)
        {
            tweener.relative = true;
            return tweener;
        }
    }
}
