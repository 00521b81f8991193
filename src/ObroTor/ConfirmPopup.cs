/*
 * Presents a yes/no question with an OK label looked up by text key, and holds one callback per
 * button until a button or OnHide clears them. Show applies the same priority gate as the command
 * popup. OnHide resets the priority to NONE, so the next request is accepted at any level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace ObroTor
{
    /// <summary>
    /// Yes/no window. Each button clears both callbacks and closes the window, then runs its own
    /// callback, so a click fires at most one of them.
    /// </summary>
    public class ConfirmPopup : BasePopup
    {
        private Button btnOk;
        private Button btnCancel;
        private Text textContent;

        private UnityAction callBackOK;
        private UnityAction callBackCancel;

        private Text textBtnOk;
        /// <summary>
        /// Level of the question on screen; compared in Show and reset in OnHide.
        /// </summary>
        private POPUP_LEVEL_PRIORITY currentLevelPriority;
        private void Awake()
        {
            CreateReference();
        }

        private void CreateReference()
        {
            btnOk = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "BtnAccept");
            btnCancel = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "BtnCancel");
            textContent = MiniDragonUtils.FindChildByName<Text>(this.gameObject, "TextContent");
            textBtnOk = MiniDragonUtils.FindChildByName<Text>(btnOk.gameObject, "Text");
            btnCancel.onClick.AddListener(ClickCancelHandle);
            btnOk.onClick.AddListener(ClickOkHandle);
        }

        public void Show(string textContents, POPUP_LEVEL_PRIORITY levelPriority, UnityAction okDelegate,UnityAction cancelDelegate = null, string textAccept = "BUTTON_ACCEPT")
        {
            // A lower-priority request returns before touching anything, so the shown question and
            // its callbacks stay as they were and the new delegates never run.
            if (currentLevelPriority != POPUP_LEVEL_PRIORITY.NONE && currentLevelPriority > levelPriority)
            {
                return;
            }
            currentLevelPriority = levelPriority;
            base.OnShow();
            callBackOK = null;
            callBackCancel = null;
            textContent.text = textContents;
            // textAccept is a key for TextManager, not the label itself; the default key is
            // "BUTTON_ACCEPT".
            textBtnOk.text = TextManager.GetText(textAccept);
            callBackOK = okDelegate;
            callBackCancel = cancelDelegate;
        }

        /// <summary>
        /// The callback runs after the clears and the hide, so it may open another confirmation
        /// without its callbacks being erased.
        /// </summary>
        private void ClickCancelHandle()
        {
            UnityAction cancel = callBackCancel;
            callBackCancel = null;
            callBackOK = null;
            Singleton<UIManager>.Instance.PopupPanel.HideConfirmPopup();
            if(cancel != null)
            {
                cancel();
            }
        }

        private void ClickOkHandle()
        {
            // The callback is copied to a local because the fields are cleared before the popup
            // hides.
            UnityAction ok = callBackOK;
            callBackCancel = null;
            callBackOK = null;
            Singleton<UIManager>.Instance.PopupPanel.HideConfirmPopup();
            if(ok != null)
            {
                ok();
            }
        }

        public override void OnHide()
        {
            base.OnHide();
            // OnHide also clears the callbacks, so closing through the panel runs neither of them.
            currentLevelPriority = POPUP_LEVEL_PRIORITY.NONE;
            callBackOK = null;
            callBackCancel = null;
        }


    }
}
