// Stand-in for the DOTween tweening library (DG.Tweening): only the members that src/ calls.
// Tweens play by themselves on the engine stand-in's frames, through a hidden runner behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core.Easing
{
    // Empty: ColliderLine.cs names the namespace and uses none of it.
    class Empty { }
}

namespace DG.Tweening
{
    public enum Ease { OutQuad, Linear }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { FastBeyond360 }

    public class Tween
    {
        internal float duration;
        internal bool inSequence;
        internal Ease ease = Ease.OutQuad;
        int loops = 1;
        LoopType loopType;
        Action onComplete;
        float elapsed;
        bool started;
        Action startup;
        Action<float> apply;

        internal Tween(float duration, Action startup, Action<float> apply)
        {
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            TweenRunner.Add(this);
        }

        /// <summary>
        /// DOTween plays a count of -1 forever, but this stub gives it no special case.
        /// </summary>
        public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        // Sets the value at time t of one loop, taking the start values the first time.
        internal virtual void Goto(float t)
        {
            if (!started)
            {
                started = true;
                startup();
            }
            float p = Math.Min(t / duration, 1);
            apply(ease == Ease.Linear ? p : p * (2 - p));
        }

        // Plays dt more seconds; true once the last loop has ended.
        internal bool Advance(float dt)
        {
            if (inSequence)
                return true;
            elapsed = Math.Min(elapsed + dt, duration * loops);
            int loop = Math.Min((int)(elapsed / duration), loops - 1);
            float t = elapsed - loop * duration;
            Goto(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - t : t);
            if (elapsed < duration * loops)
                return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public class Sequence : Tween
    {
        List<KeyValuePair<float, Tween>> tweens = new List<KeyValuePair<float, Tween>>();

        internal Sequence() : base(0, null, null) { }

        public Sequence Append(Tween tween)
        {
            return Insert(duration, tween);
        }

        public Sequence Insert(float position, Tween tween)
        {
            tween.inSequence = true;
            tweens.Add(new KeyValuePair<float, Tween>(position, tween));
            duration = Math.Max(duration, position + tween.duration);
            return this;
        }

        /// <summary>
        /// This stub ignores the sequence's own ease and the loops of the tweens inside it, while
        /// DOTween applies both.
        /// </summary>
        internal override void Goto(float t)
        {
            foreach (var tween in tweens.Where(p => t >= p.Key))
                tween.Value.Goto(t - tween.Key);
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    public static class TweenExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        /// <summary>
        /// The mode argument is ignored: each Euler angle is interpolated straight from its start,
        /// so turns past 360 degrees play out as FastBeyond360 does in DOTween.
        /// </summary>
        public static Tween DORotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode)
        {
            var from = new Vector3();
            return new Tween(duration, () => from = transform.eulerAngles,
                p => transform.eulerAngles = new Vector3(Lerp(from.x, endValue.x, p), Lerp(from.y, endValue.y, p), Lerp(from.z, endValue.z, p)));
        }

        public static Tween DOLocalMoveX(this Transform transform, float endValue, float duration)
        {
            float from = 0;
            return new Tween(duration, () => from = transform.localPosition.x,
                p => transform.localPosition = new Vector3(Lerp(from, endValue, p), transform.localPosition.y, transform.localPosition.z));
        }

        public static Tween DOFade(this Image image, float endValue, float duration)
        {
            float from = 0;
            return new Tween(duration, () => from = image.color.a,
                p => image.color = new Color(image.color.r, image.color.g, image.color.b, Lerp(from, endValue, p)));
        }

        static float Lerp(float from, float to, float p)
        {
            return from + (to - from) * p;
        }
    }

    class TweenRunner : MonoBehaviour
    {
        static List<Tween> tweens;

        internal static void Add(Tween tween)
        {
            if (tweens == null)
            {
                tweens = new List<Tween>();
                new GameObject("[DOTween]", typeof(TweenRunner));
            }
            tweens.Add(tween);
        }

        void Update()
        {
            foreach (var tween in tweens.ToList())
                if (tween.Advance(Time.deltaTime))
                    tweens.Remove(tween);
        }
    }
}
