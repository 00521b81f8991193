/*
 * Tweens localScale toward the fixed to vector. When resetToStart is set, the scale is first reset
 * to from.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace CytaLor
{
	public class TweenScale : MyTween
	{
        public Vector3 to;

        protected override void Awake()
		{
			base.Awake ();
			propName = TweenType.localScale.ToString();
		}

		public override void ResetToStart()
		{
			transform.localScale = from;
		}

        public override object GetTo()
		{
			return to;
		}
	}
}
