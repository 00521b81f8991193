/*
 * Scrolls global win and jackpot notices across a banner, one at a time. ShowNotify plays a notice
 * at once when nothing is playing and the queue is empty, and otherwise queues it. Each play moves
 * the text from x 350 to x -800 over 6 seconds, after which HideNotify starts the next queued
 * notice or hides the banner. Disabling the object stops the tween and the coroutine and empties
 * the queue.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ObroTor;
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    public class NotifyController : MonoBehaviour {
        private Transform contentNotify;
        private Text notifyText;
        private Transform coin;
        public void CreateReference()
        {
            contentNotify = transform.FindChild("ContentGlobalNotify/ContentNotify");
            notifyText = MiniDragonUtils.FindChildByName<Text>(this.gameObject, "ContentGlobalNotify/ContentNotify/Image/GlobalNotifyLabel");
            coin = notifyText.transform.FindChild("Coin");
        }
        private bool isPlay;
        private List<string> listNotify = new List<string>();
        private const string nameGroup = "notify";

        private void Awake()
        {
            CreateReference();
        }

        // call Event down to start notify
        public void ShowNotify(int rewardMoney, string userName, NOTIFICATION_TYPE type)
        {
            StringBuilder sb = new StringBuilder();
            // Only BIG_FISH and TAKE_JACKPOT produce text; any other type leaves the builder
            // empty.
            if (type == NOTIFICATION_TYPE.BIG_FISH)
            {
                sb.Append("<color=#EEF426FF>").Append(userName).Append(" </color> ").Append("thắng").Append(" ").Append("<color=#EEF426FF>").Append(AppUtils.formatMoney4(rewardMoney)).Append("</color>");
            }
            else if (type == NOTIFICATION_TYPE.TAKE_JACKPOT)
            {
                sb.Append("<color=#EEF426FF>").Append(userName).Append(" </color> <color=#FF0000FF>").Append("nổ Hũ").Append("</color> ").Append("<color=#EEF426FF>").Append(AppUtils.formatMoney4(rewardMoney)).Append("</color>");
            }
            if (listNotify.Count == 0 && isPlay == false)
            {
                string notify = sb.ToString();
                // On the immediate path, text shorter than 5 characters, such as the empty text
                // from another type, is dropped.
                if (notify == null || notify.Length < 5)
                {
                    return;
                }
                notifyText.text = notify;
                PlayNotify();
            }
            else
            {
                listNotify.Add(sb.ToString());
                // The queue keeps at most 10 notices; an 11th arrival removes the oldest queued
                // entry.
                if (listNotify.Count > 10)
                {
                    listNotify.RemoveAt(0);
                }
            }
        }

        private void PlayNotify()
        {
            isPlay = true;
            contentNotify.gameObject.SetActive(true);
            notifyText.transform.localPosition = new Vector3(350, 0, 0);
            Vector3 toPoint = new Vector3((float)(-800f), 0, 0);
            // The tween and HideNotify both use 6 s, so the next notice starts when this one
            // reaches its end point.
            TweenManager.Instance.PlayTween(notifyText.transform, TWEEN_TYPE.localPosition, toPoint, 6f, nameGroup);
            // Places the coin just past the text's preferred width, shifted by half the coin image
            // width minus 10, so that it trails the moving label.
            coin.localPosition = new Vector3(notifyText.preferredWidth + coin.GetComponent<Image>().rectTransform.sizeDelta.x/2 - 10, 0, 0);
            StartCoroutine(HideNotify(6f));
        }
        IEnumerator HideNotify(float timeExist)
        {
            yield return new WaitForSeconds(timeExist);
            // isPlay is cleared before dequeuing, and PlayNotify sets it again.
            isPlay = false;
            if (listNotify.Count > 0)
            {
                notifyText.text = listNotify[0];
                listNotify.RemoveAt(0);
                PlayNotify();
            }
            else
            {
                StopNotify();
            }
        }

        public void StopNotify()
        {
            contentNotify.gameObject.SetActive(false);
            // Kills every tween in the notify group.
            TweenManager.Instance.KillTween(nameGroup);
        }
        private void OnDisable()
        {
            Hide();
        }
        private void Hide()
        {
            StopNotify();
            // Stopping coroutines keeps a pending HideNotify from starting another notice after
            // the object is disabled.
            StopAllCoroutines();
            listNotify.Clear();
            isPlay = false;
        }
    }
}
