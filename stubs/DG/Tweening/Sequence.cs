// Stands in for DOTween's Sequence (DG.Tweening): a timeline of nested tweens, intervals and callbacks.
// Nested tweens take their start values when the sequence first reaches them; their own callbacks fire
// when the sequence passes their end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float m_fStart;
            public Tween m_pTween;
            public Action m_pCallback;
            public bool m_isFired;

            public float End()
            {
                return m_pTween == null ? m_fStart : m_fStart + m_pTween.FullDuration();
            }
        }

        private readonly List<Item> m_lItems = new List<Item>();
        private float m_fLastInsertTime;
        private float m_fInner;

        internal Sequence()
        {
            m_eEase = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(m_fDuration, t);
        }

        // Puts t at the start of the tween appended or inserted last.
        public Sequence Join(Tween t)
        {
            return Insert(m_fLastInsertTime, t);
        }

        public Sequence Prepend(Tween t)
        {
            if (!CanNest(t))
            {
                return this;
            }
            float shift = t.m_fDelay + NestedDuration(t);
            Shift(shift);
            Insert(0f, t);
            return this;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            if (!CanNest(t))
            {
                return this;
            }
            t.m_pSequence = this;
            t.m_isPlaying = false;
            if (t.m_iLoops < 0)
            {
                t.m_iLoops = 1;
            }
            m_fLastInsertTime = atPosition;

            Item item = new Item();
            item.m_fStart = atPosition + t.m_fDelay;
            item.m_pTween = t;
            AddItem(item);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            if (interval > 0f)
            {
                m_fDuration += interval;
            }
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            if (interval > 0f)
            {
                Shift(interval);
            }
            return this;
        }

        public Sequence AppendCallback(Action callback)
        {
            return InsertCallback(m_fDuration, callback);
        }

        public Sequence InsertCallback(float atPosition, Action callback)
        {
            if (callback == null)
            {
                return this;
            }
            Item item = new Item();
            item.m_fStart = atPosition;
            item.m_pCallback = callback;
            AddItem(item);
            return this;
        }

        private bool CanNest(Tween t)
        {
            if (t == null || !t.m_isActive)
            {
                Debug.LogWarning("DOTween: a null or killed tween cannot be added to a Sequence");
                return false;
            }
            if (t.m_pSequence != null || t == this)
            {
                Debug.LogWarning("DOTween: a tween can be nested in only one Sequence");
                return false;
            }
            if (m_isStarted)
            {
                Debug.LogWarning("DOTween: a Sequence that already started cannot take new tweens");
                return false;
            }
            return true;
        }

        private static float NestedDuration(Tween t)
        {
            return t.m_fDuration * (t.m_iLoops <= 0 ? 1 : t.m_iLoops);
        }

        // Keeps the items ordered by start time, in the order they were added.
        private void AddItem(Item item)
        {
            int index = m_lItems.Count;
            while (index > 0 && m_lItems[index - 1].m_fStart > item.m_fStart)
            {
                index--;
            }
            m_lItems.Insert(index, item);
            float end = item.End();
            if (end > m_fDuration)
            {
                m_fDuration = end;
            }
        }

        private void Shift(float time)
        {
            for (int i = 0; i < m_lItems.Count; i++)
            {
                m_lItems[i].m_fStart += time;
            }
            m_fDuration += time;
            m_fLastInsertTime += time;
        }

        internal override void Startup()
        {
            // Nested tweens take their start values when the sequence reaches them.
        }

        internal override void SetInner(float t, bool isFire)
        {
            // A sequence's ease (Linear unless set) bends its own time.
            if (m_eEase != Ease.Linear && m_fDuration > 0f)
            {
                t = Math.Max(0f, Math.Min(m_fDuration, EaseCurve.Evaluate(m_eEase, t / m_fDuration) * m_fDuration));
            }
            if (t >= m_fInner)
            {
                Forward(t, isFire);
            }
            else
            {
                Backward(t);
            }
        }

        // Goes forward event by event (callbacks, ends of nested tweens), so they fire in time order.
        private void Forward(float to, bool isFire)
        {
            while (true)
            {
                float next = float.MaxValue;
                for (int i = 0; i < m_lItems.Count; i++)
                {
                    Item item = m_lItems[i];
                    if (item.m_pCallback != null)
                    {
                        if (!item.m_isFired && item.m_fStart <= to && item.m_fStart < next)
                        {
                            next = item.m_fStart;
                        }
                    }
                    else if (item.m_pTween.m_isActive && !item.m_pTween.m_isComplete)
                    {
                        float end = item.End();
                        if (end <= to && end < next)
                        {
                            next = end;
                        }
                    }
                }
                if (next == float.MaxValue)
                {
                    break;
                }
                MoveTo(next, isFire);
                if (!m_isActive)
                {
                    return;
                }
            }
            MoveTo(to, isFire);
        }

        private void MoveTo(float time, bool isFire)
        {
            m_fInner = time;
            for (int i = 0; i < m_lItems.Count; i++)
            {
                Item item = m_lItems[i];
                if (item.m_fStart > time)
                {
                    continue;
                }
                if (item.m_pCallback != null)
                {
                    if (!item.m_isFired)
                    {
                        item.m_isFired = true;
                        if (isFire)
                        {
                            item.m_pCallback();
                        }
                    }
                }
                else if (item.m_pTween.m_isActive)
                {
                    bool isPastEnd = time >= item.End();
                    if (!(item.m_pTween.m_isComplete && isPastEnd))
                    {
                        // Past the end goes to the exact end, so float rounding cannot leave it unfinished.
                        float local = isPastEnd ? item.m_pTween.FullDuration() : time - item.m_fStart;
                        item.m_pTween.Goto(local, isFire);
                    }
                }
                if (!m_isActive)
                {
                    return;
                }
            }
        }

        // Going back (a restarting loop, a yoyo) fires nothing; the earliest tween's values win.
        private void Backward(float to)
        {
            m_fInner = to;
            for (int i = m_lItems.Count - 1; i >= 0; i--)
            {
                Item item = m_lItems[i];
                if (item.m_pCallback != null)
                {
                    if (item.m_fStart >= to)
                    {
                        item.m_isFired = false;
                    }
                }
                else if (item.m_pTween.m_isActive && item.m_pTween.m_isStarted)
                {
                    float local = Math.Max(0f, Math.Min(to - item.m_fStart, item.m_pTween.FullDuration()));
                    if (local < item.m_pTween.m_fPosition || item.m_pTween.m_isComplete)
                    {
                        item.m_pTween.Goto(local, false);
                    }
                }
            }
        }

        internal override void DoKill()
        {
            base.DoKill();
            for (int i = 0; i < m_lItems.Count; i++)
            {
                if (m_lItems[i].m_pTween != null && m_lItems[i].m_pTween.m_isActive)
                {
                    m_lItems[i].m_pTween.DoKill();
                }
            }
        }
    }
}
