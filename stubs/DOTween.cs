// Stand-in for the tween library DG.Tweening (not the library itself): DOTween.To for ints, Image.DOFade,
// OnComplete and Complete. Tweens advance each frame on scaled time, driven by a hidden object of the
// library's own.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);
    public delegate void TweenCallback();

    public class Tween
    {
        internal float m_Duration;
        internal float m_Elapsed;
        internal Action<float> m_Apply;
        internal TweenCallback m_OnComplete;
        internal bool m_Done;

        /// <summary>Jumps to the end and calls OnComplete once; nothing on a finished tween.</summary>
        public void Complete()
        {
            if (m_Done) return;
            m_Apply(1);
            m_Done = true;
            if (m_OnComplete != null) m_OnComplete();
        }

        internal void Advance(float seconds)
        {
            m_Elapsed += seconds;
            // Progress here is linear in time. DOTween eases by default, with OutQuad as its
            // default ease, so the values between start and end differ from the library's.
            if (m_Elapsed >= m_Duration) Complete();
            else m_Apply(m_Elapsed / m_Duration);
        }
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_OnComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float start = target.color.a;
            return DOTween.Add(duration, p => { Color c = target.color; c.a = start + (endValue - start) * p; target.color = c; });
        }
    }

    public static class DOTween
    {
        private static List<Tween> s_Tweens = new List<Tween>();
        private static DOTweenComponent s_Driver;

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int start = getter();
            return Add(duration, p => setter((int)Math.Round(start + (endValue - start) * p)));
        }

        internal static Tweener Add(float duration, Action<float> apply)
        {
            if (s_Driver == null)
            {
                s_Tweens.Clear();
                s_Driver = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            var tween = new Tweener { m_Duration = duration, m_Apply = apply };
            s_Tweens.Add(tween);
            return tween;
        }

        internal static void Update()
        {
            s_Tweens.RemoveAll(t => t.m_Done);
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (!tween.m_Done) tween.Advance(Time.deltaTime);
            }
        }
    }

    /// <summary>The library's hidden object that advances the tweens.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update();
        }
    }
}
