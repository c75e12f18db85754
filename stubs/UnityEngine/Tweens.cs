// Stand-in for the DOTween (DG.Tweening) and iTween plug-ins: values move a little each frame
// (through Host.AddUpdater), reach their end after delay + duration, then the completion call runs.
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        InCirc,
        InBack,
        OutBack,
        InElastic,
        OutBounce
    }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        // Progress is compared with this much slack, so frames of 1/60 s add up to a whole duration.
        private const float Slack = 1e-4f;

        internal readonly Func<bool> targetAlive;
        internal readonly float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal bool eased = true;
        internal TweenCallback onComplete;
        private float elapsed;
        private bool started;

        internal Tween(Func<bool> targetAlive, float duration)
        {
            this.targetAlive = targetAlive;
            this.duration = duration;
            Host.AddUpdater(Step);
        }

        /// <summary>Takes the start value, when the delay is over.</summary>
        internal abstract void Begin();

        /// <summary>Sets the value at eased progress t; done sets the end value itself.</summary>
        internal abstract void Apply(float t, bool done);

        private bool Step(float dt)
        {
            // The tween dies with its target, as DOTween's safe mode does.
            if (!targetAlive()) return false;
            elapsed += dt;
            if (elapsed + Slack < delay) return true;
            if (!started)
            {
                started = true;
                Begin();
            }
            if (elapsed - delay + Slack < duration)
            {
                float t = (elapsed - delay) / duration;
                Apply(eased ? Easing.Evaluate(ease, t, overshoot) : t, false);
                return true;
            }
            Apply(1f, true);
            if (onComplete != null) onComplete();
            return false;
        }
    }

    public class Tweener : Tween
    {
        private readonly Action begin;
        private readonly Action<float, bool> apply;

        internal Tweener(Func<bool> targetAlive, float duration, Action begin, Action<float, bool> apply)
            : base(targetAlive, duration)
        {
            this.begin = begin;
            this.apply = apply;
        }

        internal override void Begin() { begin(); }
        internal override void Apply(float t, bool done) { apply(t, done); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>amplitude is the overshoot of the Back eases; period is not used here.</summary>
        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            t.ease = ease;
            t.overshoot = amplitude;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(() => target, duration, () => from = target.localScale,
                (t, done) => target.localScale = done ? endValue : Vector3.LerpUnclamped(from, endValue, t));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            // snapping is ignored here, as in DOLocalMove and DOLocalMoveY; in DOTween, true
            // rounds the moved values to whole numbers.
            return new Tweener(() => target, duration, () => from = target.position,
                (t, done) => target.position = done ? endValue : Vector3.LerpUnclamped(from, endValue, t));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(() => target, duration, () => from = target.localPosition,
                (t, done) => target.localPosition = done ? endValue : Vector3.LerpUnclamped(from, endValue, t));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return new Tweener(() => target, duration, () => from = target.localPosition.y,
                (t, done) =>
                {
                    Vector3 p = target.localPosition;
                    p.y = done ? endValue : from + (endValue - from) * t;
                    target.localPosition = p;
                });
        }

        /// <summary>
        /// Swings the scale towards start + punch and back, vibrato times, fading out; it ends on the
        /// start scale. elasticity (0..1) is how far each swing goes past the start the other way.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 from = Vector3.zero;
            float swings = Math.Max(1, vibrato);
            float back = Mathf.Clamp01(elasticity);
            Tweener tween = new Tweener(() => target, duration, () => from = target.localScale,
                (t, done) =>
                {
                    if (done)
                    {
                        target.localScale = from;
                        return;
                    }
                    float s = (float)Math.Sin(t * swings * Math.PI);
                    if (s < 0f) s *= back;
                    target.localScale = from + punch * (s * (1f - t));
                });
            tween.eased = false;
            return tween;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this UnityEngine.UI.Image target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(() => target, duration, () => from = target.color.a,
                (t, done) =>
                {
                    Color c = target.color;
                    c.a = done ? endValue : from + (endValue - from) * t;
                    target.color = c;
                });
        }
    }

    internal static class Easing
    {
        public static float Evaluate(Ease ease, float t, float overshoot)
        {
            switch (ease)
            {
                case Ease.InCirc:
                    return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.InBack:
                    return t * t * ((overshoot + 1f) * t - overshoot);
                case Ease.OutBack:
                    {
                        float u = t - 1f;
                        return u * u * ((overshoot + 1f) * u + overshoot) + 1f;
                    }
                case Ease.InElastic:
                    return 1f - Easing.OutElastic(1f - t);
                case Ease.OutBounce:
                    return OutBounce(t);
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }

        private static float OutBounce(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }

        public static float OutElastic(float t)
        {
            const float p = 0.3f;
            return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - p / 4) * (2 * Math.PI) / p)) + 1f;
        }
    }
}

/// <summary>
/// iTween's static calls. A tween stops when its GameObject is destroyed. Messages are sent with
/// SendMessage and need no receiver.
/// </summary>
public static class iTween
{
    public enum EaseType
    {
        easeOutExpo,
        easeInCubic,
        easeOutCubic,
        easeOutElastic
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>Keys: scale (or x, y, z), time (1 s), delay, easetype (easeOutExpo), oncomplete, oncompletetarget.</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        args = Clean(args);
        Transform tr = target.transform;
        Vector3 from = Vector3.zero;
        Vector3 to = Vector3.zero;
        Run(target, args,
            () =>
            {
                from = tr.localScale;
                to = args.ContainsKey("scale") ? (Vector3)args["scale"] : from;
                if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
                if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
                if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
            },
            (t, done) => tr.localScale = done ? to : Vector3.LerpUnclamped(from, to, t));
    }

    /// <summary>
    /// Tweens a float from "from" to "to", sending "onupdate" with the value each frame (to
    /// onupdatetarget, else target); the last update carries "to" itself.
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        args = Clean(args);
        // from and to are read as single numbers, so a Vector3 or Color pair, which iTween's
        // ValueTo also accepts, throws here.
        float from = Convert.ToSingle(args["from"]);
        float to = Convert.ToSingle(args["to"]);
        string onupdate = args["onupdate"] as string;
        GameObject updateTarget = args.ContainsKey("onupdatetarget") ? (GameObject)args["onupdatetarget"] : target;
        Run(target, args, () => { },
            (t, done) =>
            {
                float v = done ? to : from + (to - from) * t;
                if (onupdate != null && updateTarget)
                {
                    updateTarget.SendMessage(onupdate, v, SendMessageOptions.DontRequireReceiver);
                }
            });
    }

    private static Hashtable Clean(Hashtable args)
    {
        Hashtable clean = new Hashtable();
        foreach (DictionaryEntry e in args)
        {
            clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
        }
        return clean;
    }

    private static void Run(GameObject target, Hashtable args, Action begin, Action<float, bool> apply)
    {
        float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        float delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        // easetype must be an EaseType value; a string name, which iTween also accepts, fails this
        // cast.
        EaseType ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
        string oncomplete = args["oncomplete"] as string;
        GameObject completeTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
        // The timing is DOTween's; iTween's own eases are applied here.
        Tweener tween = new Tweener(() => target, time, begin, (t, done) => apply(Evaluate(ease, t), done));
        tween.eased = false;
        tween.delay = delay;
        tween.onComplete = () =>
        {
            if (oncomplete != null && completeTarget)
            {
                // No argument is sent: an oncompleteparams key, which iTween passes to the
                // completion message, is ignored here.
                completeTarget.SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
            }
        };
    }

    private static float Evaluate(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeOutCubic:
                {
                    float u = t - 1f;
                    return u * u * u + 1f;
                }
            case EaseType.easeOutElastic:
                return DG.Tweening.Easing.OutElastic(t);
            default:
                return 1f - (float)Math.Pow(2, -10 * t);
        }
    }
}
