/*
 * Shows Lucky Wild's big-win or jackpot effect: both entry points share Show, which writes the
 * prize with digit grouping, activates the effect and hands it to Utils.MoveNHide with its current
 * local position and ShowSeconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MiniGame.LuckyWild
{
    /// <summary>Lucky Wild's win effects: the big win and the jackpot, each with its amount, hidden after a while.</summary>
    public class EffectManager : BSingleton<EffectManager>
    {
        public GameObject EffectBigWin;
        public Text TxtBigWin;
        public GameObject EffectJackpot;
        public Text TxtJackpot;
        public float ShowSeconds = 3;

        public void ShowEffectBigWin(long prize)
        {
            Show(EffectBigWin, TxtBigWin, prize);
        }

        public void ShowEffectJackpot(long prize)
        {
            Show(EffectJackpot, TxtJackpot, prize);
        }

        private void Show(GameObject effect, Text text, long prize)
        {
            // The amount is written even when the effect object is missing.
            if (text != null) text.text = Utils.NumberGroup(prize);
            if (effect == null) return;
            effect.SetActive(true);
            StartCoroutine(Utils.MoveNHide(effect.transform, effect.transform.localPosition, ShowSeconds));
        }
    }
}
