/*
 * Flies an effect from one point to another along a quadratic Bézier arc in y with linear x, then
 * returns it to the pool. Show sets the endpoints and control height. Travel time grows with
 * distance at 0.15 s per unit; for example, 10 units take 1.5 s.
 */
using UnityEngine;

namespace ObroTor
{
    public class LuckyEnergyUI : MonoBehaviour {
        const float FACTOR_SPEED = 0.15F;
        Vector3 startPos;
        Vector3 endPos;
        float betweenPos;
        float duration;
        float speed = FACTOR_SPEED;
        float x;
        float y;
        public LuckyEnergyUI () {
            
        }
        public void Show (Vector3 startPos, Vector3 endPos) {
            gameObject.SetActive (true);
            this.startPos = new Vector3 (startPos.x, startPos.y, 0);
            this.endPos = new Vector3 (endPos.x, endPos.y, 0);

            // The control height sits above the midpoint by 20% of the horizontal span; for
            // example, y from 0 to 0 over 10 units gives 2, so the arc peaks at 1.
            betweenPos = (startPos.y + endPos.y) / 2 + Mathf.Abs (endPos.x - startPos.x) * 0.2f;
            gameObject.transform.position = startPos;
            SetSpeed (Vector3.Distance (startPos, endPos));
            duration = 0;
        }

        void Update () {
            duration += Time.deltaTime / speed;
            if (duration >= 1) {
                Detroy ();
                return;
            }
            UpdatePosition (duration);
        }

        void SetSpeed (float distance) {
            speed = distance * FACTOR_SPEED;
        }

        void UpdatePosition (float value) {
            x = Mathf.Lerp (startPos.x, endPos.x, value);
            y = (1 - value) * (1 - value) * startPos.y + 2 * (1 - value) * value * betweenPos + value * value * endPos.y;
            gameObject.transform.position = new Vector3 (x, y, 0);
            // z is forced to zero in local space as well as world space.
            gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0);
        }
        void Detroy () {
            ObjectPoolManager.Inst.RemoveEffect (gameObject);
        }
    }
}
