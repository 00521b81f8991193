// Replacement for the DOTween shortcuts the slot games add (DOLocalMoveY): moves the value linearly over the
// Unity stand-in's frames, as the other shortcuts do.
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var from = target.localPosition.y;
            return To(duration, k => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * k, target.localPosition.z));
        }
    }
}
