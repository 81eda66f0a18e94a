// Stand-in for the DOTween plug-in's shortcut extensions: tweens of Unity component values.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float p, bool snapping)
        {
            Vector3 v = a + (b - a) * p;
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }

        static Color Lerp(Color a, Color b, float p)
        {
            return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
        }

        static Tweener Play(object target, float duration, Func<Action<float>> setup)
        {
            return DOTween.Play(new Tweener(target, duration, setup));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Play(target, duration, () =>
            {
                Vector3 from = target.position;
                return p => target.position = Lerp(from, endValue, p, snapping);
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Play(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return p => target.localPosition = Lerp(from, endValue, p, snapping);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Play(target, duration, () =>
            {
                float from = target.localPosition.y;
                return p =>
                {
                    Vector3 v = target.localPosition;
                    float y = from + (endValue - from) * p;
                    v.y = snapping ? Mathf.Round(y) : y;
                    target.localPosition = v;
                };
            });
        }

        /// <summary>Fast: turns the shortest way on each axis to the end angles. LocalAxisAdd: turns by endValue about the local axes.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.LocalAxisAdd)
            {
                return Play(target, duration, () =>
                {
                    float done = 0;
                    return p =>
                    {
                        target.localRotation = target.localRotation * Quaternion.Euler(endValue * (p - done));
                        done = p;
                    };
                });
            }
            // Any mode other than LocalAxisAdd ends up here and is handled as Fast, whereas in
            // DOTween FastBeyond360 can turn past a full circle and WorldAxisAdd turns about the
            // world axes.
            return Play(target, duration, () =>
            {
                Vector3 from = target.eulerAngles;
                Vector3 turn = new Vector3(ShortestTurn(from.x, endValue.x), ShortestTurn(from.y, endValue.y), ShortestTurn(from.z, endValue.z));
                return p => target.eulerAngles = from + turn * p;
            });
        }

        static float ShortestTurn(float from, float to)
        {
            float d = ((to - from) % 360 + 360) % 360;
            return d > 180 ? d - 360 : d;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return p => target.localScale = Lerp(from, endValue, p, false);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Play(target, duration, () =>
            {
                Vector2 from = target.sizeDelta;
                return p =>
                {
                    Vector2 v = from + (endValue - from) * p;
                    target.sizeDelta = snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v;
                };
            });
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                Color from = target.color;
                return p => target.color = Lerp(from, endValue, p);
            });
        }

        public static Tweener DOColor(this Light target, Color endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                Color from = target.color;
                return p => target.color = Lerp(from, endValue, p);
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                float from = target.alpha;
                return p => target.alpha = from + (endValue - from) * p;
            });
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                float from = target.color.a;
                return p =>
                {
                    Color c = target.color;
                    c.a = from + (endValue - from) * p;
                    target.color = c;
                };
            });
        }

        /// <summary>Kills every tween whose target or id is this component; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
