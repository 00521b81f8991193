/*
 * Drives Transform animations through HOTween and keeps a per-frame countdown list of started
 * effects. Every public PlayTween overload fills in defaults and forwards to the
 * fourteen-parameter version. That version first snaps the Transform property named by the
 * TweenType to a start value, and, when asked, records an EffectData in the shared
 * effectCollection. It then starts a HOTween tween toward endValue, with or without looping.
 * Update walks the same collection each frame, lowering each entry's duration by the frame time
 * and removing one that reaches zero, and KillTween stops tweens by the string or integer id that
 * PlayTween attached.
 */
using UnityEngine;
using Holoville.HOTween;

namespace CytaLor{
	public class TweenManager:MonoBehaviour {
		/// <summary>
		/// The only state PlayTween and Update share: PlayTween adds an EffectData here when
		/// isDestroyAfterComplete is true, and Update reads Count and the indexer and removes
		/// entries by index.
		/// </summary>
		public EffectCollection effectCollection;


		public TweenManager(){
		}

		/// <summary>
		/// Creates a fresh, empty collection and replaces whatever the public field held before.
		/// PlayTween adds to it without a null check when isDestroyAfterComplete is true, so this
		/// must have run before such a call.
		/// </summary>
		public void Awake(){
			effectCollection = new EffectCollection ();
		}

		/// <summary>
		/// Core overload that every other PlayTween forwards to. isRelative is false in every
		/// forwarding overload, so only callers of this one directly get tweens relative to the
		/// current value. endDelay is used only for the EffectData, never for the tween itself.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, float endDelay, 
			Vector3 startValue, object endValue, float duration, 
			float startDelay, Holoville.HOTween.EaseType type, int id, 
			TWEEN_LOOP loop, int countLoop, bool isRelative, string nameGroup, 
			bool isDestroyAfterComplete = true){
			// The enum member name, for example "localScale" from TweenType.localScale. It is the
			// key for GetStartValue and ResetToStart, and the property name handed to HOTween's
			// Prop, so TweenType member names must match the Transform member names exactly.
			string propName = tweenType.ToString ();
			// Writes startValue into the property before the tween starts, so a tween given an
			// explicit start jumps there at call time. For overloads that read the start with
			// GetStartValue, this writes back the value just read and nothing visibly moves.
			ResetToStart (trans, propName, startValue);
			// With false, nothing is recorded and the tween still plays; endDelay then has no
			// effect at all. With true, the entry carries the GameObject, duration, both delays
			// and the loop settings, of which Update only counts down duration.
			if (isDestroyAfterComplete) {
				EffectData effectData = new EffectData (
					                        trans.gameObject, duration, startDelay,
					                        endDelay, loop, countLoop);
				effectCollection.AddEffect (effectData);
			}
			// Any TWEEN_LOOP other than NONE takes this branch and adds Loops. With NONE,
			// countLoop is ignored and the tween runs once.
			if (IsLoop (loop)) {
				// The cast converts by underlying integer value, so each non-NONE TWEEN_LOOP
				// member selects the LoopType with the same number. Renumbering or reordering
				// either enum changes which loop style runs.
				Holoville.HOTween.LoopType loopType = (Holoville.HOTween.LoopType)loop;
				// Id stores nameGroup as HOTween's string id and IntId stores the integer id;
				// these are what the two KillTween overloads match on. A countLoop of -1, which
				// the looping overloads without a count pass, makes HOTween repeat without end.
				HOTween.To (trans, duration, new TweenParms ().Prop (propName, endValue, isRelative)
					.Loops (countLoop, loopType)
					.Ease (type)
					.Delay (startDelay)
					.Id (nameGroup)
					.IntId (id)
				);
			} else {
				// Same chain as the loop branch minus Loops. Forwarders pass string.Empty and -1
				// here when the caller gives no group or id.
				HOTween.To (trans, duration, new TweenParms ().Prop (propName, endValue, isRelative)
					.Ease (type)
					.Delay (startDelay)
					.Id (nameGroup)
					.IntId (id)
				);
			}
		}

		/// <summary>
		/// Simplest form: reads the current property value as the start, then plays a linear,
		/// undelayed, single-run tween with no group or id. Example: a localScale of (1,1,1)
		/// tweened to new Vector3(2,2,2) over 0.5f is written back as (1,1,1), then grows to
		/// (2,2,2) in half a second.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 
				0f, EaseType.Linear, -1, 
				TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);

		}

		/// <summary>
		/// Same as the previous overload except the start is given. The property is set to
		/// startValue immediately, then animated to endValue. Overloads come in such pairs
		/// throughout: one reads the start with GetStartValue, and one takes it as a Vector3 right
		/// after tweenType.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, 
			bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, -1, 
				TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// The nameGroup becomes the tween's string id, so KillTween(string) can stop it together
		/// with every other tween started with the same name. The integer id stays -1.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, string nameGroup,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 
				0f, EaseType.Linear, -1,  
				TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, string nameGroup,
			bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, -1, 
				TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}

		/// <summary>
		/// An int id lets KillTween(int) stop this tween. An integer literal in this position binds
		/// here rather than to the float startDelay overload, because an exact int match beats the
		/// int-to-float conversion; write 1f to get a one-second delay.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, int id,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, id, 
				TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, 
			int id, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, id, 
				TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// startDelay goes to HOTween's Delay, so the tween waits that many seconds before moving.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, startDelay, 
				EaseType.Linear, -1, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// With an explicit start and a delay, the property jumps to startValue at call time and
		/// then holds there for startDelay seconds before the tween moves it.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 
				startDelay, EaseType.Linear, -1, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay, string nameGroup,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, startDelay, 
				EaseType.Linear, -1, TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}

		/// <summary>
		/// Group and delay combined. KillTween with this nameGroup also stops the tween during its
		/// delay, before it has moved.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, 
			float startDelay, string nameGroup, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, startDelay, 
				EaseType.Linear, -1, TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay, int id,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, startDelay, 
				EaseType.Linear, id, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration,  float startDelay, 
			int id, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 
				startDelay, EaseType.Linear, id, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// EaseType chooses HOTween's easing curve; every overload without one passes
		/// EaseType.Linear.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, EaseType type,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, type, -1, 
				TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, EaseType type, 
			bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, type, -1, 
				TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, EaseType type, string nameGroup,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, type, -1, 
				TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}

		/// <summary>
		/// Explicit start, ease and group. Like the other explicit-start forms, the snap to
		/// startValue happens even if the tween is killed by group name before it finishes.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, EaseType type,
			string nameGroup, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, type, -1, 
				TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, EaseType type, int id,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, type, id, 
				TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration,  EaseType type,  
			int id, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, type, id,
				TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// Ease comes before startDelay here. The overloads that also take a nameGroup or id put
		/// startDelay before the ease instead, so the argument order must match the overload meant.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, EaseType type, float startDelay,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, -1, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, EaseType type,
			float startDelay, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, -1, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay, EaseType type, 
			string nameGroup, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, -1, TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			EaseType type, string nameGroup, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, -1, TWEEN_LOOP.NONE, -1, false, nameGroup, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay, EaseType type, int id,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, id, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// Explicit start, delay, ease and id. Only endDelay, loop, countLoop and isRelative stay
		/// at their defaults: 0, NONE, -1 and false.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			EaseType type, int id, bool isDestroyAfterComplete = true){

			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, id, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// Looping without a count passes countLoop -1, so HOTween repeats the tween indefinitely.
		/// Choose a variant with a nameGroup or id when the loop must later be stopped through
		/// KillTween.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, TWEEN_LOOP loop,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, 
				-1, loop, -1, false, string.Empty, isDestroyAfterComplete);

		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, TWEEN_LOOP loop,
			bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0f, EaseType.Linear, 
				-1, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// In nameGroup variants the loop comes before the group name.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, TWEEN_LOOP loop,  string nameGroup,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, 
				-1, loop, -1, false, nameGroup, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, TWEEN_LOOP loop,
			string nameGroup, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, 
				-1, loop, -1, false, nameGroup, isDestroyAfterComplete);
		}

		/// <summary>
		/// In id variants the id comes before the loop, the reverse of the nameGroup variants.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, object endValue, 
			float duration, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, 
				id, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration,
			int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, 
				id, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay, 
			TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay, 
				EaseType.Linear, -1, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay, 
				EaseType.Linear, -1, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// Loop, delay and group with a linear ease. The delay is handed to HOTween's Delay, just
		/// as in the single-run forms.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay,
			TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay, 
				EaseType.Linear, -1, loop, -1, false, nameGroup, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay, 
				EaseType.Linear, -1, loop, -1, false, nameGroup, isDestroyAfterComplete);
		}


		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay, int id,
			TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay, 
				EaseType.Linear, id, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay, 
				EaseType.Linear, id, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, EaseType type,  
			TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0f,
				type, -1, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// Passes an int 0 for startDelay, which converts implicitly to float and means no delay.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, EaseType type, 
			TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0,
				type, -1, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, EaseType type,  
			TWEEN_LOOP loop, string nameGroup,  bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0f,
				type, -1, loop, -1, false, nameGroup, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, EaseType type,
			TWEEN_LOOP loop, string nameGroup, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0,
				type, -1, loop, -1, false, nameGroup, isDestroyAfterComplete);
		}


		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, EaseType type, int id, 
			TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0,
				type, id, loop, -1, false, string.Empty, isDestroyAfterComplete);;
		}
		
		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, EaseType type,
			int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0,
				type, id, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, object endValue, 
			float duration, float startDelay, EaseType type,
			TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, -1, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			EaseType type, TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, -1, loop, -1, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// Reads the start, then combines delay, ease, endless loop and group. Only the id,
		/// endDelay and isRelative stay at defaults.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay,  
			EaseType type,  TWEEN_LOOP loop, 
			string nameGroup, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, -1, loop, -1, false, nameGroup, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			EaseType type, TWEEN_LOOP loop, string nameGroup, 
			bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, -1, loop, -1, false, nameGroup, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay,
			EaseType type, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, id, loop, -1,  false, string.Empty, isDestroyAfterComplete);
		}
		
		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			EaseType type, int id, TWEEN_LOOP loop, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, id, loop, -1,  false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// countLoop goes straight to HOTween's Loops, replacing the endless -1 used by the
		/// variants above. With TWEEN_LOOP.NONE it is ignored, because the non-loop branch never
		/// calls Loops.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, TWEEN_LOOP loop, int countLoop,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0f, EaseType.Linear, 
				-1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, Vector3 startValue, 
			object endValue, float duration, TWEEN_LOOP loop,  int countLoop,  
			bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, 
				-1, loop, countLoop,  false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, TWEEN_LOOP loop,  int countLoop, string nameGroup,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, 
				-1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}


		public void PlayTween(Transform trans, TweenType tweenType, Vector3 startValue, 
			object endValue, float duration, TWEEN_LOOP loop,  int countLoop, string nameGroup,
			bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, 
				-1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}

		/// <summary>
		/// Id before loop and count here, the same order as the endless id variants.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, object endValue, 
			float duration, int id, TWEEN_LOOP loop, int countLoop,
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, 
				id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, Vector3 startValue, 
			object endValue, float duration, int id, TWEEN_LOOP loop,  int countLoop,
			bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0f, startValue, endValue, duration, 0f, EaseType.Linear, 
				id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay, TWEEN_LOOP loop, 
			 int countLoop, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay, 
				EaseType.Linear, -1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// Explicit start, delay and counted loop. The property jumps to startValue now, waits
		/// startDelay, then runs countLoop repeats in the chosen style.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay, 
				EaseType.Linear, -1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}


		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay,
			TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay, 
				EaseType.Linear, -1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			TWEEN_LOOP loop, int countLoop, string nameGroup, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay, 
				EaseType.Linear, -1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}


		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay, int id,
			TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay, 
				EaseType.Linear, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay, 
				EaseType.Linear, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, EaseType type,  
			TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0f,
				type, -1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, EaseType type, 
			TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0,
				type, -1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, EaseType type,  
			TWEEN_LOOP loop, int countLoop, string nameGroup,  bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0f,
				type, -1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}

		/// <summary>
		/// Explicit start with ease, counted loop and group. The group name can stop all repeats at
		/// once through KillTween(string).
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, EaseType type,
			TWEEN_LOOP loop,int countLoop, string nameGroup, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0,
				type, -1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}


		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, EaseType type, int id, 
			TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0,
				type, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);;
		}
		
		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, EaseType type,
			int id, TWEEN_LOOP loop,int countLoop, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, 0,
				type, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}


		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay, EaseType type,
			TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, -1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// Same as the read-start counterpart above, except the given start is written first by
		/// ResetToStart.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			EaseType type, TWEEN_LOOP loop,int countLoop, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, -1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay,  
			EaseType type,  TWEEN_LOOP loop, 
			int countLoop, string nameGroup, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, -1, loop,countLoop,  false, nameGroup, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			EaseType type, TWEEN_LOOP loop, int countLoop,string nameGroup, 
			bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, -1, loop, countLoop, false, nameGroup, isDestroyAfterComplete);
		}

		/// <summary>
		/// Widest read-start variant: only endDelay and isRelative stay fixed, at 0 and false.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			object endValue, float duration, float startDelay,
			EaseType type, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}
		
		/// <summary>
		/// Widest explicit-start variant: it differs from the core overload only in fixing endDelay
		/// at 0 and isRelative at false.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, 
			Vector3 startValue, object endValue, float duration, float startDelay,
			EaseType type, int id, TWEEN_LOOP loop, int countLoop, bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, 0, startValue, endValue, duration, startDelay,
				type, id, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}



		/// <summary>
		/// These last overloads are the only forwarders that pass a non-zero endDelay. It reaches
		/// nothing but the EffectData. Its position right after tweenType keeps them from clashing
		/// with the startDelay variants.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, float endDelay, 
			Vector3 startValue, object endValue, float duration, float startDelay, 
			bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, endDelay, startValue, endValue, duration, startDelay,
				EaseType.Linear, -1, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		public void PlayTween(Transform trans, TweenType tweenType, float endDelay, 
			Vector3 startValue, object endValue, float duration, 
			bool isDestroyAfterComplete = true){
			PlayTween (trans, tweenType, endDelay, startValue, endValue, duration, 0f,
				EaseType.Linear, -1, TWEEN_LOOP.NONE, -1, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// Reads the start like the other object-first forms, and pairs endDelay with a counted
		/// loop.
		/// </summary>
		public void PlayTween(Transform trans, TweenType tweenType, float endDelay, 
			object endValue, float duration, TWEEN_LOOP loop,  int countLoop, 
			bool isDestroyAfterComplete = true){
			Vector3 startValue = GetStartValue (trans, tweenType.ToString ());

			PlayTween (trans, tweenType, endDelay, startValue, endValue, 
				duration, 0f, EaseType.Linear,
				-1, loop, countLoop, false, string.Empty, isDestroyAfterComplete);
		}

		/// <summary>
		/// Kills every HOTween tween whose string id equals groupName, which covers all those
		/// started with that nameGroup. effectCollection is not touched, so their EffectData
		/// entries keep counting down in Update.
		/// </summary>
		public void KillTween(string groupName){
			HOTween.Kill (groupName);
		}

		/// <summary>
		/// Kills tweens by the integer id set through IntId. As with the string form, the recorded
		/// effects stay in effectCollection.
		/// </summary>
		public void KillTween(int id){
			HOTween.Kill (id);
		}

		#region PrivateMethod
		/// <summary>
		/// Only NONE counts as non-looping. Every other member, whatever its value, sends PlayTween
		/// down the Loops branch and through the LoopType cast.
		/// </summary>
		private bool IsLoop(TWEEN_LOOP loop){
			if (loop == TWEEN_LOOP.NONE) {
				return false;
			}else{
				return true;
			}
		}

		/// <summary>
		/// Reads the current value for the four handled names; rotation is read as
		/// localEulerAngles. Any other name returns Vector3.zero. ResetToStart then ignores that
		/// zero because it matches the same four names, so such a tween starts from whatever value
		/// the property already has.
		/// </summary>
		private Vector3 GetStartValue(Transform trans, string propName){
			if (propName.Equals (TweenType.localPosition.ToString ())) {
				return trans.localPosition;
			}else if(propName.Equals(TweenType.localScale.ToString())){
				return trans.localScale;
			}else if(propName.Equals(TweenType.rotation.ToString())){
				return trans.localEulerAngles;
			}else if(propName.Equals(TweenType.position.ToString())){
				return trans.position;
			}

			return Vector3.zero;
		}
		/// <summary>
		/// Uses the same four-way name match as GetStartValue, so the two must change together. A
		/// name handled in only one of them would either skip the write or write a value read from
		/// a different property.
		/// </summary>
		private void ResetToStart(Transform trans, string propName, Vector3 startValue){
			if (propName.Equals (TweenType.localPosition.ToString ())) {
				trans.localPosition = startValue;
			}else if(propName.Equals(TweenType.localScale.ToString())){
				trans.localScale = startValue;
			}else if(propName.Equals(TweenType.rotation.ToString())){
				trans.localEulerAngles = startValue;
			}else if(propName.Equals(TweenType.position.ToString())){
				trans.position = startValue;
			}
		}
		#endregion

		#region Update
		/// <summary>
		/// Counts down each recorded effect by the frame time. Example: an entry whose duration is
		/// 0.5 loses about 0.0167 per frame at 60 frames per second and reaches zero after about 30
		/// frames.
		/// </summary>
		void Update(){
			for (int i = effectCollection.Count - 1; i >= 0; i--) {
				EffectData effectData = effectCollection [i];
				// Only duration is counted down; the delays and loop settings stored with the
				// entry are not read here.
				effectData.duration -= Time.deltaTime;

				if (effectData.duration <= 0) {
					effectCollection.RemoveEffect (i);
					// Returning after a removal ends the pass. At most one effect is removed per
					// frame, and entries at lower indexes are not decremented in that frame.
					return;
				}
			}
		}
		#endregion
	}
}
