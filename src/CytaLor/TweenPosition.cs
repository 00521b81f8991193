/*
 * Tweens localPosition toward the fixed to vector. When resetToStart is set, the position first
 * jumps to from.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace CytaLor
{
	public class TweenPosition : MyTween 
	{
		public Vector3 to;

		protected override void Awake()
		{
			base.Awake ();
			propName = TweenType.localPosition.ToString();
		}

		public override void ResetToStart()
		{
			transform.localPosition = from;
		}

		public override object GetTo()
		{
			return to;
		}
	}
}
