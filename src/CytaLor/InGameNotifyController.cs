/*
 * Builds colour-tagged, localized ticker messages about in-game wins, jackpots and free-fish
 * rooms, and shows them one at a time on labelNotify. A message is shown at once only when nothing
 * is playing and nothing is waiting; otherwise it joins listNotify, which keeps the newest ten.
 * ShowNotify slides the label from the start position to the end position and starts HideNotify.
 * After six seconds HideNotify shows the next queued message or calls StopNotify.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Lean;

namespace CytaLor
{
    public class InGameNotifyController : GlobalNotifyController
    {
        public Image diamond;

        /// <summary>
        /// First-in, first-out queue of rich-text messages waiting to be shown.
        /// </summary>
        public List<string> listNotify = new List<string>();
        /// <summary>
        /// True from ShowNotify until the wait in its HideNotify ends; while it is true, new
        /// messages are queued.
        /// </summary>
        private bool isPlay = false;

        public override void ShowInGame(int baseRoomMoney, int rewardMoney, string nameUser, NOTIFICATION_TYPE type)
        {
            StringBuilder sb = new StringBuilder();

            // ConvertNameNormalToMoney turns the room stake into a localization key, which is then
            // translated.
            string money = LeanLocalization.GetTranslationText(AppUtils.ConvertNameNormalToMoney(baseRoomMoney));
            if (type == NOTIFICATION_TYPE.BIG_FISH)
            {
                sb.Append("<color=#6AFFB2FF>[").Append(money).Append("]</color> <color=#EEF426FF>").Append(nameUser).Append(" </color> ").Append(LeanLocalization.GetTranslationText("WIN")).Append(" ")
                .Append("<color=#EEF426FF>").Append(AppUtils.formatMoney4(rewardMoney)).Append("</color>");
            }
            else if (type == NOTIFICATION_TYPE.TAKE_JACKPOT)
            {
                sb.Append("<color=#6AFFB2FF>[").Append(money).Append("]</color> <color=#EEF426FF>").Append(nameUser).Append(" </color> <color=#FF0000FF>").Append(LeanLocalization.GetTranslationText("TAKE_JACKPOT")).Append("</color> ")
                .Append("<color=#EEF426FF>").Append(AppUtils.formatMoney4(rewardMoney)).Append("</color>");
            }
            else if (type == NOTIFICATION_TYPE.END_SPECIAL_TURN)
            {
                sb.Append("<color=#6AFFB2FF>[").Append(money).Append("]</color> <color=#EEF426FF>").Append(nameUser).Append(" </color> ").Append(LeanLocalization.GetTranslationText("WIN")).Append(" <color=#6AFFB2FF>").Append(LeanLocalization.GetTranslationText("FREE_FISH").ToUpper()).Append("</color> ")
                .Append("<color=#EEF426FF>").Append(AppUtils.formatMoney4(rewardMoney)).Append("</color>");
            }

            if (listNotify.Count == 0 && !isPlay)
            {
                string str = sb.ToString();
                // A type not handled above leaves the builder empty, so this length check drops
                // the message instead of showing a blank ticker.
                if (str == null || str.Length < 5)
                {
                    return;
                }
                this.labelNotify.text = str;
                ShowNotify();
            }
            else
            {
                listNotify.Add(sb.ToString());
                // Past ten entries the oldest is discarded; for example, an eleventh message
                // pushes out the one at index 0.
                if (listNotify.Count > 10)
                {
                    listNotify.RemoveAt(0);
                }
            }
        }

        public override void ShowInGame(int baseRoomMoney, long roomId)
        {
            StringBuilder sb = new StringBuilder();

            string money = LeanLocalization.GetTranslationText(AppUtils.ConvertNameNormalToMoney(baseRoomMoney));
            // Room announcement in the form [stake(#roomId)] IS_NOW FREE_FISH, with each word part
            // localized.
            sb.Append("<color=#6AFFB2FF>[").Append(money).Append("(#").Append(roomId).Append(")]</color> ").Append(LeanLocalization.GetTranslationText("IS_NOW")).Append("<color=#EEF426FF> ").Append(LeanLocalization.GetTranslationText("FREE_FISH").ToUpper()).Append("</color>");

            if (listNotify.Count == 0 && !isPlay)
            {
                this.labelNotify.text = sb.ToString();
                ShowNotify();
            }
            else
            {
                listNotify.Add(sb.ToString());
                if (listNotify.Count > 10)
                {
                    listNotify.RemoveAt(0);
                }
            }
        }

        IEnumerator HideNotify(float timeExist)
        {
            yield return new WaitForSeconds(timeExist);
            isPlay = false;
            if (listNotify.Count > 0)
            {
                // Messages are taken from the front, so they appear in the order they arrived.
                this.labelNotify.text = listNotify[0];
                listNotify.RemoveAt(0);
                ShowNotify();
            }
            else
            {
                StopNotify();
            }
        }

        private void ShowNotify()
        {
            isPlay = true;
            content.SetActive(true);

            Config config = Config.GetInstance(null);

            // The label is reset to the start X each time; both positions go through
            // GetPositonFollowScale with the shared Y.
            this.labelNotify.transform.localPosition = AppUtils.GetPositonFollowScale(config.INGAME_NOTIFY_START_POS_X, config.GLOBAL_NOTIFY_POS_Y);
            Vector3 vectorEndPos = AppUtils.GetPositonFollowScale(config.INGAME_NOTIFY_END_POS_X, config.GLOBAL_NOTIFY_POS_Y);

            this.effectManager.tweenManager.PlayTween(this.labelNotify.transform, TweenType.localPosition, vectorEndPos, 6, nameGroup, false);

            // The diamond sits just right of the text: for a text 300 units wide and an icon 40
            // wide, its X is 300 + 20 - 10 = 310.
            this.diamond.transform.localPosition = new Vector3(this.labelNotify.preferredWidth + this.diamond.rectTransform.sizeDelta.x / 2 - 10, 0, 0);

            // Messages that contain the translated IS_NOW text are the free-fish room
            // announcements, and these show no diamond.
            if(this.labelNotify.text.Contains(LeanLocalization.GetTranslationText("IS_NOW")))
            {
                this.diamond.gameObject.SetActive(false);
            }
            else
            {
                this.diamond.gameObject.SetActive(true);
            }

            // Six seconds, the same value that is given to the slide tween above.
            StartCoroutine(HideNotify(6));
        }

        public override void Hide()
        {
            base.Hide();
            // Dropping the queued messages and clearing isPlay lets the next message after Hide be
            // shown at once.
            listNotify.Clear();
            isPlay = false;
        }
    }
}
