// Stands in for DOTween's DOTween class (DG.Tweening): makes tweens and sequences and moves them once per
// engine frame (UnityEngine.EngineLoop.OnFrame) by Time.deltaTime. Tweens play as soon as they are made
// and are killed when they complete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;

        private static readonly List<Tween> m_lTweens = new List<Tween>();

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            Add(sequence);
            return sequence;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, LerpFloat, null);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, LerpVector3, null);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Create(getter, setter, endValue, duration, LerpColor, null);
        }

        // Kills every tween (tests, scene resets); returns how many were alive.
        public static int KillAll(bool complete = false)
        {
            int count = 0;
            Tween[] tweens = m_lTweens.ToArray();
            for (int i = 0; i < tweens.Length; i++)
            {
                if (tweens[i].m_isActive && tweens[i].m_pSequence == null)
                {
                    Finish(tweens[i], complete);
                    count++;
                }
            }
            m_lTweens.Clear();
            return count;
        }

        // Kills the tweens made on target (the Transform of a shortcut).
        public static int Kill(object target, bool complete = false)
        {
            int count = 0;
            Tween[] tweens = m_lTweens.ToArray();
            for (int i = 0; i < tweens.Length; i++)
            {
                if (tweens[i].m_isActive && tweens[i].m_pSequence == null && tweens[i].m_pTarget != null && tweens[i].m_pTarget.Equals(target))
                {
                    Finish(tweens[i], complete);
                    count++;
                }
            }
            return count;
        }

        internal static Tweener Create<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, object target)
        {
            TweenerCore<T> tweener = new TweenerCore<T>(getter, setter, endValue, duration, lerp);
            tweener.m_pTarget = target;
            Add(tweener);
            return tweener;
        }

        private static void Finish(Tween t, bool complete)
        {
            if (complete)
            {
                t.DoComplete();
            }
            if (t.m_isActive)
            {
                t.DoKill();
            }
        }

        private static void Add(Tween t)
        {
            m_lTweens.Add(t);
            // Removing first keeps one subscription, even after the engine loop dropped its handlers.
            EngineLoop.OnFrame -= Update;
            EngineLoop.OnFrame += Update;
            EngineLoop.OnReset -= OnEngineReset;
            EngineLoop.OnReset += OnEngineReset;
        }

        private static void OnEngineReset()
        {
            KillAll(false);
        }

        private static void Update()
        {
            float deltaTime = Time.deltaTime;
            Tween[] tweens = m_lTweens.ToArray();
            for (int i = 0; i < tweens.Length; i++)
            {
                Step(tweens[i], deltaTime);
            }
            m_lTweens.RemoveAll(IsGone);
        }

        private static bool IsGone(Tween t)
        {
            return !t.m_isActive || t.m_pSequence != null;
        }

        private static void Step(Tween t, float deltaTime)
        {
            if (!t.m_isActive || t.m_pSequence != null || !t.m_isPlaying)
            {
                return;
            }
            UnityEngine.Object target = t.m_pTarget as UnityEngine.Object;
            if (t.m_pTarget != null && target == null)
            {
                // The target was destroyed: the tween goes with it.
                t.DoKill();
                return;
            }
            t.m_fElapsed += deltaTime;
            if (t.m_fElapsed < t.m_fDelay)
            {
                return;
            }
            t.Goto(t.m_fElapsed - t.m_fDelay, true);
            if (t.m_isActive && t.m_isComplete && t.m_isAutoKill)
            {
                t.DoKill();
            }
        }

        private static float LerpFloat(float from, float to, float ratio)
        {
            return from + (to - from) * ratio;
        }

        private static Vector3 LerpVector3(Vector3 from, Vector3 to, float ratio)
        {
            return new Vector3(from.x + (to.x - from.x) * ratio, from.y + (to.y - from.y) * ratio, from.z + (to.z - from.z) * ratio);
        }

        private static Color LerpColor(Color from, Color to, float ratio)
        {
            return new Color(from.r + (to.r - from.r) * ratio, from.g + (to.g - from.g) * ratio, from.b + (to.b - from.b) * ratio, from.a + (to.a - from.a) * ratio);
        }
    }
}
