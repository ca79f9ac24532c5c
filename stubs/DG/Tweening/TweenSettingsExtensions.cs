// Stands in for DOTween's TweenSettingsExtensions (DG.Tweening): the chained settings of a tween.
using System;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.m_eEase = ease;
            }
            return t;
        }

        // Time waited before the tween starts (once, not before each loop).
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.m_isStarted)
            {
                t.m_fDelay = delay < 0f ? 0f : delay;
            }
            return t;
        }

        // loops -1 plays forever.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return SetLoops(t, loops, LoopType.Restart);
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && !t.m_isStarted)
            {
                t.m_iLoops = loops < -1 ? -1 : loops;
                t.m_eLoopType = loopType;
            }
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            if (t != null)
            {
                t.m_isAutoKill = autoKillOnCompletion;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            if (t != null)
            {
                t.m_onComplete = action;
            }
            return t;
        }

        // Called after each move of the tween.
        public static T OnUpdate<T>(this T t, Action action) where T : Tween
        {
            if (t != null)
            {
                t.m_onUpdate = action;
            }
            return t;
        }
    }
}
