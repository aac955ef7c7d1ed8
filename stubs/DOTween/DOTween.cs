// Stand-in for DOTween (DG.Tweening): tweens, sequences and the shortcuts the game calls, advanced each frame by a hidden driver.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutSine, OutQuad, OutCubic, OutBack, OutBounce }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, WorldAxisAdd }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal Ease ease = Ease.OutQuad;
        internal LoopType loopType;
        internal int loops = 1;
        internal bool autoKill = true, unscaled, paused;
        internal float duration, pos;
        internal TweenCallback onComplete;

        internal float Full { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        // Puts the tween at elapsed time p (loops included); false when a target is gone.
        internal bool Goto(float p)
        {
            p = Math.Min(p, Full);
            int n = duration > 0 ? (int)(p / duration) : 0;
            if (loops > 0 && n >= loops) n = loops - 1;
            return Apply(n, duration > 0 ? (p - n * duration) / duration : 1);
        }

        internal abstract bool Apply(int loop, float k);

        public void Pause()
        {
            paused = true;
        }

        public void Kill()
        {
            DOTween.tweens.Remove(this);
        }

        /// <summary>
        /// Only resets the clock and unpauses here, and the delay arguments are ignored; DOTween
        /// also puts the target back at its start values at once, while here the target moves on
        /// the next frame's update.
        /// </summary>
        public virtual void Restart(bool includeDelay = true, float changeDelayTo = -1)
        {
            pos = 0;
            paused = false;
        }
    }

    public class Tweener : Tween
    {
        Func<Vector3> get;
        Action<Vector3> set;
        Vector3 start, end, change;
        bool started, relative, shortest;

        internal Tweener(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool relative = false, bool shortest = false)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.end = end;
            this.duration = duration;
            this.relative = relative;
            this.shortest = shortest;
            DOTween.Add(this);
        }

        internal override bool Apply(int loop, float k)
        {
            if (target is UnityEngine.Object o && o == null) return false;
            if (!started)
            {
                // The start value is taken when the tween first runs.
                started = true;
                start = get();
                change = relative ? end : end - start;
                if (shortest) change = new Vector3(Wrap(change.x), Wrap(change.y), Wrap(change.z));
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) k = 1 - k;
            set(start + change * (DOTween.Evaluate(ease, k) + (loopType == LoopType.Incremental ? loop : 0)));
            return true;
        }

        static float Wrap(float angle)
        {
            return (angle % 360 + 540) % 360 - 180;
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        int cycle;
        float cursor = -1;

        internal Sequence()
        {
            DOTween.Add(this);
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.tweens.Remove(t);
            Add(atPosition, t, null);
            duration = Math.Max(duration, atPosition + t.Full);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            Add(duration, null, callback);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        void Add(float at, Tween t, TweenCallback callback)
        {
            items.Insert(items.FindLastIndex(i => i.at <= at) + 1, (at, t, callback));
        }

        /// <summary>
        /// Ease and loop type are ignored for sequences here, so a Yoyo or eased sequence plays
        /// forward and linear, while DOTween eases and yoyos a whole sequence.
        /// </summary>
        internal override bool Apply(int loop, float k)
        {
            for (; cycle < loop; cycle++, cursor = -1)
                if (!Run(duration)) return false;
            return Run(k * duration);
        }

        // Moves the cycle's playhead from cursor to 'to': nested tweens start when reached, callbacks fire as passed.
        bool Run(float to)
        {
            foreach (var i in items)
            {
                if (i.callback != null)
                {
                    if (cursor < i.at && i.at <= to) DOTween.Call(i.callback);
                }
                else if (cursor < i.at + i.tween.Full && to >= i.at && !i.tween.Goto(to - i.at)) return false;
            }
            cursor = to;
            return true;
        }

        public override void Restart(bool includeDelay = true, float changeDelayTo = -1)
        {
            base.Restart();
            cycle = 0;
            cursor = -1;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>
        /// With complete set, finite tweens jump to their end but their OnComplete callbacks are
        /// never called, unlike DOTween, whose completing kill fires them.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            // Completing puts each finite tween at its end before it goes.
            if (complete) foreach (var t in tweens.FindAll(t => t.target == targetOrId && t.loops > 0)) t.Goto(t.Full);
            return tweens.RemoveAll(t => t.target == targetOrId);
        }

        internal static void Add(Tween t)
        {
            tweens.Add(t);
            if (driver == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
        }

        // As DOTween's safe mode does, a callback's exception is logged and the tweens go on.
        internal static void Call(TweenCallback callback)
        {
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static float Evaluate(Ease ease, float k)
        {
            switch (ease)
            {
                case Ease.Linear: return k;
                case Ease.OutSine: return MathF.Sin(k * MathF.PI / 2);
                case Ease.OutCubic: k -= 1; return k * k * k + 1;
                case Ease.OutBack: k -= 1; return k * k * (2.70158f * k + 1.70158f) + 1;
                case Ease.OutBounce:
                    if (k < 1 / 2.75f) return 7.5625f * k * k;
                    if (k < 2 / 2.75f) { k -= 1.5f / 2.75f; return 7.5625f * k * k + 0.75f; }
                    if (k < 2.5f / 2.75f) { k -= 2.25f / 2.75f; return 7.5625f * k * k + 0.9375f; }
                    k -= 2.625f / 2.75f; return 7.5625f * k * k + 0.984375f;
                default: return k * (2 - k);
            }
        }
    }

    // Hidden driver: advances every live tween by the frame's (scaled or unscaled) delta time.
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            foreach (var t in DOTween.tweens.ToArray())
            {
                if (t.paused || !DOTween.tweens.Contains(t)) continue;
                t.pos += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                if (t.pos > t.Full - 1e-4f) t.pos = t.Full; // frame times add up with float error
                if (!t.Goto(t.pos)) DOTween.tweens.Remove(t);
                else if (t.pos >= t.Full)
                {
                    t.paused = true;
                    if (t.autoKill) DOTween.tweens.Remove(t);
                    if (t.onComplete != null) DOTween.Call(t.onComplete);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, () => target.localPosition, v => target.localPosition = new Vector3(v.x, target.localPosition.y, target.localPosition.z), new Vector3(endValue, 0), duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, () => target.localPosition, v => target.localPosition = new Vector3(target.localPosition.x, v.y, target.localPosition.z), new Vector3(0, endValue), duration);
        }

        /// <summary>
        /// WorldAxisAdd here adds the value to the Euler angles, while DOTween turns the target
        /// about the world axes.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration, mode == RotateMode.WorldAxisAdd, mode == RotateMode.Fast);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration, mode == RotateMode.WorldAxisAdd, mode == RotateMode.Fast);
        }

        // Moves by the change since its last step, so it adds up with other moves of the same target.
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            var last = Vector3.zero;
            return new Tweener(target, () => Vector3.zero, v => { target.localPosition += v - last; last = v; }, byValue, duration);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(target, () => new Vector3(target.alpha, 0), v => target.alpha = v.x, new Vector3(endValue, 0), duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return new Tweener(target, () => new Vector3(target.color.a, 0), v => { var c = target.color; c.a = v.x; target.color = c; }, new Vector3(endValue, 0), duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return new Tweener(target, () => new Vector3(target.fillAmount, 0), v => target.fillAmount = v.x, new Vector3(endValue, 0), duration);
        }
    }
}
