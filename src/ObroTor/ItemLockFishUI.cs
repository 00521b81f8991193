/*
 * Pulses a lock marker in two alternating phases. Over 0.7 s it shrinks from double size to normal
 * while fading in, then it rests for half that time before repeating.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    public class ItemLockFishUI : MonoBehaviour {
        const float TIME_FRAME = 0.7f;
        float progress;
        bool isScaleTurn;
        float time = TIME_FRAME;
        private void Update () {
            if (!isScaleTurn) {
                progress += (Time.deltaTime / time);
            } else {
                // The rest phase advances twice as fast, lasting 0.35 s, and leaves scale and
                // alpha unchanged.
                progress += (2 * Time.deltaTime / time);
            }

            if (progress >= 1) {
                progress = 0f;
                isScaleTurn = !isScaleTurn;
            }
            if (!isScaleTurn) {
                transform.localScale = Vector3.Lerp (new Vector3 (2, 2, 1), new Vector3 (1, 1, 1), progress);
                GetComponent<Image> ().color = new Color (1f, 1f, 1f, Mathf.Lerp (0f, 1f, progress));
            }
        }
    }
}
