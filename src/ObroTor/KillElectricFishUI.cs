/*
 * Shows a kill amount on a child text for 1.5 s, then deactivates itself. ShowEffect finds the
 * child named TextValue on first use and restarts the timer, so showing again while visible
 * extends the display.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ObroTor
{
    public class KillElectricFishUI : MonoBehaviour {

        const float TIME_SHOW_EFFECT = 1.5f;
        float duration = 0;
        bool isShow = false;
        Text textValueKillFish;

        public KillElectricFishUI () {
            
        }

        void  CreateReference () {
            textValueKillFish = MiniDragonUtils.FindChildByName<Text> (gameObject, "TextValue");
        }

        public void ShowEffect (long value) {
            if (textValueKillFish == null)
                CreateReference ();
            duration = 0;
            isShow = true;
            textValueKillFish.text = AppUtils.formatMoney4 (value);
        }

        void Update () {
            if (isShow) {
                duration += Time.deltaTime;
                if (duration >= TIME_SHOW_EFFECT) {
                    // The object is deactivated rather than returned to the pool as the jackpot
                    // effect is.
                    gameObject.SetActive (false);
                    isShow = false;
                }
            }
        }
    }
}
