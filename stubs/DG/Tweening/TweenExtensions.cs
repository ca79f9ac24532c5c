// Stands in for DOTween's TweenExtensions (DG.Tweening): controls of a tween that is playing.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // complete: first runs the tween to its end, callbacks included.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.m_isActive)
            {
                return;
            }
            if (complete)
            {
                t.DoComplete();
            }
            if (t.m_isActive)
            {
                t.DoKill();
            }
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.m_isActive && t.m_pSequence == null && !t.m_isComplete)
            {
                t.m_isPlaying = true;
            }
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.m_isActive && t.m_pSequence == null)
            {
                t.m_isPlaying = false;
            }
            return t;
        }

        public static void Complete(this Tween t)
        {
            if (t != null)
            {
                t.DoComplete();
            }
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && t.m_isActive;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.m_isActive && t.m_isPlaying;
        }
    }
}
