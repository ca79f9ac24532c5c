// Stands in for DOTween's Ease (DG.Tweening): the easing curves tweens use, with their formulas.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce,
    }

    internal static class EaseCurve
    {
        private const float BACK_OVERSHOOT = 1.70158f;

        // Maps t (0..1, the time share of one loop) to the value share; Back curves overshoot.
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2.0);
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2.0);
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad:
                    return t * t;
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.InOutQuad:
                    if (t < 0.5f)
                    {
                        return 2f * t * t;
                    }
                    return -0.5f * ((2f * t - 1f) * (2f * t - 3f) - 1f);
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    {
                        float f = t - 1f;
                        return f * f * f + 1f;
                    }
                case Ease.InOutCubic:
                    if (t < 0.5f)
                    {
                        return 4f * t * t * t;
                    }
                    else
                    {
                        float f = 2f * t - 2f;
                        return 0.5f * f * f * f + 1f;
                    }
                case Ease.InBack:
                    return t * t * ((BACK_OVERSHOOT + 1f) * t - BACK_OVERSHOOT);
                case Ease.OutBack:
                    {
                        float f = t - 1f;
                        return f * f * ((BACK_OVERSHOOT + 1f) * f + BACK_OVERSHOOT) + 1f;
                    }
                case Ease.InOutBack:
                    {
                        float s = BACK_OVERSHOOT * 1.525f;
                        float f = t * 2f;
                        if (f < 1f)
                        {
                            return 0.5f * (f * f * ((s + 1f) * f - s));
                        }
                        f -= 2f;
                        return 0.5f * (f * f * ((s + 1f) * f + s) + 2f);
                    }
                case Ease.InBounce:
                    return 1f - OutBounce(1f - t);
                case Ease.OutBounce:
                    return OutBounce(t);
                case Ease.InOutBounce:
                    if (t < 0.5f)
                    {
                        return 0.5f * (1f - OutBounce(1f - 2f * t));
                    }
                    return 0.5f * OutBounce(2f * t - 1f) + 0.5f;
                default:
                    return t;
            }
        }

        private static float OutBounce(float t)
        {
            if (t < 1f / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
