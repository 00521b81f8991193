// Replacement for DOTween (DG.Tweening): the one-axis scale shortcuts the mini games call.
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            var from = target.localScale;
            // Y and Z are fixed at their start values, unlike DOTween, which tweens X alone.
            return DOScale(target, new Vector3(endValue, from.y, from.z), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            var from = target.localScale;
            return DOScale(target, new Vector3(from.x, endValue, from.z), duration);
        }
    }
}
