// Stand-in for DOTween (DG.Tweening); not the real DOTween. Only what the game calls: DOMove,
// DOLocalMove, DOFade on a UI Text, DOPause/DOPlay, sequences with Append and SetLoops(-1),
// SetEase, OnComplete and Kill. Tweens run on the frame loop: a hidden runner object advances them
// by Time.deltaTime, as DOTween's own component does.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear and OutQuad exist in this stub, unlike DOTween, whose Ease has many more curves;
    /// the Eased method maps any other value to linear.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal int completedLoops;
        internal bool isPlaying = true;
        internal bool killed;
        internal TweenCallback onComplete;

        // Puts the tween at this time of one loop.
        internal abstract void Goto(float time);

        // Back to the start of a loop before the next one plays.
        internal abstract void Rewind();

        internal void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            while (true)
            {
                if (elapsed < duration)
                {
                    Goto(elapsed);
                    return;
                }
                Goto(duration);
                completedLoops++;
                if (loops != -1 && completedLoops >= loops)
                {
                    DOTween.Remove(this);
                    if (onComplete != null)
                        onComplete();
                    return;
                }
                if (duration <= 0)
                    return;
                elapsed -= duration;
                Rewind();
            }
        }

        internal float Eased(float t)
        {
            if (ease == Ease.OutQuad)
                return -t * (t - 2f);
            return t;
        }
    }

    public class Tweener : Tween
    {
        internal Action onStart;
        internal Action<float> onUpdate;
        bool started;

        // The start value is read when the tween first plays, as DOTween does.
        internal override void Goto(float time)
        {
            if (!started)
            {
                started = true;
                onStart();
            }
            onUpdate(Eased(duration > 0 ? Mathf.Clamp01(time / duration) : 1f));
        }

        internal override void Rewind()
        {
            Goto(0);
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();
        readonly List<float> starts = new List<float>();
        readonly List<bool> done = new List<bool>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            tweens.Add(t);
            starts.Add(duration);
            done.Add(false);
            duration += t.duration;
            return this;
        }

        internal override void Goto(float time)
        {
            for (int i = 0; i < tweens.Count; i++)
            {
                if (done[i] || time < starts[i])
                    continue;
                tweens[i].Goto(Mathf.Min(time - starts[i], tweens[i].duration));
                done[i] = time >= starts[i] + tweens[i].duration;
            }
        }

        // Restart loops: every played tween goes back to its start, the last one first.
        internal override void Rewind()
        {
            for (int i = tweens.Count - 1; i >= 0; i--)
            {
                if (done[i])
                    tweens[i].Goto(0);
                done[i] = false;
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();
        static DOTweenComponent runner;

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Add(s);
            return s;
        }

        internal static void Add(Tween t)
        {
            // A reset of the engine destroys the runner with every object; old tweens go with it.
            if (runner == null)
            {
                active.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            active.Add(t);
        }

        internal static void Remove(Tween t)
        {
            active.Remove(t);
        }

        internal static Tweener To(object target, Action onStart, Action<float> onUpdate, float duration)
        {
            Tweener t = new Tweener();
            t.target = target;
            t.onStart = onStart;
            t.onUpdate = onUpdate;
            t.duration = duration;
            Add(t);
            return t;
        }

        internal static int SetPlaying(object target, bool play)
        {
            int count = 0;
            foreach (Tween t in active)
            {
                if (t.target == target && t.isPlaying != play)
                {
                    t.isPlaying = play;
                    count++;
                }
            }
            return count;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.killed || !t.isPlaying)
                    continue;
                // Safe mode: a tween whose target was destroyed is killed.
                UnityEngine.Object obj = t.target as UnityEngine.Object;
                if (t.target != null && obj == null)
                {
                    t.Kill();
                    continue;
                }
                t.Advance(deltaTime);
            }
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>
        /// This stub takes no loop type, and every loop restarts from the start, so DOTween's Yoyo
        /// and Incremental loop types are not available.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // A null tween is tolerated.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed)
                return;
            if (complete)
                t.Goto(t.duration);
            t.killed = true;
            DOTween.Remove(t);
            if (complete && t.onComplete != null)
                t.onComplete();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return DOTween.To(target, () => start = target.position,
                t => target.position = Snap(start + (endValue - start) * t, snapping), duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return DOTween.To(target, () => start = target.localPosition,
                t => target.localPosition = Snap(start + (endValue - start) * t, snapping), duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            float start = 0;
            return DOTween.To(target, () => start = target.color.a, t =>
            {
                Color c = target.color;
                c.a = start + (endValue - start) * t;
                target.color = c;
            }, duration);
        }

        // Pause or play every tween of this target; the count of tweens changed.
        public static int DOPause(this Component target)
        {
            return DOTween.SetPlaying(target, false);
        }

        public static int DOPlay(this Component target)
        {
            return DOTween.SetPlaying(target, true);
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            if (!snapping)
                return v;
            return new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
        }
    }
}
