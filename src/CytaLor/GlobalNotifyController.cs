/*
 * Scrolls a notification label across the screen inside a tween group named nameGroup, so a new
 * message can cancel the one already running. ShowInMenu places the label at a configured start
 * position and tweens it toward an end position. AutoShow repeats a localized welcome text by
 * chaining two coroutines for as long as the object stays active. Hide stops both the tween and
 * that coroutine loop. Both ShowInGame overloads are empty virtual methods for subclasses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Lean;

namespace CytaLor
{
    public class GlobalNotifyController : MonoBehaviour
    {
        public UnityEngine.UI.Text labelNotify;
        public GameObject content;
        public EffectManager effectManager;

        protected const string nameGroup = "notify";

        public void ShowInMenu(string info, float timeExist = 10)
        {

            // Killing the group first keeps tweens from stacking, and StopAllCoroutines means a
            // direct call from outside also ends a running AutoShow loop.
            effectManager.tweenManager.KillTween(nameGroup);
            StopAllCoroutines();

            content.SetActive(true);
            labelNotify.text = info;
            Config c = Config.GetInstance();
            // Start and end positions come from Config and pass through
            // AppUtils.GetPositonFollowScale, and both share the configured Y.
            labelNotify.rectTransform.localPosition = AppUtils.GetPositonFollowScale(c.GLOBAL_NOTIFY_START_POS_X, c.GLOBAL_NOTIFY_POS_Y);
            Vector3 endPVector3 = AppUtils.GetPositonFollowScale(c.GLOBAL_NOTIFY_END_POS_X, c.GLOBAL_NOTIFY_POS_Y);
            effectManager.tweenManager.PlayTween(labelNotify.transform, TweenType.localPosition, endPVector3, 10, nameGroup, false);
        }

        public virtual void ShowInGame(int baseRoomMoney, int rewardMoney, string nameUser, NOTIFICATION_TYPE type)
        {

        }

        public virtual void ShowInGame(int baseRoomMoney, long roomId)
        {

        }

        public void AutoShow()
        {
            // When the object is inactive nothing starts, which also ends the chain when ReShow
            // calls back here.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(ShowProcess());
            }
        }
        IEnumerator ShowProcess()
        {
            // The first message appears 0.1 seconds after AutoShow, and each later one about 10.1
            // seconds after the one before.
            yield return new WaitForSeconds(0.1f);
            ShowInMenu(LeanLocalization.Translations["WELCOME_GAME"].Text);
            StartCoroutine(ReShow());

        }

        IEnumerator ReShow()
        {
            yield return new WaitForSeconds(10f);
            AutoShow();

        }

        public void StopNotify()
        {
            content.SetActive(false);
            effectManager.tweenManager.KillTween(nameGroup);
        }

        /// <summary>
        /// StopNotify alone leaves the AutoShow loop running, so the label returns on the next
        /// cycle; Hide also stops the coroutines.
        /// </summary>
        public virtual void Hide()
        {
            StopNotify();
            StopAllCoroutines();
        }
    }
}
