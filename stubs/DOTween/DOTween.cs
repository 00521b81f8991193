// Replacement for DOTween (DG.Tweening): a tween moves its value linearly over the Unity stand-in's frames and
// calls OnComplete at the end.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, OutBack, InBack, OutBounce }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public partial class Tween
    {
        internal float duration, elapsed, delay;
        internal Action<float> apply;
        internal int loops = 1;
        internal Coroutine routine;
        internal MonoBehaviour runner;
        public bool IsComplete { get; private set; }
        public bool IsActive() { return !IsComplete && !killed; }
        bool killed;
        internal Action onComplete;

        internal Tween Start()
        {
            runner = TweenRunner.Get();
            routine = runner.StartCoroutine(Run());
            return this;
        }

        IEnumerator Run()
        {
            yield return null;
            while (delay > 0) { delay -= Time.deltaTime; yield return null; }
            for (int loop = 0; loops < 0 || loop < loops; loop++)
            {
                elapsed = 0;
                while (elapsed < duration && !killed)
                {
                    elapsed += Time.deltaTime;
                    apply(Mathf.Clamp01(duration <= 0 ? 1 : elapsed / duration));
                    yield return null;
                }
                if (killed) yield break;
                apply(1);
            }
            IsComplete = true;
            if (onComplete != null) onComplete();
        }

        internal void KillTween(bool complete)
        {
            if (complete && !IsComplete) { apply(1); IsComplete = true; if (onComplete != null) onComplete(); }
            killed = true;
        }

        public YieldInstruction WaitForCompletion() { return routine; }
    }

    public partial class Tweener : Tween { }

    public static partial class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = () => action(); return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType type = LoopType.Restart) where T : Tween { t.loops = loops; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { return t; }
    }

    public delegate void TweenCallback();

    public static partial class TweenExtensions
    {
        // As in DOTween, an extension: killing a tween not made yet (null) does nothing.
        public static void Kill(this Tween t, bool complete = false) { if (t != null) t.KillTween(complete); }
    }

    public static partial class ShortcutExtensions
    {
        static Tweener To(float duration, Action<float> apply)
        {
            var t = new Tweener { duration = duration, apply = apply };
            t.Start();
            return t;
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var from = target.localPosition.x;
            return To(duration, k => target.localPosition = new Vector3(from + (endValue - from) * k, target.localPosition.y, target.localPosition.z));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            var from = target.localPosition;
            return To(duration, k => target.localPosition = from + (endValue - from) * k);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var from = target.localPosition.y;
            return To(duration, k => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * k, target.localPosition.z));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            var from = target.position;
            return To(duration, k => target.position = from + (endValue - from) * k);
        }

        /// <summary>A jump: the straight move, lifted by jumpPower along a half sine per jump.</summary>
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            var from = target.localPosition;
            return To(duration, k => target.localPosition = from + (endValue - from) * k + Vector3.up * jumpPower * Mathf.Abs(Mathf.Sin(k * numJumps * Mathf.PI)));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localScale;
            return To(duration, k => target.localScale = from + (endValue - from) * k);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var from = target.localEulerAngles;
            return To(duration, k => target.localEulerAngles = from + (endValue - from) * k);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return target.DOLocalRotateQuaternion(endValue, duration);
        }

        public static Tweener DOFade(this UnityEngine.UI.Graphic target, float endValue, float duration)
        {
            var from = target.color;
            return To(duration, k => target.color = new Color(from.r, from.g, from.b, from.a + (endValue - from.a) * k));
        }

        public static Tweener DOColor(this UnityEngine.UI.Graphic target, Color endValue, float duration)
        {
            var from = target.color;
            return To(duration, k => target.color = Color.Lerp(from, endValue, k));
        }

        public static Tweener DOFillAmount(this UnityEngine.UI.Image target, float endValue, float duration)
        {
            var from = target.fillAmount;
            return To(duration, k => target.fillAmount = from + (endValue - from) * k);
        }

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            var from = target.localEulerAngles;
            var to = endValue.eulerAngles;
            return To(duration, k => target.localEulerAngles = from + (to - from) * k);
        }
    }

    internal partial class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        internal static TweenRunner Get()
        {
            if (instance == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            return instance;
        }
    }
}
