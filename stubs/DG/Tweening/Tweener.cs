// Stands in for DOTween's Tweener (DG.Tweening): a tween of one value from its value at the tween's
// start to an end value, read and written through a getter and a setter.
using System;

namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> m_pGetter;
        private readonly DOSetter<T> m_pSetter;
        private readonly Func<T, T, float, T> m_pLerp;
        private readonly T m_pEndValue;
        private T m_pStartValue;

        public TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            m_pGetter = getter;
            m_pSetter = setter;
            m_pEndValue = endValue;
            m_fDuration = duration < 0f ? 0f : duration;
            m_pLerp = lerp;
        }

        internal override void Startup()
        {
            m_pStartValue = m_pGetter();
        }

        internal override void SetInner(float t, bool isFire)
        {
            float ratio = m_fDuration <= 0f ? 1f : EaseCurve.Evaluate(m_eEase, t / m_fDuration);
            m_pSetter(m_pLerp(m_pStartValue, m_pEndValue, ratio));
        }
    }
}
