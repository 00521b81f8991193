/*
 * Shows a score or jackpot amount on a badge that swings between +40 and -40 degrees, then hides
 * itself. Each entry point sets the text, cancels any running swing, resets the shared progress
 * value and starts a coroutine. Reset cancels the swing and hides the badge.
 */
namespace CytaLor
{

    using UnityEngine;
    using System.Collections;
    using DG.Tweening;
    using UnityEngine.UI;
    using System.Collections.Generic;

    public class HightScoreView : MonoBehaviour
    {
        public Text score;
        public RectTransform rectrans;
        float progress;
        /// <summary>
        /// Seconds per swing leg, from one side to the other.
        /// </summary>
        public float duration;

        public void OnShowHideScore(long value)
        {
            score.text = AppUtils.formatMoneyEffect(value);
            StopAllCoroutines();
            progress = 0;
            // The object is activated first because a coroutine cannot start on an inactive
            // GameObject.
            if (!gameObject.activeInHierarchy)
            {
                gameObject.SetActive(true);
            }
            StartCoroutine(AnimationRotation());
        }

        /// <summary>
        /// Three legs: 40 to -40, back to 40, then to -40 again. progress runs from 0 to 3 and each
        /// leg uses the part past its whole number. For example, a duration of 0.4 gives about 1.2
        /// seconds before the badge hides.
        /// </summary>
        IEnumerator AnimationRotation()
        {
            while (progress < 3f)
            {
                if (progress < 1f)
                {
                    progress += Time.deltaTime / duration;
                    rectrans.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, 40), new Vector3(0, 0, -40), progress));
                    yield return null;
                }
                else if (1f < progress && progress < 2f)
                {
                    progress += Time.deltaTime / duration;
                    rectrans.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, -40), new Vector3(0, 0, 40), (progress - 1)));
                    yield return null;
                }
                else
                {
                    progress += Time.deltaTime / duration;
                    rectrans.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, 40), new Vector3(0, 0, -40), (progress - 2)));
                    yield return null;
                }
            }
            gameObject.SetActive(false);
        }

        public void OnShowHideScoreJackpot(long value)
        {
            score.text = AppUtils.formatMoneyEffect(value);
            StopAllCoroutines();
            progress = 0;
            if (!gameObject.activeInHierarchy)
            {
                gameObject.SetActive(true);
            }
            StartCoroutine(AnimationRotationJackpotTurn());
        }

        /// <summary>
        /// Seven rounds, each with two legs (40 to -40 and back), with progress reset between
        /// rounds. With a duration of 0.5 this lasts roughly 7 seconds.
        /// </summary>
        IEnumerator AnimationRotationJackpotTurn()
        {
            int i = 0;
            while (i < 7)
            {
                while (progress < 2f)
                {
                    if (progress < 1f)
                    {
                        progress += Time.deltaTime / duration;
                        rectrans.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, 40), new Vector3(0, 0, -40), progress));
                        yield return new WaitForEndOfFrame();
                    }
                    else
                    {
                        progress += Time.deltaTime / duration;
                        rectrans.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, -40), new Vector3(0, 0, 40), (progress - 1)));
                        yield return new WaitForEndOfFrame();
                    }
                }
                i++;
                progress = 0;
                yield return new WaitForEndOfFrame();
            }
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Stops any swing and hides the badge at once, whatever pose it is in.
        /// </summary>
        public void Reset()
        {
            StopAllCoroutines();
            this.gameObject.SetActive(false);
        }
    }
}
