/*
 * Flashes a jackpot-coming image by ramping its alpha between 0.3 and 1, reversing direction every
 * second. It returns the object to the pool after seven reversals.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    public class StartJackpotUI : MonoBehaviour {
        const float TIME_SHOW_EFFECT = 1f;
        float startValue = 1f;
        float endValue = 0.3f;
        const int NUMBER_CHANGE_COLOR = 7;
        float duration = 0;
        int number = 0;
        bool isShow = false;
        float t = 0;
        Image imgComingJackpot;
        public StartJackpotUI () {

        }

        public void Show () {
            imgComingJackpot = gameObject.GetComponent<Image> ();
            // Color components use a 0–1 scale, so these values are above full intensity.
            imgComingJackpot.color = new Color (255, 255, 255, 255);
            duration = 0;
            number = 0;
            isShow = true;
        }

        void Update () {
            if (isShow) {
                duration += Time.deltaTime;
                if (number >= NUMBER_CHANGE_COLOR) {
                    // Removal does not return early, so the rest of this frame still runs and sets
                    // the color.
                    ObjectPoolManager.Inst.RemoveEffect (gameObject);
                    isShow = false;
                }

                if (duration >= TIME_SHOW_EFFECT) {
                    number++;
                    duration = 0;
                }
                if (number % 2 == 0) {
                    // The step grows with the time already spent in the current second, so each
                    // ramp speeds up, and t is clamped to the 0.3 to 1 range.
                    t -= Time.deltaTime / (startValue - endValue) * duration;
                    if (t < endValue) {
                        t = endValue;
                    }
                } else {
                    t += Time.deltaTime / (startValue - endValue) * duration;
                    if (t > startValue) {
                        t = startValue;
                    }
                }
                imgComingJackpot.color = new Color (255, 255, 255, t);

            }

        }

    }
}
