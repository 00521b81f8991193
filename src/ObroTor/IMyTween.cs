/*
 * Declares a contract for starting and stopping tweens on a Unity Transform. One long PlayTween
 * form carries every option, and the many shorter overloads each take a subset of it. Every
 * overload is led by the Transform, the TWEEN_TYPE to animate and an endValue typed as object, so
 * its runtime type is left to agree with tweenType. Most overloads come in blocks of six: with or
 * without a leading Vector3 startValue, and with no key, a string nameGroup or an int id. A tween
 * keyed that way can later be stopped through the KillTween overload taking the same kind of key.
 */
using UnityEngine;
using DG.Tweening;
namespace ObroTor {
    /// <summary>
    /// Implementations must supply every overload below, because an interface cannot give default
    /// bodies here. Callers pick a form purely by argument types and positions.
    /// </summary>
    public interface IMyTween
    {
        /// <summary>
        /// This is the only form that takes isRelative, and the only one that takes both an id and
        /// a nameGroup at once. endDelay sits right after tweenType, ahead of startValue, as in the
        /// three endDelay forms at the end of the list.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, float endDelay, Vector3 startValue, object endValue, float duration, float startDelay, EASE_TYPE type, int id, TWEEN_LOOP loop, int countLoop,
                bool isRelative, string nameGroup, bool isDestroyAfterComplete = true);
        /// <summary>
        /// This is the smallest form: only target, tween kind, endValue and duration. Every later
        /// parameter here and below is optional only for isDestroyAfterComplete, which defaults to
        /// true in every PlayTween.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, string nameGroup, bool isDestroyAfterComplete = true);
        /// <summary>
        /// A whole-number argument after duration binds here, to int id, rather than to the float
        /// startDelay form further down. An int-to-int match beats an int-to-float conversion, so
        /// PlayTween(t, k, x, 0.5f, 2) treats 2 as an id. Write 2f to mean a delay.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, int id, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, int id, bool isDestroyAfterComplete = true);

        /// <summary>
        /// This block adds startDelay right after duration. Both are plain floats, so swapping them
        /// still compiles and silently exchanges length and delay.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, int id, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, int id, bool isDestroyAfterComplete = true);

        /// <summary>
        /// This block adds the easing value, named type, directly after duration.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE type, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, EASE_TYPE type, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE type, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, EASE_TYPE type, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE type, int id, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, EASE_TYPE type, int id, bool isDestroyAfterComplete = true);

        /// <summary>
        /// Parameter order changes inside this block. The first two forms take the easing value
        /// before startDelay, while the four keyed forms that follow take startDelay before the
        /// easing value.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE type, float startDelay, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, EASE_TYPE type, float startDelay, bool isDestroyAfterComplete = true);
        /// <summary>
        /// Keyed delay-plus-ease forms put startDelay first, then the easing value, then the key.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE type, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, EASE_TYPE type, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE type, int id, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, EASE_TYPE type, int id, bool isDestroyAfterComplete = true);

        /// <summary>
        /// This block adds a TWEEN_LOOP mode. With a nameGroup the loop comes before the group
        /// name, but with an id the id comes before the loop.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true);
        /// <summary>
        /// For id-keyed loop forms the id precedes loop, the reverse of the nameGroup forms just
        /// above.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);

        /// <summary>
        /// The delay-plus-loop block keeps the same key placement: loop before nameGroup, and id
        /// before loop.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);

        /// <summary>
        /// The ease-plus-loop block puts the easing value immediately after duration, then the loop
        /// and key.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE type, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, EASE_TYPE type, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE type, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, EASE_TYPE type, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE type, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, EASE_TYPE type, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);

        /// <summary>
        /// This block combines delay, easing and loop, with startDelay always before the easing
        /// value.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE type, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, EASE_TYPE type, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE type, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, EASE_TYPE type, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE type, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, EASE_TYPE type, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true);

        /// <summary>
        /// From here countLoop appears, and it always directly follows loop. No overload takes a
        /// repeat count without a loop mode.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);

        /// <summary>
        /// The delay, loop and count forms mirror the earlier delay-plus-loop block, with countLoop
        /// inserted after loop.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);

        /// <summary>
        /// The ease, loop and count forms mirror the ease-plus-loop block, with countLoop inserted
        /// after loop.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE type, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, EASE_TYPE type, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE type, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, EASE_TYPE type, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE type, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, EASE_TYPE type, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);

        /// <summary>
        /// These are the fullest forms short of the long one. They take delay, then easing, then
        /// loop and count, keyed by nothing, nameGroup or id.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE type, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, EASE_TYPE type, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE type, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, EASE_TYPE type, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE type, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, object endValue, float duration, float startDelay, EASE_TYPE type, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        
        /// <summary>
        /// The three endDelay forms put endDelay right after tweenType, so its float lands where
        /// endValue sits in the other overloads. This form also takes a startDelay after duration.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, float endDelay, Vector3 startValue, object endValue, float duration, float startDelay, bool isDestroyAfterComplete = true);
        /// <summary>
        /// This is the endDelay form with an explicit startValue and no start delay.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, float endDelay, Vector3 startValue, object endValue, float duration, bool isDestroyAfterComplete = true);
        /// <summary>
        /// This endDelay form has no startValue, and repeats with a loop mode and countLoop.
        /// </summary>
        void PlayTween (Transform trans, TWEEN_TYPE tweenType, float endDelay, object endValue, float duration, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true);
        /// <summary>
        /// This takes the same kind of key as the string nameGroup parameter of PlayTween.
        /// </summary>
        void KillTween (string groupName);
        /// <summary>
        /// This takes the same kind of key as the int id parameter of PlayTween.
        /// </summary>
        void KillTween (int id);
        /// <summary>
        /// This depends only on the TWEEN_LOOP value passed in, not on any running tween.
        /// </summary>
        bool IsLoop (TWEEN_LOOP loop);
    }
}
