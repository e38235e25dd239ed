// Stand-in for DOTween: a small working replacement for the shortcut tweens, written from the game's calls (linear, in game time).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal readonly UnityEngine.Object target;
        internal readonly float duration;
        internal readonly Action<float> apply;
        internal float elapsed;

        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            TweenManager.Add(this);
        }
    }

    internal static class TweenManager
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener t) { tweens.Add(t); }

        internal static void Clear() { tweens.Clear(); }

        internal static void Step(float dt)
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.target == null) { tweens.Remove(t); continue; }
                t.elapsed += dt;
                // Progress maps linearly to the value here. DOTween's default ease is OutQuad, so
                // the same duration follows a different curve.
                float f = t.duration > 0f ? Math.Min(1f, t.elapsed / t.duration) : 1f;
                t.apply(f);
                if (f >= 1f) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float f) { return f >= 1f ? b : a + (b - a) * f; }

        static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return f >= 1f ? b : Vector3.Lerp(a, b, f); }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            // The start value is captured when the call is made. DOTween captures it when the
            // tween starts up.
            Vector3 start = t.position;
            return new Tweener(t, duration, f => t.position = Lerp(start, endValue, f));
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            float start = t.position.x;
            return new Tweener(t, duration, f => { Vector3 p = t.position; p.x = Lerp(start, endValue, f); t.position = p; });
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 start = t.localPosition;
            return new Tweener(t, duration, f => t.localPosition = Lerp(start, endValue, f));
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            float start = t.localPosition.y;
            return new Tweener(t, duration, f => { Vector3 p = t.localPosition; p.y = Lerp(start, endValue, f); t.localPosition = p; });
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 start = t.eulerAngles;
            Vector3 delta = new Vector3(Shortest(start.x, endValue.x), Shortest(start.y, endValue.y), Shortest(start.z, endValue.z));
            return new Tweener(t, duration, f => t.rotation = Quaternion.Euler(f >= 1f ? endValue : start + delta * f));
        }

        static float Shortest(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 start = t.localScale;
            return new Tweener(t, duration, f => t.localScale = Lerp(start, endValue, f));
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
        {
            float start = r.color.a;
            return new Tweener(r, duration, f => { Color c = r.color; c.a = Lerp(start, endValue, f); r.color = c; });
        }

        public static Tweener DOFade(this Material m, float endValue, float duration)
        {
            float start = m.color.a;
            return new Tweener(m, duration, f => { Color c = m.color; c.a = Lerp(start, endValue, f); m.color = c; });
        }
    }
}
