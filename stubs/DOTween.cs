// Stand-in for the DOTween tween library (DG.Tweening): tweens, sequences, the eases and the
// shortcut extension methods that src/ calls. Tweens really run: the engine's frame loop calls
// DOTween.Step each frame with the scaled delta time. A tween reads its start value when it
// starts (after its delay; in a sequence, when the sequence first reaches it) and stops, without
// completing, once its target is destroyed.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InExpo,
        OutExpo,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        /// <summary>Turns the shortest way to the end rotation.</summary>
        Fast,
        /// <summary>Adds the end value, as Euler angles, to the local rotation.</summary>
        LocalAxisAdd
    }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal Object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease;
        internal TweenCallback onComplete;
        internal bool isSequenced;
        internal bool killed;
        internal bool started;
        internal bool complete;
        // Summed in double: n frames of dt then reach n*dt, so a 1 s tween ends on the 60th frame.
        private double waited;
        private double elapsed;

        internal Tween(Object target, float duration, Ease ease)
        {
            this.target = target;
            this.duration = duration;
            this.ease = ease;
            DOTween.Add(this);
        }

        /// <summary>Loops to play; -1 is forever, which a tween inside a sequence plays once.</summary>
        internal int LoopCount
        {
            get { return loops < 0 ? (isSequenced ? 1 : -1) : Math.Max(1, loops); }
        }

        internal virtual bool TargetDestroyed()
        {
            return !ReferenceEquals(target, null) && target == null;
        }

        /// <summary>Reads the start values.</summary>
        internal abstract void Startup();

        /// <summary>Shows the state at that time since the start (the delay not counted).</summary>
        internal abstract void Render(float time);

        /// <summary>Back to the start values, if it has started.</summary>
        internal abstract void Rewind();

        /// <summary>A frame of a tween that is not inside a sequence.</summary>
        internal void Update(float dt)
        {
            if (TargetDestroyed())
            {
                killed = true;
                return;
            }
            if (!started)
            {
                waited += dt;
                if (waited < delay)
                {
                    return;
                }
                elapsed = waited - delay;
                started = true;
                Startup();
            }
            else
            {
                elapsed += dt;
            }
            int count = LoopCount;
            bool done = duration <= 0f || (count > 0 && elapsed >= duration * count);
            if (done)
            {
                elapsed = duration * Math.Max(count, 1);
            }
            Render((float)elapsed);
            if (done && !killed)
            {
                killed = true;
                Fire(onComplete);
            }
        }

        /// <summary>Moves a tween inside a sequence to that time; OnComplete fires when it reaches its end.</summary>
        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            Render(time);
            if (time >= duration * LoopCount)
            {
                if (!complete)
                {
                    complete = true;
                    Fire(onComplete);
                }
            }
            else
            {
                complete = false;
            }
        }

        /// <summary>An error in a callback is logged and the tweens go on, as in DOTween's safe mode.</summary>
        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    /// <summary>A tween of one value, from its start value to its end value.</summary>
    public class Tweener : Tween
    {
        private readonly TweenCallback startup;
        private readonly Action<float> apply;

        /// <summary>
        /// apply gets the eased position: 0 at the start value, 1 at the end value (beyond with an
        /// overshooting ease; n + position in the n-th loop of an Incremental tween).
        /// </summary>
        internal Tweener(Object target, float duration, TweenCallback startup, Action<float> apply)
            : base(target, duration, Ease.OutQuad)
        {
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup()
        {
            startup();
        }

        internal override void Render(float time)
        {
            int count = LoopCount;
            int loop;
            float p;
            if (duration <= 0f)
            {
                loop = Math.Max(count, 1) - 1;
                p = 1f;
            }
            else
            {
                loop = (int)(time / duration);
                p = time / duration - loop;
                if (count > 0 && loop >= count)
                {
                    loop = count - 1;
                    p = 1f;
                }
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                p = 1f - p;
            }
            float e = Eases.Evaluate(ease, p);
            apply(loopType == LoopType.Incremental ? loop + e : e);
        }

        internal override void Rewind()
        {
            if (started)
            {
                apply(0f);
                complete = false;
            }
        }
    }

    /// <summary>Tweens and callbacks placed on a timeline, played as one tween.</summary>
    public sealed class Sequence : Tween
    {
        private class Item
        {
            public Tween tween;
            public TweenCallback callback;
            public float start;
            public float end;
            public bool fired;
        }

        private readonly List<Item> items = new List<Item>();
        private float lastInsert;
        private int curLoop;
        private float curTime;

        internal Sequence() : base(null, 0f, Ease.Linear)
        {
        }

        internal void Insert(float at, Tween tween)
        {
            tween.isSequenced = true;
            float start = at + tween.delay;
            float end = start + tween.duration * tween.LoopCount;
            items.Add(new Item { tween = tween, start = start, end = end });
            lastInsert = at;
            duration = Math.Max(duration, end);
        }

        internal void InsertCallback(float at, TweenCallback callback)
        {
            items.Add(new Item { callback = callback, start = at, end = at });
        }

        internal float LastInsert
        {
            get { return lastInsert; }
        }

        internal override bool TargetDestroyed()
        {
            foreach (Item item in items)
            {
                if (item.tween != null && item.tween.TargetDestroyed())
                {
                    return true;
                }
            }
            return false;
        }

        internal override void Startup()
        {
        }

        internal override void Render(float time)
        {
            if (duration <= 0f)
            {
                MoveTo(0f);
                return;
            }
            int count = LoopCount;
            int loop = (int)(time / duration);
            float local = time - loop * duration;
            if (count > 0 && loop >= count)
            {
                loop = count - 1;
                local = duration;
            }
            while (curLoop < loop && !killed)
            {
                // Ends the loop it is in, then goes back to the start unless it plays back (Yoyo).
                MoveTo(IsBackward(curLoop) ? 0f : duration);
                curLoop++;
                if (loopType != LoopType.Yoyo)
                {
                    RewindItems();
                    curTime = 0f;
                }
            }
            if (IsBackward(loop))
            {
                local = duration - local;
            }
            if (ease != Ease.Linear)
            {
                local = Mathf.Clamp01(Eases.Evaluate(ease, local / duration)) * duration;
            }
            MoveTo(local);
        }

        private bool IsBackward(int loop)
        {
            return loopType == LoopType.Yoyo && loop % 2 == 1;
        }

        /// <summary>
        /// Moves the playhead within a loop. Forward, each tween it reaches goes to its place (starting
        /// when first reached) and each callback it passes is called; back, the tweens go back.
        /// </summary>
        private void MoveTo(float time)
        {
            float from = curTime;
            curTime = time;
            if (time >= from)
            {
                for (int i = 0; i < items.Count && !killed; i++)
                {
                    Item item = items[i];
                    if (item.start > time)
                    {
                        continue;
                    }
                    if (item.callback != null)
                    {
                        if (!item.fired)
                        {
                            item.fired = true;
                            Fire(item.callback);
                        }
                        continue;
                    }
                    if (item.end < from || (item.tween.complete && item.end <= from))
                    {
                        continue;
                    }
                    item.tween.Goto(Math.Min(time, item.end) - item.start);
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0 && !killed; i--)
                {
                    Item item = items[i];
                    if (item.end < time || item.start > from)
                    {
                        continue;
                    }
                    if (item.callback != null)
                    {
                        // Not called going back; called again when passed going forward.
                        if (item.start > time)
                        {
                            item.fired = false;
                        }
                        continue;
                    }
                    item.tween.Goto(Math.Max(time, item.start) - item.start);
                }
            }
        }

        /// <summary>Puts the tweens back to their start values, last to first.</summary>
        private void RewindItems()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].tween != null)
                {
                    items[i].tween.Rewind();
                }
                else
                {
                    items[i].fired = false;
                }
            }
        }

        internal override void Rewind()
        {
            if (started)
            {
                RewindItems();
                curLoop = 0;
                curTime = 0f;
                complete = false;
            }
        }
    }

    /// <summary>The tweens that are playing; the engine steps them each frame.</summary>
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            return new DG.Tweening.Sequence();
        }

        internal static void Add(Tween tween)
        {
            tweens.Add(tween);
        }

        /// <summary>Kills the playing tweens (not inside a sequence) of that target; how many.</summary>
        internal static int Kill(Object target)
        {
            int count = 0;
            foreach (Tween tween in tweens)
            {
                if (!tween.killed && !tween.isSequenced && ReferenceEquals(tween.target, target))
                {
                    tween.killed = true;
                    count++;
                }
            }
            return count;
        }

        /// <summary>One frame: dt is the scaled delta time. Tweens made during the step start next frame.</summary>
        internal static void Step(float dt)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.killed && !tween.isSequenced)
                {
                    tween.Update(dt);
                }
            }
            tweens.RemoveAll(t => t.killed || t.isSequenced);
        }

        internal static void Reset()
        {
            tweens.Clear();
        }
    }

    internal static class Eases
    {
        /// <summary>The eased position for a time position t in [0, 1].</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.InQuad:
                    return t * t;
                case Ease.OutQuad:
                    return t * (2f - t);
                case Ease.InExpo:
                    return Mathf.Pow(2f, 10f * (t - 1f));
                case Ease.OutExpo:
                    return 1f - Mathf.Pow(2f, -10f * t);
                case Ease.OutBack:
                    // Overshoots the end by about 10% before settling on it.
                    const float s = 1.70158f;
                    float u = t - 1f;
                    return u * u * ((s + 1f) * u + s) + 1f;
                default:
                    return t;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Places the tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Insert(s.duration, t);
            return s;
        }

        /// <summary>Places the tween where the last appended one starts, so they play together.</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Insert(s.LastInsert, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.InsertCallback(s.duration, callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Tweens play as soon as they are made: nothing to do.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        /// <summary>Stops the tween where it is, without completing it.</summary>
        public static void Kill(this Tween t)
        {
            t.killed = true;
        }
    }

    /// <summary>The shortcuts on the engine's Transform (and DOKill on any component).</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweens.To(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Tweens.To(target, () => target.position.x, x =>
            {
                Vector3 p = target.position;
                p.x = x;
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweens.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweens.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Fast: the world rotation turns from its Euler angles at the start the shortest way (at most
        /// 180 degrees an axis) to endValue. LocalAxisAdd: endValue is added to the local rotation.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.LocalAxisAdd)
            {
                Quaternion startRotation = Quaternion.identity;
                return new Tweener(target, duration, () => startRotation = target.localRotation,
                    p => target.localRotation = startRotation * Quaternion.Euler(endValue * p));
            }
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                start = target.eulerAngles;
                change = new Vector3(Shortest(endValue.x - start.x), Shortest(endValue.y - start.y),
                    Shortest(endValue.z - start.z));
            }, p => target.rotation = Quaternion.Euler(start + change * p));
        }

        private static float Shortest(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f)
            {
                degrees -= 360f;
            }
            else if (degrees < -180f)
            {
                degrees += 360f;
            }
            return degrees;
        }

        /// <summary>
        /// Shakes the local position around where it is at the start and brings it back there:
        /// vibrato*duration jumps, each to a direction (in the xy plane) opposite the last one turned
        /// by up to randomness degrees, sized by strength and, with fadeOut, shrinking to nothing.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 start = Vector3.zero;
            Vector3[] points = null;
            var tween = new Tweener(target, duration, () =>
            {
                start = target.localPosition;
                int count = Math.Max(2, (int)(vibrato * duration));
                points = new Vector3[count];
                float angle = UnityEngine.Random.Range(0f, 360f);
                for (int i = 0; i < count - 1; i++)
                {
                    if (i > 0)
                    {
                        angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                    }
                    float size = fadeOut ? (float)(count - 1 - i) / (count - 1) : 1f;
                    float radians = angle * Mathf.Deg2Rad;
                    var direction = new Vector3(Mathf.Cos(radians), Mathf.Sin(radians), 0f);
                    points[i] = start + Vector3.Scale(direction, strength) * size;
                }
                points[count - 1] = start;
            }, p =>
            {
                float at = Mathf.Clamp01(p) * points.Length;
                int i = Math.Min((int)at, points.Length - 1);
                Vector3 v = Vector3.LerpUnclamped(i == 0 ? start : points[i - 1], points[i], at - i);
                if (snapping)
                {
                    v = new Vector3(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y), Mathf.RoundToInt(v.z));
                }
                target.localPosition = v;
            });
            tween.ease = Ease.Linear;
            return tween;
        }

        /// <summary>Kills the playing tweens whose target is this component; how many.</summary>
        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }
    }

    /// <summary>The shortcuts on the UI types.</summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Tweens.To(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        /// <summary>Tweens the alpha only; the colour's other channels stay as they are.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Tweens.To(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Tweens.To(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return Tweens.To(target, () => target.anchoredPosition.y,
                y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration);
        }
    }

    /// <summary>The shortcuts on SpriteRenderer.</summary>
    public static class DOTweenModuleSprite
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Tweens.To(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return Tweens.To(target, () => target.color, c => target.color = c, endValue, duration);
        }
    }

    /// <summary>Tweeners of a value read by a getter and written by a setter.</summary>
    internal static class Tweens
    {
        internal static Tweener To(Object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = getter(), p => setter(Lerp(start, endValue, p)));
        }

        internal static Tweener To(Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = getter(), p => setter(new Vector3(
                Lerp(start.x, endValue.x, p), Lerp(start.y, endValue.y, p), Lerp(start.z, endValue.z, p))));
        }

        internal static Tweener To(Object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            Color start = Color.white;
            return new Tweener(target, duration, () => start = getter(), p => setter(new Color(
                Lerp(start.r, endValue.r, p), Lerp(start.g, endValue.g, p), Lerp(start.b, endValue.b, p),
                Lerp(start.a, endValue.a, p))));
        }

        /// <summary>Unclamped; exactly the end value at 1.</summary>
        private static float Lerp(float a, float b, float p)
        {
            return p == 1f ? b : a + (b - a) * p;
        }
    }
}
