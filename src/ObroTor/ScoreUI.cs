/*
 * Pops a score number at a world position. Over 0.8 s it grows from half to one and a half times
 * its size while drifting upward, then it goes back to the pool.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ObroTor
{
    public class ScoreUI : MonoBehaviour {
        const float TIME_SCALE_SCORE = 0.8f;
        Text content;
        bool isComplete = false;
        float time;
        private void Awake () {
            content = GetComponent<Text> ();
        }

        public void Show (Vector3 pos, long value) {
            gameObject.SetActive (true);
            // Here isComplete means the animation is running, and Update clears it when the
            // animation is done.
            transform.localScale = Vector3.one;
            isComplete = true;
            time = 0;
            content.text = AppUtils.formatMoney4 (value);
            transform.position = pos;
        }

        private void Update () {
            if (isComplete) {
                time += Time.deltaTime / TIME_SCALE_SCORE;
                transform.localScale = Vector3.Lerp (new Vector3 (0.5f, 0.5f, 0.5f), new Vector3 (1.5f, 1.5f, 1.5f), time);
                // Moves the object up one unit per second in its own space.
                gameObject.GetComponent<RectTransform> ().Translate (Vector2.up * Time.deltaTime);
                if (time >= 1) {
                    isComplete = false;
                    Destroy ();
                }
            }
        }

        void Destroy () {
            ObjectPoolManager.Inst.RemoveEffect (gameObject);
        }
    }
}
