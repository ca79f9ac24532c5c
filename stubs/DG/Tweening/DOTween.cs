// Stand-in for DOTween (DG.Tweening): tweens and sequences that run over the engine's frames (EngineLoop
// advances them by Time.deltaTime). Tweens play as soon as they are made and die when they complete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens are queued in DOTween when made and advanced once per engine frame by Time.deltaTime;
    /// each tweener reads its start value on its first evaluation and eases toward the end value,
    /// while a sequence drives its nested items against its own elapsed time and runs each callback
    /// once.
    /// </summary>
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        OutQuad,
    }

    public abstract class Tween
    {
        internal float m_fDuration;
        internal Ease m_eEase = Ease.OutQuad;
        internal int m_iLoops = 1;
        internal Action m_pOnComplete;
        internal Transform m_pTarget;
        internal bool m_isKilled;
        internal bool m_isInSequence;
        private float m_fElapsed;

        /// <summary>
        /// Takes no complete argument, so it can only stop a tween without jumping it to its end or
        /// running OnComplete; DOTween's Kill(bool complete = false) can do both.
        /// </summary>
        public void Kill()
        {
            m_isKilled = true;
        }

        // Tweens play from the moment they are made; there is nothing more to start.
        public void Play()
        {
        }

        // Moves the tween to time, from the start of its first loop; true once it has completed.
        internal bool Goto(float time)
        {
            bool isComplete = m_iLoops >= 0 && time >= m_fDuration * m_iLoops;
            float local = isComplete || m_fDuration <= 0f ? m_fDuration : time % m_fDuration;
            Evaluate(local);
            return isComplete;
        }

        internal abstract void Evaluate(float time);

        internal void Advance(float deltaTime)
        {
            if (!ReferenceEquals(m_pTarget, null) && m_pTarget == null)
            {
                m_isKilled = true;
                return;
            }
            m_fElapsed += deltaTime;
            if (Goto(m_fElapsed) && !m_isKilled)
            {
                m_isKilled = true;
                if (m_pOnComplete != null)
                {
                    m_pOnComplete();
                }
            }
        }
    }

    public class Tweener : Tween
    {
        internal override void Evaluate(float time)
        {
        }
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> m_pGetter;
        private readonly DOSetter<T> m_pSetter;
        private readonly T m_vEnd;
        private readonly Func<T, T, float, T> m_pLerp;
        private T m_vStart;
        private bool m_isStarted;

        public TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            m_pGetter = getter;
            m_pSetter = setter;
            m_vEnd = endValue;
            m_fDuration = duration;
            m_pLerp = lerp;
        }

        internal override void Evaluate(float time)
        {
            if (!m_isStarted)
            {
                m_vStart = m_pGetter();
                m_isStarted = true;
            }
            float ratio = m_fDuration <= 0f ? 1f : Mathf.Clamp01(time / m_fDuration);
            m_pSetter(m_pLerp(m_vStart, m_vEnd, m_eEase == Ease.Linear ? ratio : 1f - (1f - ratio) * (1f - ratio)));
        }
    }

    public sealed class Sequence : Tween
    {
        private class Item
        {
            public float m_fStart;
            public Tween m_pTween;
            public Action m_pCallback;
            public bool m_isDone;
        }

        private readonly List<Item> m_lItems = new List<Item>();
        private float m_fLastStart;

        public Sequence()
        {
            m_eEase = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            m_fLastStart = m_fDuration;
            return Insert(m_fDuration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(m_fLastStart, t);
        }

        private Sequence Insert(float atPosition, Tween t)
        {
            t.m_isInSequence = true;
            Item item = new Item();
            item.m_fStart = atPosition;
            item.m_pTween = t;
            m_lItems.Add(item);
            m_fDuration = Math.Max(m_fDuration, atPosition + t.m_fDuration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            m_fDuration += interval;
            return this;
        }

        /// <summary>
        /// Returns void in this stub, unlike DOTween, where AppendCallback returns the Sequence so
        /// calls can be chained.
        /// </summary>
        public void AppendCallback(Action callback)
        {
            Item item = new Item();
            item.m_fStart = m_fDuration;
            item.m_pCallback = callback;
            m_lItems.Add(item);
        }

        /// <summary>
        /// Ignores m_eEase, so SetEase on a sequence has no effect here, unlike DOTween, which
        /// eases the sequence's whole timeline.
        /// </summary>
        internal override void Evaluate(float time)
        {
            foreach (Item item in m_lItems.ToArray())
            {
                if (item.m_isDone || time < item.m_fStart || m_isKilled)
                {
                    continue;
                }
                if (item.m_pCallback != null)
                {
                    item.m_isDone = true;
                    item.m_pCallback();
                }
                else if (item.m_pTween.Goto(time - item.m_fStart))
                {
                    item.m_isDone = true;
                    if (item.m_pTween.m_pOnComplete != null)
                    {
                        item.m_pTween.m_pOnComplete();
                    }
                }
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> s_lTweens = new List<Tween>();

        static DOTween()
        {
            EngineLoop.OnFrame += Update;
            EngineLoop.OnReset += s_lTweens.Clear;
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        internal static Tweener To(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Tweener tweener = new TweenerCore<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped);
            tweener.m_pTarget = target;
            return Add(tweener);
        }

        private static T Add<T>(T tween) where T : Tween
        {
            s_lTweens.Add(tween);
            return tween;
        }

        private static void Update()
        {
            s_lTweens.RemoveAll(t => t.m_isKilled || t.m_isInSequence);
            foreach (Tween tween in s_lTweens.ToArray())
            {
                if (!tween.m_isKilled && !tween.m_isInSequence)
                {
                    tween.Advance(Time.deltaTime);
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_eEase = ease;
            return t;
        }

        // -1 loops forever (each loop restarts).
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.m_iLoops = loops;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.m_pOnComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            Vector3 end = target.localPosition;
            end.y = endValue;
            return DOTween.To(target, () => target.localPosition, v => target.localPosition = new Vector3(target.localPosition.x, v.y, target.localPosition.z), end, duration);
        }
    }
}
