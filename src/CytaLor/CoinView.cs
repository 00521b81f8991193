/*
 * A pooled coin effect. Once Init arms it, it returns itself to the object pool after 2.5 seconds
 * of being active; Init does nothing else.
 */
namespace CytaLor
{
    using UnityEngine;
    using DG.Tweening;
    using UnityEngine.UI;

    public class CoinView : MonoBehaviour
    {
        bool isComplete;
        float time;

        public void Init(Vector3 trans, int index, float delay)
        {
            isComplete = true;
        }

        void Update()
        {
            // Time accumulates only while the object is active in the hierarchy.
            if (this.gameObject.activeInHierarchy && isComplete)
            {
                time += Time.deltaTime;
                if (time >= 2.5f)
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
            time = 0;
        }

        public void Destroy()
        {
            ObjectPool.Recycle(this.gameObject);
        }
    }
}
