/*
 * Shows and hides a popup GameObject through its MyTween components, choosing the tween by
 * nickName "Show" or "Hide" and running the matching completion method when it ends. isPlayTween
 * lets only one tween run at a time. Both completion methods clear that flag and reset the popup
 * state in ScreenManager. On the in-game screen they also call TurnOnOffAuto on the main player's
 * actor, if there is one.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CytaLor
{
    public class BasePopup : MonoBehaviour
    {
        public POPUP_CODE popupCode;
        public bool isShowPopup;
        /// <summary>
        /// Filled on the first PlayTween call from the MyTween components on this same GameObject,
        /// and kept for later calls.
        /// </summary>
        MyTween[] tweens;
        bool isPlayTween = false;

        void GetTweens()
        {
            if (tweens == null)
            {
                tweens = this.GetComponents<MyTween>();
            }
        }

        public virtual void OnShow()
        {
            this.gameObject.SetActive(true);
            this.isShowPopup = true;

            this.PlayTween("Show", OnShowComplete);
        }

        public virtual void OnShowComplete()
        {
            this.isPlayTween = false;

            ScreenManager.getInst().SetStateHidePopup();

            if (ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.IN_GAME_SCREEN)
            {
                if (MainPlayerInfo._instance.actor != null)
                {
                    MainPlayerInfo._instance.actor.TurnOnOffAuto();
                }
            }
        }

        public virtual void OnHide()
        {
            this.isShowPopup = false;
            // A popup that is already inactive in the hierarchy plays no Hide tween, so
            // OnHideComplete is not called for it.
            if (this.gameObject.activeInHierarchy)
            {
                this.PlayTween("Hide", OnHideComplete);
            }
        }

        public virtual void OnHideComplete()
        {
            this.gameObject.SetActive(false);
            this.isPlayTween = false;

            ScreenManager.getInst().SetStateHidePopup();

            if (ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.IN_GAME_SCREEN)
            {
                if (MainPlayerInfo._instance.actor != null)
                {
                    MainPlayerInfo._instance.actor.TurnOnOffAuto();
                }
            }
        }

        void PlayTween(string name, UnityAction action = null)
        {
            GetTweens();

            // A Hide request during a running tween cuts it short: the popup is closed at once
            // through OnHideComplete instead of waiting for the tween.
            if (name.Equals("Hide"))
            {
                if (isPlayTween)
                {
                    isPlayTween = false;
                    OnHideComplete();
                    return;
                }
            }

            for (int i = 0; i < tweens.Length; i++)
            {
                // Only the first tween whose nickName matches starts, because isPlayTween becomes
                // true after it; a Show request while a tween runs starts nothing and gets no
                // callback.
                if (tweens[i].nickName == name && isPlayTween == false)
                {
                    tweens[i].PlayTween(action);
                    isPlayTween = true;
                }

            }
        }
    }
}
