// Replacement for the parts of DOTween that the project calls: DOTween.To, sequences with Append
// and Insert, Transform.DOLocalMove and DOScale, Restart, Pause, ChangeValues, SetAutoKill and
// OnComplete. Tweens are linear and advance with the stand-in engine's frames in game time. Written
// from the project's calls, not from DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void DOSetter<T>(T pNewValue);

    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool autoKill = true;
        internal bool playing = true;
        internal TweenCallback onComplete;

        /// <summary>Puts the tween at that time from its start.</summary>
        internal abstract void Goto(float time);

        /// <summary>Rewinds to the start and plays again; with auto-kill off the tween is still listed.</summary>
        public void Restart()
        {
            elapsed = 0;
            playing = true;
            Goto(0);
        }

        public void Pause()
        {
            playing = false;
        }

        internal void Step(float deltaTime)
        {
            elapsed = Math.Min(elapsed + deltaTime, duration);
            Goto(elapsed);
            if (elapsed < duration)
                return;
            playing = false;
            if (autoKill)
                DOTween.tweens.Remove(this);
            if (onComplete != null)
                onComplete();
        }
    }

    /// <summary>Reads its start value when it first runs, then sets each value on the way.</summary>
    public class Tweener : Tween
    {
        Func<Action<float>> begin;
        Action<float> apply;
        internal DOSetter<float> setter;

        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
        }

        internal override void Goto(float time)
        {
            if (apply == null)
                apply = begin();
            apply(duration > 0 ? time / duration : 1f);
        }

        /// <summary>For a tween made by DOTween.To: new start and end values and duration.</summary>
        public Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration)
        {
            float from = (float)newStartValue, to = (float)newEndValue;
            begin = () => r => setter(from + (to - from) * r);
            apply = null;
            duration = newDuration;
            return this;
        }
    }

    public class Sequence : Tween
    {
        List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            duration = Math.Max(duration, atPosition + t.duration);
            return this;
        }

        internal override void Goto(float time)
        {
            foreach (KeyValuePair<float, Tween> item in items)
            {
                if (time >= item.Key)
                    item.Value.Goto(Math.Min(time - item.Key, item.Value.duration));
            }
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            Tweener t = new Tweener(0, null);
            t.setter = setter;
            return Add(t.ChangeValues(startValue, endValue, duration));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        /// <summary>Called by the stand-in engine once a frame.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.playing && tweens.Contains(t))
                    t.Step(deltaTime);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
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
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(duration, () =>
            {
                Vector3 start = target.localPosition;
                return r => target.localPosition = Vector3.LerpUnclamped(start, endValue, r);
            }));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(duration, () =>
            {
                Vector3 start = target.localScale;
                return r => target.localScale = Vector3.LerpUnclamped(start, endValue, r);
            }));
        }
    }
}
