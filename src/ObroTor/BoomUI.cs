/*
 * Counts up frame time after Show resets it, and hands its game object back to the effect pool
 * once timeAnimation seconds have passed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    public class BoomUI : MonoBehaviour
    {
        float timeLife;
        public float timeAnimation = 0;

        public void Show()
        {
            timeLife = 0;
        }

        private void Update()
        {
            timeLife += Time.deltaTime;
            if (timeLife >= timeAnimation)
            {
                Destroy();
            }
        }

        private void Destroy()
        {
            ObjectPoolManager.Inst.RemoveEffect(gameObject);            
        }
    }
}
