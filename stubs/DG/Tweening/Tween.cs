// Stands in for DOTween's Tween (DG.Tweening): the base of tweeners and sequences. A tween plays on a
// timeline (delay, then its loops); DOTween moves the tweens that are not nested in a sequence once per
// engine frame, a sequence moves the tweens nested in it.
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float m_fDuration;          // one loop, delay excluded
        internal float m_fDelay;
        internal int m_iLoops = 1;           // -1: loops forever
        internal LoopType m_eLoopType = LoopType.Restart;
        internal Ease m_eEase = DOTween.defaultEaseType;
        internal bool m_isAutoKill = true;
        internal object m_pTarget;           // a UnityEngine.Object: the tween dies with it
        internal Sequence m_pSequence;       // the sequence this tween is nested in

        internal bool m_isActive = true;     // false once killed
        internal bool m_isPlaying = true;    // tweens play as soon as they are made
        internal bool m_isStarted;           // start values taken (at the first move)
        internal bool m_isComplete;
        internal float m_fElapsed;           // played time, delay included (tweens not nested)
        internal float m_fPosition;          // place on the timeline of all loops, delay excluded
        internal int m_iLoopIndex;

        internal Action m_onComplete;
        internal Action m_onUpdate;

        // Takes the start values (tweeners) before the first move.
        internal abstract void Startup();

        // Puts the tween at time t (0..duration) of one loop; fires nested callbacks when isFire.
        internal abstract void SetInner(float t, bool isFire);

        internal int LoopCount()
        {
            return m_iLoops == 0 ? 1 : m_iLoops;
        }

        // Length of the whole timeline; infinite for endless loops.
        internal float FullDuration()
        {
            int loops = LoopCount();
            if (loops < 0)
            {
                return float.PositiveInfinity;
            }
            return m_fDuration * loops;
        }

        private float LoopTime(int loopIndex, float t)
        {
            if (m_eLoopType == LoopType.Yoyo && loopIndex % 2 == 1)
            {
                return m_fDuration - t;
            }
            return t;
        }

        // Moves the tween to position p of its whole timeline, loop by loop, firing callbacks on the way.
        internal void Goto(float p, bool isFire)
        {
            if (!m_isStarted)
            {
                m_isStarted = true;
                Startup();
            }

            int loops = LoopCount();
            if (p < 0f)
            {
                p = 0f;
            }
            if (loops > 0 && p > m_fDuration * loops)
            {
                p = m_fDuration * loops;
            }

            int newLoop = 0;
            float inner = 0f;
            if (m_fDuration > 0f)
            {
                newLoop = (int)Math.Floor(p / m_fDuration);
                inner = p - newLoop * m_fDuration;
                if (loops > 0 && newLoop >= loops)
                {
                    newLoop = loops - 1;
                    inner = m_fDuration;
                }
            }

            while (m_iLoopIndex < newLoop)
            {
                SetInner(LoopTime(m_iLoopIndex, m_fDuration), isFire);
                if (!m_isActive)
                {
                    return;
                }
                m_iLoopIndex++;
                if (m_eLoopType == LoopType.Restart)
                {
                    SetInner(0f, false);
                }
            }
            if (newLoop < m_iLoopIndex)
            {
                m_iLoopIndex = newLoop;
            }

            SetInner(LoopTime(newLoop, inner), isFire);
            if (!m_isActive)
            {
                return;
            }
            m_fPosition = p;

            if (isFire && m_onUpdate != null)
            {
                m_onUpdate();
                if (!m_isActive)
                {
                    return;
                }
            }

            bool isEnd = loops > 0 && (m_fDuration <= 0f || p >= m_fDuration * loops);
            if (isEnd && !m_isComplete)
            {
                m_isComplete = true;
                if (m_pSequence == null)
                {
                    m_isPlaying = false;
                }
                if (isFire && m_onComplete != null)
                {
                    m_onComplete();
                }
            }
            else if (!isEnd)
            {
                m_isComplete = false;
            }
        }

        internal virtual void DoKill()
        {
            m_isActive = false;
            m_isPlaying = false;
        }

        // Runs the tween to its end (callbacks included), then kills it when it kills itself on completion.
        internal void DoComplete()
        {
            if (!m_isActive || LoopCount() < 0)
            {
                return;
            }
            Goto(FullDuration(), true);
            if (m_isActive && m_isAutoKill)
            {
                DoKill();
            }
        }
    }
}
