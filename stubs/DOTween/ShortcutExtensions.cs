// Stand-in for DOTween's shortcut and settings extensions: the DO... tweens of Transform, RectTransform, CanvasGroup, Image and Text, and SetEase/SetLoops/SetAutoKill/Play.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored in this stub; DOTween rounds the tweened values to whole numbers
        /// when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = target.position;
                return e => target.position = from + (endValue - from) * e;
            });
        }

        /// <summary>
        /// mode is ignored here, and each axis always turns the shortest way; DOTween's other
        /// RotateMode values can turn beyond 360 degrees or add to the current rotation.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = target.eulerAngles;
                Vector3 by = new Vector3(Turn(endValue.x - from.x), Turn(endValue.y - from.y), Turn(endValue.z - from.z));
                return e => target.eulerAngles = from + by * e;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return e => target.localScale = from + (endValue - from) * e;
            });
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float from = target.localScale.x;
                return e =>
                {
                    Vector3 s = target.localScale;
                    s.x = from + (endValue - from) * e;
                    target.localScale = s;
                };
            });
        }

        /// <summary>
        /// snapping is ignored in this stub, unlike DOTween.
        /// </summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            return Make(target, duration, () =>
            {
                float done = 0f;
                return e =>
                {
                    target.localPosition += byValue * (e - done);
                    done = e;
                };
            });
        }

        /// <summary>
        /// snapping is ignored in this stub, unlike DOTween.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Make(target, duration, () =>
            {
                Vector2 from = target.anchoredPosition;
                return e => target.anchoredPosition = from + (endValue - from) * e;
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float from = target.alpha;
                return e => target.alpha = from + (endValue - from) * e;
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float from = target.color.a;
                return e =>
                {
                    Color c = target.color;
                    c.a = from + (endValue - from) * e;
                    target.color = c;
                };
            });
        }

        private static Tweener Make(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            return DOTween.Add(new Tweener(target, duration, begin));
        }

        // The signed turn from -180 to 180 degrees that an angle difference comes to, for the shortest way round.
        private static float Turn(float d)
        {
            return d - 360f * MathF.Floor((d + 180f) / 360f);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // -1 loops forever; each loop restarts from the start values.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        // Tweens play as soon as they are made (DOTween's autoPlay), so nothing here is ever paused to resume.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }
}
