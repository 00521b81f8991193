/*
 * Shows a countdown prompt with either an ok/cancel pair or a single accept button. Show refuses
 * to open while the popup is already showing, or while the command popup displays
 * OTHER_PLAYER_LOGIN. Otherwise it stores the callbacks, picks the buttons from the state and sets
 * the localized texts. Update counts the time down each frame and, once it goes below zero, runs
 * the close path, which calls the cancel callback and hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean;

namespace CytaLor
{
    public class OnlinePopup : BasePopup
    {
        public Button btnOk;
        public Button btnCancel;
        public Button btnAccept;

        public Text timeCount;
        public Text content;

        private UnityEngine.Events.UnityAction okDelegate;
        private UnityEngine.Events.UnityAction cancelDelegate;

        /// <summary>
        /// Seconds remaining, counted down by Update only while isShow is true.
        /// </summary>
        public float time;
        public bool isShow;
		public COMMAND_SERVER status;

		public LeanLocalizedText acceptTextLocalied;

		public void Show(float time, string info,string acceptText, ONLINE_POPUP_STATE state = ONLINE_POPUP_STATE.HAVE_CHOOSE
			,UnityEngine.Events.UnityAction okDelegate = null, UnityEngine.Events.UnityAction cancelDeleagte = null,COMMAND_SERVER status = COMMAND_SERVER.NONE)
        {
			if(ScreenManager.getInst().commandPopup != null && ScreenManager.getInst().commandPopup.gameObject.activeInHierarchy && ScreenManager.getInst().commandPopup.commandCode == COMMAND_SERVER.OTHER_PLAYER_LOGIN)
			{
				return;
			}
			
			if (isShow) return;
			
			this.status = status;
            this.okDelegate = null;
            this.cancelDelegate = null;

            isShow = true;
            this.time = time;

            if (okDelegate != null)
            {
                this.okDelegate = okDelegate;
            }
            if (cancelDeleagte != null)
            {
                this.cancelDelegate = cancelDeleagte;
            }
			
            // HAVE_CHOOSE shows the ok and cancel buttons; any other state shows only the accept
            // button.
            if (state == ONLINE_POPUP_STATE.HAVE_CHOOSE)
            {
                btnOk.gameObject.SetActive(true);
                btnCancel.gameObject.SetActive(true);
				btnAccept.gameObject.SetActive(false);
            }
            else
            {
				btnOk.gameObject.SetActive(false);
                btnCancel.gameObject.SetActive(false);
				btnAccept.gameObject.SetActive(true);
			}

			// acceptText is used as a localization key when one exists, and otherwise as the
			// literal button text.
			if (acceptTextLocalied.CheckExistKey(acceptText))
            {
                acceptTextLocalied.SetPhraseName(acceptText);
            }
            else
            {
                acceptTextLocalied.GetComponent<Text>().text = acceptText;
            }
			content.text = LeanLocalization.GetTranslationText(info);

            OnShow();
		}

        public void ClickAcceptBtn()
        {
            OnHide();
            // The callback is copied and the fields are cleared before it is invoked, so a
            // callback that reopens this popup keeps the new callbacks it sets.
            UnityEngine.Events.UnityAction ok = okDelegate;
            okDelegate = null;
            cancelDelegate = null;
            if (ok != null)
            {
                ok.Invoke();
            }
        }

        private void Update()
        {
            if (!isShow) return;

            time -= Time.deltaTime;
            // The cast truncates toward zero: 2.7 shows "2", and -0.4 shows "0" on the frame that
            // closes the popup.
            timeCount.text = ((int)(time)).ToString();
            if(time <0)
            {
                // isShow is cleared first, so Update stops counting even before the close path
                // finishes.
                isShow = false;
                ClickCloseBtn();
                
            }
        }

        public override void OnHide()
        {
            base.OnHide();
            isShow = false;
        }

        public void Hide(  )
        {
            isShow = false;
            okDelegate = null;
            cancelDelegate = null;
            OnHide();
        }

        public void ClickCloseBtn()
        {
            if (cancelDelegate != null)
            {
                cancelDelegate.Invoke();
            }
            Hide();
        }

        /// <summary>
        /// Once the popup is shown, the command popup is closed unless it is the OTHER_PLAYER_LOGIN
        /// one, which is left open.
        /// </summary>
        public override void OnShowComplete()
        {
            base.OnShowComplete();
            if (gameObject.activeInHierarchy)
            {
				if(ScreenManager.getInst().commandPopup != null && ScreenManager.getInst().commandPopup.gameObject.activeInHierarchy && ScreenManager.getInst().commandPopup.commandCode == COMMAND_SERVER.OTHER_PLAYER_LOGIN)
				{
					return;
				}
				else
					ScreenManager.getInst().HideCommandePopup();
			}
        }
    }
}
