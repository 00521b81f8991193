/*
 * Tweens the rotation property toward the to angles. ResetToStart sets localEulerAngles to from.
 */
using UnityEngine;

namespace CytaLor
{
	public class TweenRoration : MyTween 
	{
        public Vector3 to;

        protected override void Awake()
		{
			base.Awake ();
			propName = TweenType.rotation.ToString();
		}

		public override void ResetToStart()
		{
			transform.localEulerAngles = from;
		}

        public override object GetTo()
		{
			return to;
		}
	}
}
