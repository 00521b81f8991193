// Replacement for DOTween (DG.Tweening): the scale, move and rotate shortcuts the mini games call.
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public static partial class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localScale;
            return To(duration, k => target.localScale = from + (endValue - from) * k);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            var from = target.localScale;
            return DOScale(target, new Vector3(endValue, from.y, from.z), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            var from = target.localScale;
            return DOScale(target, new Vector3(from.x, endValue, from.z), duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            var from = target.position;
            return To(duration, k => target.position = from + (endValue - from) * k);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var from = target.localPosition;
            return DOLocalMove(target, new Vector3(from.x, endValue, from.z), duration, snapping);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var from = target.localEulerAngles;
            return To(duration, k => target.localEulerAngles = from + (endValue - from) * k);
        }
    }
}
