/*
 * Pooled explosion effect. Init places it at a target's local position and starts it; Update grows
 * it from zero to 3.2x scale over duration seconds, then resets its timer and returns it to
 * ObjectPool.
 */
using UnityEngine;

namespace CytaLor
{
    public class BoomEffectScript : MonoBehaviour
    {
        public float duration = 0.8f;
        private float time;

        /// <summary>
        /// True while the effect is playing.
        /// </summary>
        private bool isComplete;

        public void Init(RectTransform recTrans)
        {
            this.transform.GetComponent<RectTransform>().localPosition = recTrans.localPosition;
            this.transform.localScale = Vector3.one;
            isComplete = true;
        }

        private void Update()
        {
            if (isComplete)
            {
                time += Time.deltaTime;
                this.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(3.2f, 3.2f, 3.2f), time / duration);
                if (time >= duration)
                {
                    isComplete = false;
                    ResetInfo();
                    Destroy();
                }
            }
        }

        public void ResetInfo()
        {
            isComplete = false;
            // Zeroing time here lets a reused pooled object start its growth from zero.
            time = 0;
        }

        public void Destroy()
        {
            ObjectPool.Recycle(this.gameObject);
        }
    }
}
