/*
 * Shows a message with a seconds countdown and two callbacks. While the object is active, Update
 * lowers the timer each frame, shows its whole seconds and acts as Cancel once the timer drops
 * below zero. Each button runs its callback first, then clears both callbacks, blanks the text and
 * hides through PopupPanel.HideCountDownPopup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace ObroTor
{
    public class CountDownPopup : BasePopup
    {
        private Button btnOk;
        private Button btnCancel;
        private Text textContent;
        private Text textTime;
        /// <summary>
        /// Seconds left, stored as a float so each frame's deltaTime can be subtracted.
        /// </summary>
        private float timeCountDown;
        private UnityAction callBackOK;
        private UnityAction callBackCancel;
        private void Awake()
        {
            CreateReference();
        }

        private void CreateReference()
        {
            btnOk = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "BtnAccept");
            btnCancel = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "BtnCancel");
            textContent = MiniDragonUtils.FindChildByName<Text>(this.gameObject, "TextContent");
            textTime = MiniDragonUtils.FindChildByName<Text>(this.gameObject, "ImgComment/TimeText");
            btnCancel.onClick.AddListener(ClickCancelHandle);
            btnOk.onClick.AddListener(ClickOkHandle);
        }

        /// <summary>
        /// There is no priority check here, so each call replaces the shown message, the callbacks
        /// and the timer.
        /// </summary>
        public void Show(string textContents,int timeCountDown, UnityAction okDelegate,UnityAction cancalDelegate)
        {
            base.OnShow();
            callBackOK = null;
            callBackCancel = null;
            textContent.text = textContents;
            callBackOK = okDelegate;
            callBackCancel = cancalDelegate;
            this.timeCountDown = timeCountDown;
        }

        void Update()
        {
            timeCountDown -= Time.deltaTime;
            // The cast truncates toward zero, so 4.7 shows "4" and 0.4 shows "0"; on the frame the
            // timer goes below zero, the cancel path runs.
            textTime.text = ((int)timeCountDown).ToString();
            if(timeCountDown< 0)
            {
                this.ClickCancelHandle();
            }
        }

        private void ClickCancelHandle()
        {
            if (callBackCancel != null)
            {
                callBackCancel();
            }
            callBackCancel = null;
            callBackOK = null;
            textContent.text = string.Empty;
            Singleton<UIManager>.Instance.PopupPanel.HideCountDownPopup();
        }

        private void ClickOkHandle()
        {
            if (callBackOK != null)
            {
                callBackOK();
            }
            // Accepting also calls OnAction on the in-game time counter; cancelling and timing out
            // do not.
            ObroTorCountTimeInGame._instance.OnAction();
            callBackCancel = null;
            callBackOK = null;
            textContent.text = string.Empty;
            Singleton<UIManager>.Instance.PopupPanel.HideCountDownPopup();
        }

        public override void OnHide()
        {
            base.OnHide();
            callBackOK = null;
            callBackCancel = null;
            textContent.text = string.Empty;
        }
    }
}
