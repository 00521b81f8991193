// Replacement for HOTween (Holoville.HOTween): HOTween.To moves a property or field of the target (float,
// Vector3, Color, or a Vector3 path) linearly over the Unity stand-in's frames, with delay, loops, ids and
// the complete callbacks; the ease types are kept by name and number, the motion is always linear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseInCubic, EaseOutCubic,
        EaseInOutCubic, EaseInQuart, EaseOutQuart, EaseInOutQuart, EaseInQuint, EaseOutQuint, EaseInOutQuint, EaseInExpo,
        EaseOutExpo, EaseInOutExpo, EaseInCirc, EaseOutCirc, EaseInOutCirc, EaseInElastic, EaseOutElastic, EaseInOutElastic,
        EaseInBack, EaseOutBack, EaseInOutBack, EaseInBounce, EaseOutBounce, EaseInOutBounce, AnimationCurve, EaseInStrong,
        EaseOutStrong, EaseInOutStrong
    }

    public enum LoopType { Restart, Yoyo, YoyoInverse, Incremental }
    public enum PathType { Linear, Curved }

    public static class HOTween
    {
        internal static readonly List<Tweener> Running = new List<Tweener>();

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var tweener = new Tweener(target, duration, parms);
            Running.Add(tweener);
            tweener.Start();
            return tweener;
        }

        public static int Kill(string id) { return Kill(t => t.parms.id == id); }
        public static int Kill(int intId) { return Kill(t => t.parms.intId == intId); }
        public static int Kill(object target) { return Kill(t => t.target == target); }
        public static int Kill() { return Kill(t => true); }

        static int Kill(Func<Tweener, bool> match)
        {
            var killed = Running.Where(match).ToList();
            foreach (var t in killed) t.Kill();
            return killed.Count;
        }
    }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal bool relative;
        internal int loops = 1;
        internal LoopType loopType;
        internal EaseType ease;
        internal float delay;
        internal string id = string.Empty;
        internal int intId = -1;
        internal TweenDelegate.TweenCallback onComplete;
        internal TweenDelegate.TweenCallback onStepComplete;

        public TweenParms Prop(string propName, object endValue) { return Prop(propName, endValue, false); }
        public TweenParms Prop(string propName, object endValue, bool isRelative)
        {
            props.Add(new KeyValuePair<string, object>(propName, endValue));
            // One relative flag serves every property of these parms, so the last Prop call
            // decides it for all of them; in HOTween each property added by Prop keeps its own
            // isRelative setting.
            relative = isRelative;
            return this;
        }
        public TweenParms Loops(int count) { loops = count; return this; }
        public TweenParms Loops(int count, LoopType type) { loops = count; loopType = type; return this; }
        public TweenParms Ease(EaseType type) { ease = type; return this; }
        public TweenParms Delay(float seconds) { delay = seconds; return this; }
        public TweenParms Id(string value) { id = value; return this; }
        public TweenParms IntId(int value) { intId = value; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
        public TweenParms OnStepComplete(TweenDelegate.TweenCallback callback) { onStepComplete = callback; return this; }
    }

    public class Tweener
    {
        internal readonly object target;
        internal readonly TweenParms parms;
        readonly float duration;
        bool killed;
        Runner runner;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
        }

        public bool isComplete { get; private set; }
        public string id { get { return parms.id; } }
        public int intId { get { return parms.intId; } }

        internal void Start()
        {
            runner = Runner.Get();
            runner.StartCoroutine(Run());
        }

        public void Kill()
        {
            killed = true;
            HOTween.Running.Remove(this);
        }

        IEnumerator Run()
        {
            yield return null;
            for (float waited = 0; waited < parms.delay && !killed; waited += Time.deltaTime) yield return null;
            var steps = parms.props.Select(p => Step(p.Key, p.Value)).Where(s => s != null).ToList();
            for (int loop = 0; !killed && (parms.loops < 0 || loop < parms.loops); loop++)
            {
                // Every loop type except Restart runs backwards on odd loops here. In HOTween, an
                // Incremental loop does not reverse: each loop goes on from where the last one
                // ended, adding the full change again.
                bool backwards = parms.loopType != LoopType.Restart && loop % 2 == 1;
                for (float elapsed = 0; !killed; )
                {
                    elapsed += Time.deltaTime;
                    float k = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
                    foreach (var step in steps) step(backwards ? 1 - k : k);
                    if (k >= 1) break;
                    yield return null;
                }
                if (!killed && parms.onStepComplete != null) parms.onStepComplete();
            }
            if (killed) yield break;
            isComplete = true;
            HOTween.Running.Remove(this);
            if (parms.onComplete != null) parms.onComplete();
        }

        /// <summary>The setter of one property at progress k (0..1).</summary>
        Action<float> Step(string name, object end)
        {
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var property = target.GetType().GetProperty(name, any);
            var field = property == null ? target.GetType().GetField(name, any) : null;
            if (property == null && field == null) return null;
            Func<object> get = () => property != null ? property.GetValue(target, null) : field.GetValue(target);
            Action<object> set = v => { if (property != null) property.SetValue(target, v, null); else field.SetValue(target, v); };
            var start = get();
            var path = end as PlugVector3Path;
            if (path != null) return k => set(path.At(k, (Vector3)start));
            if (start is Vector3)
            {
                var from = (Vector3)start;
                var to = parms.relative ? from + (Vector3)end : (Vector3)end;
                return k => set(from + (to - from) * k);
            }
            if (start is Quaternion)
            {
                var from = ((Quaternion)start).eulerAngles;
                var to = end is Quaternion ? ((Quaternion)end).eulerAngles : (Vector3)end;
                if (parms.relative) to += from;
                return k => set(Quaternion.Euler(from + (to - from) * k));
            }
            if (start is Color)
            {
                var from = (Color)start;
                var to = (Color)end;
                return k => set(Color.Lerp(from, to, k));
            }
            var f = Convert.ToSingle(start);
            var t = parms.relative ? f + Convert.ToSingle(end) : Convert.ToSingle(end);
            return k => set(Convert.ChangeType(f + (t - f) * k, start.GetType()));
        }
    }

    internal class Runner : MonoBehaviour
    {
        static Runner instance;
        internal static Runner Get()
        {
            if (instance == null)
            {
                var go = new GameObject("[HOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<Runner>();
            }
            return instance;
        }
    }
}

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }

    public abstract class ABSTweenPlugin { }
}

namespace Holoville.HOTween.Plugins
{
    /// <summary>A path through points, travelled at even speed along its straight segments.</summary>
    public class PlugVector3Path : ABSTweenPlugin
    {
        Vector3[] points;
        readonly bool isRelative;

        public PlugVector3Path(Vector3[] path) : this(path, false, PathType.Linear) { }
        public PlugVector3Path(Vector3[] path, PathType pathType) : this(path, false, pathType) { }
        /// <summary>
        /// The path type is ignored, so a Curved path still runs along straight segments between
        /// the points. In HOTween, a Curved path follows a smooth curve through them.
        /// </summary>
        public PlugVector3Path(Vector3[] path, bool isRelative, PathType pathType)
        {
            points = path;
            this.isRelative = isRelative;
        }

        /// <summary>Joins the last point back to the first.</summary>
        public PlugVector3Path ClosePath()
        {
            if (points.Length > 0)
            {
                Array.Resize(ref points, points.Length + 1);
                points[points.Length - 1] = points[0];
            }
            return this;
        }

        internal Vector3 At(float k, Vector3 start)
        {
            var offset = isRelative ? start : Vector3.zero;
            if (points.Length == 0) return start;
            if (points.Length == 1) return points[0] + offset;
            var lengths = new float[points.Length - 1];
            float total = 0;
            for (int i = 0; i < lengths.Length; i++) total += lengths[i] = Vector3.Distance(points[i], points[i + 1]);
            var d = k * total;
            for (int i = 0; i < lengths.Length; i++)
            {
                if (d <= lengths[i] || i == lengths.Length - 1)
                    return Vector3.Lerp(points[i], points[i + 1], lengths[i] <= 0 ? 1 : d / lengths[i]) + offset;
                d -= lengths[i];
            }
            return points[points.Length - 1] + offset;
        }
    }
}
