/*
 * A short-lived pooled effect. Init moves it onto a target RectTransform and arms a timer, and
 * Update returns it to the object pool 0.5 seconds later.
 */
namespace CytaLor
{
    using UnityEngine;
    using DG.Tweening;

    public class BulletParticleView : MonoBehaviour {

        float time;
        bool isComplete = false;

        void Update()
        {
            if (isComplete)
            {
                time += Time.deltaTime;
                if (time >= 0.5f)
                {
                    isComplete = false;
                    // The timer is cleared before recycling so the pooled instance starts from
                    // zero on its next Init.
                    ResetInfo();
                    Destroy();
                }
            }
        }

        public void Init(RectTransform recTrans)
        {
            this.GetComponent<RectTransform>().position = recTrans.position;
            isComplete = true;
        }

        void ResetInfo()
        {
            time = 0.0f;
            isComplete = false;
        }

        void Destroy()
        {
            ObjectPool.Recycle(this.gameObject);
        }
    }
}
