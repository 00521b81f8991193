/*
 * Wraps HOTween so callers can tween a Transform's position, local position, local scale or
 * rotation through one shared object reached via TweenManager.Instance. The PlayTween overloads
 * fill in defaults and forward to the full fourteen-parameter PlayTween. That full form snaps the
 * transform to a start value, optionally records an EffectData in the shared EffectCollection, and
 * starts a HOTween tween tagged with a string group and an integer id. Overloads without a
 * startValue read the current value with GetStartValue, so the snap leaves the transform where it
 * is. KillTween stops tweens by those same two tags.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;

namespace ObroTor
{
    /// <summary>
    /// Implements IMyTween. Running tweens are held by HOTween, which addresses them by the tags
    /// set in PlayTween. This class keeps only the singleton and the shared effectCollection.
    /// </summary>
    public class TweenManager : IMyTween
    {
        /// <summary>
        /// Built once by the static field initializer. It is a plain class rather than a component,
        /// so it is not attached to any GameObject.
        /// </summary>
        static TweenManager _inst = new TweenManager();
		/// <summary>
		/// Handed to the TweenTime singleton through SetUp. It can be assigned from outside; if it
		/// is still null, the full PlayTween creates it, so it is non-null after the first tween
		/// played through that method.
		/// </summary>
		public EffectCollection effectCollection;

        /// <summary>
        /// Returns the single instance created by the static initializer. The runtime runs that
        /// initializer once, so this needs no lazy creation or locking.
        /// </summary>
        public static TweenManager Instance
        {
            get
            {
                return _inst;
            }
        }

		/// ==================================================================================================================================
		/// startValue : start Value
		/// endValue : end Value
		/// duration : Time
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, float endDelay, Vector3 startValue, object endValue, float duration, float startDelay, EASE_TYPE easeType, int id, TWEEN_LOOP loop, int countLoop, bool isRelative, string nameGroup, bool isDestroyAfterComplete = true)
		{
			// Full form that the other working overloads forward to. endDelay is stored only in
			// the EffectData and never reaches HOTween. isRelative makes HOTween treat endValue as
			// an offset from the value at tween start, but every overload passes false. The
			// collection is created here on first use, so SetUp and AddEffect below always receive
			// a non-null instance.
			if (effectCollection == null) effectCollection = new EffectCollection ();
			// Called on each play, before any EffectData is added. It passes this manager and the
			// same collection instance each time, unless effectCollection was replaced from
			// outside.
			Singleton<TweenTime>.Instance.SetUp (this, effectCollection);

			// Converts the project's EASE_TYPE into HOTween's EaseType through SwitchTween before
			// the tween parameters are built.
			EaseType hotweenEaseType = SwitchTween.SwitchEaseType (easeType);
			// HOTween's Prop addresses the tweened member by name, so TWEEN_TYPE member names
			// double as Transform property names. For example, TWEEN_TYPE.localScale becomes the
			// string "localScale" and HOTween animates trans.localScale. Renaming an enum member
			// changes which property is tweened.
			String hotweenType = tweenType.ToString ();

			// Snaps the transform to startValue at call time, so HOTween reads that value as the
			// origin. This happens even when startDelay is set, so the object waits at startValue
			// during the delay. When GetStartValue supplied startValue, this writes back the
			// current value and changes nothing.
			ResetToStart (trans, tweenType, startValue);

			// When isDestroyAfterComplete is false, no EffectData is recorded for this call, and
			// the collection gains no entry for this GameObject.
			if (isDestroyAfterComplete) {
				// Records the GameObject with the same duration, startDelay, loop mode and loop
				// count given to HOTween. It also stores endDelay, which HOTween never sees.
				EffectData effData = new EffectData (trans.gameObject, duration, startDelay, endDelay, loop, countLoop);
				effectCollection.AddEffect (effData);
			}

			// Only looping tweens get a Loops setting. With TWEEN_LOOP.NONE, countLoop is ignored
			// here and HOTween plays the tween once.
			if (IsLoop (loop)) {
				// This is a numeric enum cast. It relies on each non-NONE TWEEN_LOOP member having
				// the same underlying value as the HOTween LoopType it stands for.
				LoopType loopType = (LoopType)loop;

				// Overloads that take no countLoop pass -1, which HOTween reads as endless
				// looping, so those looping tweens repeat until killed. Id and IntId tag the tween
				// so that KillTween(string) and KillTween(int) can find it.
				HOTween.To (trans, duration, new TweenParms ()
					.Prop (hotweenType, endValue, isRelative)
					.Loops (countLoop, loopType)
					.Ease (hotweenEaseType)
					.Delay (startDelay)
					.Id (nameGroup)
					.IntId (id));
			}   
			else
			{
				// Uses the same property, ease, delay and tags as the looping branch but makes no
				// Loops call, so HOTween runs the tween a single time.
				HOTween.To (trans, duration, new TweenParms ()
					.Prop (hotweenType, endValue, isRelative)
					.Ease (hotweenEaseType)
					.Delay (startDelay)
					.Id (nameGroup)
					.IntId (id));
			}              
		}

		/// <summary>
		/// Shortest form: starts from the transform's current value with no delay, linear easing
		/// and no loop. It uses the default tags -1 and string.Empty, which it shares with every
		/// other untagged tween.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, bool isDestroyAfterComplete = true)
		{
			// Read before the full form runs ResetToStart, so that the snap changes nothing and
			// the tween continues from wherever the transform is now.
			Vector3 startValue = GetStartValue (trans, tweenType);
			// Arguments passed after startValue and endValue: endDelay 0, startDelay 0, LINEAR, id
			// -1, NONE, countLoop -1, isRelative false, and an empty group. The other overloads
			// vary only the slots they expose.
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// Overloads that take startValue snap the transform there first. For example, on
		/// localPosition, startValue (0,0,0) with endValue (0,5,0) jumps the object to its parent's
		/// origin and then moves it up 5 units over the duration.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}
		/// <summary>
		/// nameGroup variants tag the tween for KillTween(string). Several tweens can share one
		/// name and are then killed together.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType,  object endValue, float duration, string nameGroup, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType,  Vector3 startValue, 	object endValue, float duration, string nameGroup, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}
		/// <summary>
		/// int id variants tag the tween for KillTween(int). An integer literal right after
		/// duration binds to this overload rather than to the float startDelay one, because int to
		/// int is an exact match. For a two-second delay, write 2f.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, int id, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, id, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType,  Vector3 startValue, 	object endValue, float duration, int id, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, id, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}
		/// <summary>
		/// startDelay variants make HOTween wait that many seconds before interpolating. The same
		/// value is stored in the EffectData.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, -1, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}
		/// <summary>
		/// The snap to startValue happens immediately, not after startDelay. The object therefore
		/// shows startValue for the whole delay.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType,  Vector3 startValue, 	object endValue, float duration, float startDelay, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, -1, TWEEN_LOOP.NONE, -1, false,  string.Empty, isDestroyAfterComplete);
		}
		/// <summary>
		/// Combines a start delay with a group name, so a delayed tween can still be cancelled by
		/// KillTween(string) before it begins.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, string nameGroup, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, -1, TWEEN_LOOP.NONE,-1, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, string nameGroup, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, -1, TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}
		/// <summary>
		/// Combines a start delay with an integer tag, so KillTween(int) can cancel the tween
		/// during its delay.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, int id, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, id, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, int id, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, id, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}
		/// <summary>
		/// EASE_TYPE variants choose the easing curve; overloads without one use EASE_TYPE.LINEAR.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE easeType, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, -1, TWEEN_LOOP.NONE,-1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, EASE_TYPE easeType, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, -1, TWEEN_LOOP.NONE,-1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE easeType, string nameGroup, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, -1, TWEEN_LOOP.NONE,-1, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, EASE_TYPE easeType, string nameGroup, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, -1, TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE easeType, int id, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, id, TWEEN_LOOP.NONE,-1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, EASE_TYPE easeType, int id, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, id, TWEEN_LOOP.NONE,-1, false, string.Empty, isDestroyAfterComplete);
		}
		/// <summary>
		/// Here easeType comes before startDelay, while the nameGroup and id variants just below
		/// take startDelay first. Argument order decides which overload a call compiles against.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE easeType, float startDelay, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, -1, TWEEN_LOOP.NONE,-1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, EASE_TYPE easeType, float startDelay, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, -1, TWEEN_LOOP.NONE,-1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE easeType, string nameGroup, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, -1, TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, EASE_TYPE easeType, string nameGroup, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, -1, TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE easeType, int id, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, id, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, EASE_TYPE easeType, int id, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, id, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}


        #region --- Play Tween co Point
		/// <summary>
		/// Looping variants without countLoop pass -1. As a result, any looping mode chosen here
		/// repeats until the tween is killed, while TWEEN_LOOP.NONE still plays once.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, loop, -1, false,  string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, loop,-1, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, loop, -1, false, nameGroup, isDestroyAfterComplete);
		}
		/// <summary>
		/// The id comes before loop in these variants. Killing by that id is how such an endless
		/// loop is stopped.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration,  int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, id, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, id, loop, -1,false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, -1, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, -1, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, -1, loop, -1, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR,-1, loop,-1, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, id, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, id, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE easeType, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, -1, loop,-1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, EASE_TYPE easeType, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, -1, loop,-1, false, string.Empty, isDestroyAfterComplete);
		}
		/// <summary>
		/// Takes HOTween's own EaseType and casts it to EASE_TYPE, which SwitchEaseType then maps
		/// back. The cast keeps only the underlying number, so it relies on the two enums sharing
		/// values.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EaseType type, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0,  startValue, endValue, duration, 0f, (EASE_TYPE)type, -1, loop,-1, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, EASE_TYPE easeType, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, -1, loop, -1, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE easeType, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, id, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, EASE_TYPE easeType, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, id, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE easeType, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, -1, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, EASE_TYPE easeType, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, -1, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE easeType, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, -1, loop, -1, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, EASE_TYPE easeType, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, -1, loop, -1, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE easeType, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, id, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, EASE_TYPE easeType, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, id, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}
		#endregion

		#region --- Play Tween co Point + countLoop
		/// <summary>
		/// countLoop variants pass the repeat count through to HOTween. For example, countLoop 3
		/// with a looping mode reaches Loops(3, ...). The same call with TWEEN_LOOP.NONE takes the
		/// non-looping branch, and the 3 is kept only in the EffectData.
		/// </summary>
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, object endValue, float duration, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, loop, countLoop, false,  string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, object endValue, float duration, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, object endValue, float duration, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		/// <summary>
		/// Adds a start delay to a counted loop. HOTween applies Delay before the loop cycles
		/// begin.
		/// </summary>
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, -1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, -1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, -1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, -1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		/// <summary>
		/// Counted loop with a chosen ease curve. HOTween applies the ease to each cycle.
		/// </summary>
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE easeType, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, -1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, EASE_TYPE easeType, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, -1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE easeType, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, -1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, EASE_TYPE easeType, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, -1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE easeType, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, EASE_TYPE easeType, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, 0f, easeType, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE easeType, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, -1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, EASE_TYPE easeType, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, -1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE easeType, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, -1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, EASE_TYPE easeType, TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, -1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, object endValue, float duration, float startDelay, EASE_TYPE easeType, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		public void PlayTween(Transform trans,  TWEEN_TYPE tweenType, Vector3 startValue, 	object endValue, float duration, float startDelay, EASE_TYPE easeType, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans,  tweenType, 0, startValue, endValue, duration, startDelay, easeType, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}

		#endregion 

		/// <summary>
		/// The endDelay overloads are the only ones that pass a non-zero endDelay. It goes into the
		/// EffectData alone and does not lengthen the HOTween tween.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, float endDelay, Vector3 startValue, 	object endValue, float duration, float startDelay, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans, tweenType, endDelay, startValue, endValue, duration, startDelay, EASE_TYPE.LINEAR, -1, TWEEN_LOOP.NONE,-1, false, string.Empty, isDestroyAfterComplete);	
		}
		/// <summary>
		/// Same as above without a start delay: the tween begins at once from startValue, and
		/// endDelay is only recorded.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, float endDelay, Vector3 startValue, object endValue, float duration, bool isDestroyAfterComplete = true)
		{
			PlayTween (trans, tweenType, endDelay, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, TWEEN_LOOP.NONE,-1, false, string.Empty, isDestroyAfterComplete);	
		}
		/// <summary>
		/// Starts from the current value and exposes loop and countLoop together with endDelay. The
		/// easing is linear and there are no tags.
		/// </summary>
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, float endDelay, object endValue, float duration, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true)
		{
			Vector3 startValue = GetStartValue (trans, tweenType);
			PlayTween (trans,  tweenType, endDelay, startValue, endValue, duration, 0f, EASE_TYPE.LINEAR, -1, loop, countLoop, false,  string.Empty, isDestroyAfterComplete);
		}


        /// <summary>
        /// Kills every HOTween tween whose string id equals groupName, meaning all tweens started
        /// with that nameGroup. Tweens started without a group carry string.Empty as their id. Any
        /// EffectData recorded for those tweens is not touched here.
        /// </summary>
        public void KillTween(String groupName)
        {
            HOTween.Kill(groupName);
        }
        /// <summary>
        /// Kills tweens whose IntId equals id. Overloads without an id tag with -1, so that value
        /// reaches all of those tweens.
        /// </summary>
        public void KillTween(int id)
        {
            HOTween.Kill(id);
        }

		/// --- PRIVATE METHOD
		bool IsLoop(TWEEN_LOOP loop)
		{
			// Any member other than NONE counts as looping. PlayTween uses this test to decide
			// whether to add a Loops setting.
			if (loop == TWEEN_LOOP.NONE) {
				return false;
			}
			return true;
		}
		/// <summary>
		/// Reads the current value of the member that the TWEEN_TYPE names, so ResetToStart can
		/// write it back unchanged. rotation is read as localEulerAngles, the same form
		/// ResetToStart writes. Any other TWEEN_TYPE yields Vector3.zero, which ResetToStart then
		/// ignores.
		/// </summary>
		Vector3 GetStartValue(Transform trans, TWEEN_TYPE currentType)
		{
			if (currentType == TWEEN_TYPE.localPosition) {
				return trans.localPosition;
			}
			else if (currentType == TWEEN_TYPE.localScale) {
				return trans.localScale;
			}
			else if (currentType == TWEEN_TYPE.rotation) {
				return trans.localEulerAngles;
			}
			else if (currentType == TWEEN_TYPE.position) {
				return trans.position;
			}
			return Vector3.zero;
		}
		/// <summary>
		/// Counterpart of GetStartValue: writes startValue into the same member for the same four
		/// TWEEN_TYPE values. For any other type it leaves the transform alone, so that type is
		/// tweened from its current value.
		/// </summary>
		void ResetToStart(Transform trans, TWEEN_TYPE currentType, Vector3 startValue)
		{
			if (currentType == TWEEN_TYPE.localPosition) {
				trans.localPosition = startValue;
			}
			else if (currentType == TWEEN_TYPE.localScale) {
				trans.localScale = startValue;
			}
			else if (currentType == TWEEN_TYPE.rotation) {
				// Applied as local Euler angles in degrees. For example, (0, 90, 0) turns the
				// object a quarter turn about its parent's Y axis.
				trans.localEulerAngles = startValue;
			}
			else if (currentType == TWEEN_TYPE.position) {
				// position is in world space, unlike localPosition above, so the object lands at
				// the given point whatever its parent's offset.
				trans.position = startValue;
			}
		}

		#region --- NOT USE
		
		public void PlayTween(Transform trans, TWEEN_TYPE tweenType, object endValue, float duration, EASE_TYPE type, TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true)
		{
		}

		/// <summary>
		/// Explicit IMyTween implementation, reachable only through an IMyTween reference. It
		/// applies the same NONE test as the private IsLoop.
		/// </summary>
		bool IMyTween.IsLoop(TWEEN_LOOP loop)
		{
			if (loop == TWEEN_LOOP.NONE) {
				return false;
			}
			return true;
		}

		#endregion
    }
}
