/*
 * Shows a jackpot amount on a child text for four seconds, then hands the object back to the pool
 * as an effect. The text is found by name on the first ShowEffect, and each call restarts the
 * timer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ObroTor
{
    public class KillJackpotUI : MonoBehaviour {
        const float TIME_SHOW_EFFECT = 4f;
        float duration = 0;
        bool isShow = false;
        Text textValueJackpot;
        public KillJackpotUI () {
            
        }

        void CreateReference () {
            textValueJackpot = MiniDragonUtils.FindChildByName<Text> (gameObject, "TextValueJackpot");
        }
        public void ShowEffect (long value) {
            if (textValueJackpot == null)
                CreateReference ();
            duration = 0;
            isShow = true;
            textValueJackpot.text = AppUtils.formatMoney4 (value);
        }

        void Update () {
            if (isShow) {
                duration += Time.deltaTime;
                if (duration >= TIME_SHOW_EFFECT) {
                    // Clearing isShow after release makes later frames do nothing until the next
                    // ShowEffect.
                    ObjectPoolManager.Inst.RemoveEffect (gameObject);
                    isShow = false;
                }
            }
        }
    }
}
