/*
 * An event banner effect. Show plays a scale tween and starts a light that spins one full turn
 * every duration seconds, and two seconds after Show the banner returns itself to the object pool.
 */
using DG.Tweening;
using UnityEngine;

namespace CytaLor
{
    public class EventGameScript : MonoBehaviour
    {
        bool isShow = false;
        float time;
        public float duration;
        float progress;

        public TweenScale tweenScale;

        public RectTransform lightRect;

        public void Show()
        {
            isShow = true;
            time = 0;
            tweenScale.PlayTween(null);
        }

        void Update()
        {
            if (isShow)
            {
                time += Time.deltaTime;
                if (time >= 2f)
                {
                    ObjectPool.Recycle(this.gameObject);
                    isShow = false;
                }
                // progress is not reset in Show, so a reused instance continues its spin from
                // where it stopped. Once progress passes 1 it resets to 0 for the next turn.
                if (progress <= 1f)
                {
                    progress += Time.deltaTime / duration;
                    lightRect.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, 0), new Vector3(0, 0, 360), progress));
                }
                else
                {
                    progress = 0;
                }
            }
        }
    }
}
