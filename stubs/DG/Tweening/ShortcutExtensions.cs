// Stands in for DOTween's ShortcutExtensions (DG.Tweening): tweens of a Transform's position and scale.
// The tween dies with its Transform.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Create(() => target.position, x => target.position = Snap(x, snapping), endValue, duration, Lerp, target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Create(() => target.localPosition, x => target.localPosition = Snap(x, snapping), endValue, duration, Lerp, target);
        }

        // Moves x only; the other axes keep whatever they hold at each step.
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Create(() => target.localPosition.x, x =>
            {
                Vector3 position = target.localPosition;
                position.x = snapping ? (float)System.Math.Round(x) : x;
                target.localPosition = position;
            }, endValue, duration, Lerp, target);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Create(() => target.localPosition.y, y =>
            {
                Vector3 position = target.localPosition;
                position.y = snapping ? (float)System.Math.Round(y) : y;
                target.localPosition = position;
            }, endValue, duration, Lerp, target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Create(() => target.localScale, x => target.localScale = x, endValue, duration, Lerp, target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        private static Vector3 Snap(Vector3 v, bool snapping)
        {
            if (!snapping)
            {
                return v;
            }
            return new Vector3((float)System.Math.Round(v.x), (float)System.Math.Round(v.y), (float)System.Math.Round(v.z));
        }

        private static float Lerp(float from, float to, float ratio)
        {
            return from + (to - from) * ratio;
        }

        private static Vector3 Lerp(Vector3 from, Vector3 to, float ratio)
        {
            return new Vector3(from.x + (to.x - from.x) * ratio, from.y + (to.y - from.y) * ratio, from.z + (to.z - from.z) * ratio);
        }
    }
}
