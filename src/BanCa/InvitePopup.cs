/*
 * Shows an invitation with accept and close actions, and closes it by itself after a timeout. Show
 * stores the callbacks and resets a timer that Update advances each frame. Reaching Config's
 * TIMEOUT_INVITE runs Hide, which calls the cancel callback just as the close button does.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class InvitePopup : BasePopup
    {
        public Button btnOk;
        public Button btnCancel;
        public Text description;

        private UnityEngine.Events.UnityAction okDelegate;
        private UnityEngine.Events.UnityAction cancelDelegate;

        private float countTimeOut;

        public void Show(string textContent,UnityEngine.Events.UnityAction okDelegate, UnityEngine.Events.UnityAction cancelDeleagte =null)
        {
			// A second invite that arrives while the popup is active is dropped, so the first
			// invite's callbacks are kept.
			if (gameObject.activeInHierarchy) return;
			
			base.OnShow();
            this.okDelegate = null;
            this.cancelDelegate = null;

            description.text = textContent;

            if (okDelegate != null)
            {
                this.okDelegate = okDelegate;
            }
            if (cancelDeleagte != null)
            {
                this.cancelDelegate = cancelDeleagte;
            }
            countTimeOut = 0;
        }

        public void ClickAcceptBtn()
        {
            if (okDelegate != null)
            {
                okDelegate.Invoke();
            }
            okDelegate = null;
            cancelDelegate = null;

            // After the ok callback runs, all popups are hidden through ScreenManager before this
            // one runs its own OnHide.
            ScreenManager.getInst().HideAllPopup();
            OnHide();
        }

        public void Hide()
        {
            if (cancelDelegate != null)
            {
                cancelDelegate.Invoke();
            }
            okDelegate = null;
            cancelDelegate = null;
            OnHide();
        }

        public void ClickCloseBtn()
        {
            Hide();
        }


        private void Update()
        {
            countTimeOut += Time.deltaTime;
            // The timer counts seconds from Time.deltaTime; a timeout of 10 closes the invite
            // about 10 seconds after Show reset it.
            if(countTimeOut >= Config.GetInstance().TIMEOUT_INVITE)
            {
                Hide();
            }
        }

    }
}
