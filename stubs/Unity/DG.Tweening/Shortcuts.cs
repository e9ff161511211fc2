// Stand-in of DOTween's shortcuts (DG.Tweening: ShortcutExtensions, DOTweenModuleUI, TweenSettingsExtensions):
// the DO* methods the scripts call on Transform, RectTransform and Image, and the settings they chain.
// Each moves one value, or one axis of it, from where it is when the tween is reached to the end value.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float L(float a, float b, float r) { return r >= 1f ? b : a + (b - a) * r; }

        static Tweener To(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            return DOTween.Play(new Tweener(target, duration, begin));
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () => { var a = t.localScale; return r => t.localScale = r >= 1f ? endValue : Vector3.LerpUnclamped(a, endValue, r); });
        }
        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return To(t, duration, () => { float a = t.localScale.y; return r => t.localScale = new Vector3(t.localScale.x, L(a, endValue, r), t.localScale.z); });
        }
        /// <summary>
        /// snapping is ignored here, as in every DO* method of this stub. In DOTween, true rounds
        /// the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return To(t, duration, () => { float a = t.position.y; return r => t.position = new Vector3(t.position.x, L(a, endValue, r), t.position.z); });
        }
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return To(t, duration, () => { float a = t.localPosition.x; return r => t.localPosition = new Vector3(L(a, endValue, r), t.localPosition.y, t.localPosition.z); });
        }
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return To(t, duration, () => { float a = t.localPosition.y; return r => t.localPosition = new Vector3(t.localPosition.x, L(a, endValue, r), t.localPosition.z); });
        }
        /// <summary>
        /// mode is ignored, and the turn is always a spherical interpolation from the start
        /// rotation to the end. In DOTween, modes such as FastBeyond360 or LocalAxisAdd can turn
        /// past 360 degrees or add to the current rotation.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var end = Quaternion.Euler(endValue);
            return To(t, duration, () => { var a = t.localRotation; return r => t.localRotation = r >= 1f ? end : Quaternion.SlerpUnclamped(a, end, r); });
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false)
        {
            return To(t, duration, () => { float a = t.anchoredPosition.x; return r => t.anchoredPosition = new Vector2(L(a, endValue, r), t.anchoredPosition.y); });
        }
        public static Tweener DOAnchorPos3DX(this RectTransform t, float endValue, float duration, bool snapping = false)
        {
            return To(t, duration, () => { float a = t.anchoredPosition3D.x; return r => t.anchoredPosition3D = new Vector3(L(a, endValue, r), t.anchoredPosition3D.y, t.anchoredPosition3D.z); });
        }
        public static Tweener DOAnchorPos3DY(this RectTransform t, float endValue, float duration, bool snapping = false)
        {
            return To(t, duration, () => { float a = t.anchoredPosition3D.y; return r => t.anchoredPosition3D = new Vector3(t.anchoredPosition3D.x, L(a, endValue, r), t.anchoredPosition3D.z); });
        }
        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
        {
            return To(t, duration, () => { var a = t.sizeDelta; return r => t.sizeDelta = new Vector2(L(a.x, endValue.x, r), L(a.y, endValue.y, r)); });
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return To(target, duration, () => { float a = target.color.a; return r => { var c = target.color; target.color = new Color(c.r, c.g, c.b, L(a, endValue, r)); }; });
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Accepted and ignored: the stand-in's tweens are linear.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
