/*
 * Places a net effect at a position and plays the animator state that matches the firing gun.
 * DestroySnare returns the object to the pool and drops the cached Animator.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    public class SnareUI : MonoBehaviour {
        Animator animationSnare;

        public void Init (Vector3 rTrans, int gunId) {
            transform.localScale = Vector3.one;
            GetComponent<RectTransform> ().position = rTrans;
            PlayAnimationSnare (gunId);
        }

        private void PlayAnimationSnare (int gunId) {
            // The Animator is cached on first use and cleared in DestroySnare, so a reused object
            // fetches it again.
            if (animationSnare == null)
                animationSnare = GetComponent<Animator> ();
            if (gunId == CONFIG.GUN_ID_1) {
                animationSnare.Play ("AnimationNet");
            } else if (gunId == 2) {
                animationSnare.Play ("AnimationNet2");
            } else if (gunId == 3) {
                animationSnare.Play ("AnimationNet3");
            } else if (gunId == 4) {
                animationSnare.Play ("AnimationNet4");
            } else if (gunId == 5) {
                animationSnare.Play ("AnimationNet5");
            } else if (gunId == 6) {
                animationSnare.Play ("AnimationNet6");
            } else if (gunId == 7) {
                animationSnare.Play ("AnimationGun7");
            } else if (gunId == 8) {
                animationSnare.Play ("AnimationGun8");
            } else if (gunId == 9) {
                // A gun id outside those listed plays nothing and leaves the animator as it was.
                animationSnare.Play ("AnimationGun9");
            }
        }

        public void DestroySnare () {
            animationSnare = null;
            ObjectPoolManager.Inst.RemoveEffect (gameObject);
        }
    }
}
