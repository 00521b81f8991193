/*
 * Controls the on-screen parts of a fish. Setup caches every child Animator and BoxCollider2D, and
 * the other methods switch colliders, animation speeds and the die and hit parameters across those
 * cached arrays. ClearFishUI restores speed, the die flag and image color on every animator and
 * drops the Fish link, so that Setup can run again.
 */
using UnityEngine;
using ObroTor;
using UnityEngine.UI;

namespace ObroTor
{
	public class FishUI : MonoBehaviour {
		private const float TIME_PLAY_FISH_ANIMATION_DIE = 1f;
		private Fish fishLofic;
		public FishProperties fishProperties;
		private Animator[] animators;
		private BoxCollider2D[] colliders;
		private Image imageFish;
		public void Setup(Fish fish){
			fishLofic = fish;
			fishProperties = fish.fishProperties;
			// Setup must run before any other method, since these arrays are filled here.
			animators = GetComponentsInChildren<Animator> ();
			colliders = GetComponentsInChildren<BoxCollider2D>();
			SetAnimationMove ();
			imageFish = MiniDragonUtils.FindChildByName<Image>(this.gameObject, "Fish");
			imageFish.color = Color.white;
		}

		public void ClearFishUI()
		{
			for (int i = 0; i < animators.Length; i++) {
				animators [i].speed = 1;
				animators [i].SetBool ("die", false);
				Image image = animators [i].gameObject.GetComponent<Image>();
				if(image != null)
				{
					image.color = Color.white;
				}
			}
			fishLofic = null;
		}

		public void SetAnimationMove(){
			foreach (BoxCollider2D collider in colliders) {
				collider.enabled = true;
			}
		}

		public void SetAnimationDie(){
			TurnOffCollider ();
			for (int i = 0; i < animators.Length; i++) {
				animators [i].speed = 1;
				animators [i].SetBool ("die", true);
			}
		}

		public void TurnOffCollider(){
			foreach (BoxCollider2D collider in colliders) {
				collider.enabled = false;
			}
		}

		/// <summary>
		/// speed is indexed by each animator's position in the cached array, so it must be at least
		/// as long as the index of the animator named Fish. Effect always runs at 1, and the other
		/// animators are left unchanged.
		/// </summary>
		public void SetSpeedAnimation(float[] speed)
		{
			for (int i = 0; i < animators.Length; i++) {
				if(animators[i].name == "Fish"){
					animators [i].speed =speed[i];
				}
				if(animators[i].name == "Effect"){
					animators [i].speed = 1;
				}
			}
		}
		public void StopAnimation(){
			for (int i = 0; i < animators.Length; i++) {
				animators [i].speed =0;
			}
		}

		public void ChangeFishImageCollision(){
			for (int i = 0; i < animators.Length; i++) {
				// Animators other than Fish and Effect run at double speed, and every animator
				// receives the hit trigger.
				if(animators[i].name != "Fish" && animators[i].name != "Effect"){
					animators[i].speed = 2;	
				}
				animators[i].SetTrigger ("hit");
			}
		}

	}
}
