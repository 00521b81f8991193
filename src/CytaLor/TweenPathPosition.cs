/*
 * Tweens localPosition through the waypoints in points instead of to a single target. GetTo builds
 * a new HOTween Vector3 path on every PlayTween, closed back to its start when isClosed is set.
 * isRelative applies both to the path and to the property. ResetToStart jumps the position to
 * from.
 */
using UnityEngine;
using Holoville.HOTween.Plugins;
using Holoville.HOTween;

namespace CytaLor
{
    public class TweenPathPosition : MyTween
    {
        public bool isClosed;

        public PathType pathType;
        public Vector3[] points;

        protected override void Awake()
        {
            base.Awake();
            propName = TweenType.localPosition.ToString();
        }

        public override void ResetToStart()
        {
            transform.localPosition = from;
        }

        public PlugVector3Path MakePlugVector3Path()
        {
            PlugVector3Path result = new PlugVector3Path(points, isRelative, pathType);
            if (isClosed)
            {
                result.ClosePath();
            }
            return result;
        }

        public override object GetTo()
        {
            return MakePlugVector3Path();
        }
    }
}
