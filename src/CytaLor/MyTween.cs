/*
 * Base component for HOTween tweens on its own Transform. Awake converts the inspector loop
 * setting into HOTween loop fields. Subclasses set propName in their own Awake, supply the target
 * through GetTo and the start pose through ResetToStart. PlayTween builds the tween, with or
 * without loops.
 */
using UnityEngine;
using UnityEngine.Events;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace CytaLor
{
	public class MyTween : MonoBehaviour 
	{
		public bool 					playOnAwake = true;
		public string 					nickName;
		public bool 					resetToStart;
		public Vector3 					from;
		public float 					duration;
		public float 					startDelay;
		public bool 					isRelative;
		public EaseType 				type;
		public TWEEN_LOOP 				loop;
		public string 					nameGroup;
		public int 						id;
		public UnityAction 				onFinish;

		/// <summary>
		/// Loop count passed to HOTween, used only when loop is not NONE.
		/// </summary>
		public int 						countLoop = -1;

		protected string 				propName;
		protected bool 					isLoop;
		protected LoopType 				loopType;

		protected virtual void Awake()
		{
			if (loop == TWEEN_LOOP.NONE) {
				isLoop = false;
			} 
			else {
				isLoop = true;
				// The cast maps enums by their underlying integer, so each non-NONE TWEEN_LOOP
				// value must equal the LoopType value it stands for.
				loopType = (LoopType)loop;
			}
		}

		// Use this for initialization
		void Start () 
		{
			if(playOnAwake)
				PlayTween();
		}

		public virtual void PlayTween(UnityAction finishDelegate = null)
		{
			if (finishDelegate != null) {
				onFinish = finishDelegate;
			}
			if (resetToStart) {
				ResetToStart ();
			}

			if (isLoop)
			{
				HOTween.To (transform, duration, new TweenParms ()
					.Prop (propName, GetTo (), isRelative)
					.Loops (countLoop, loopType)
					.Ease (type)
					.Delay (startDelay)
					.OnStepComplete (OnFinish)
					.Id (nameGroup)
					.IntId (id)
				);
			}
			else {
				HOTween.To (transform, duration, new TweenParms ()
					.Prop (propName, GetTo (), isRelative)
					.Ease (type)
					.Delay (startDelay)
					.OnStepComplete (OnFinish)
					.Id (nameGroup)
					.IntId (id)
				);
			}
		}

		public virtual void ResetToStart()
		{
			
		}

		public virtual object GetTo()
		{
			return null;
		}

		/// <summary>
		/// Clearing onFinish after the call makes the callback run once, even on a looping tween
		/// whose every step calls OnFinish.
		/// </summary>
		public virtual void OnFinish()
		{
			if (onFinish != null) {
				onFinish ();
				onFinish = null;
			}
		}
	}
}
