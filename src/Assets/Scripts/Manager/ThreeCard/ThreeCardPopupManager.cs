/*
 * Shows a confirm popup with a title and a message and wires its two buttons. Confirm runs the
 * optional OK callback and then deactivates the popup; cancel runs the optional fail callback and
 * then calls Hide. An unassigned button is skipped, and both texts are set before the popup is
 * activated.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.ThreeCard
{
    public class ThreeCardPopupManager : MonoBehaviour
    {
        public Text TxtMessage;
        public Text TxtConfirm;
        public Button BtnConfirm;
        public Button BtnCancel;
         
        public void Show(string confirmMessage,string message, Action callbackOk = null, Action callbackFail = null)
        {
            TxtConfirm.text = confirmMessage;
            TxtMessage.text = message;
            gameObject.SetActive(true);
            if (BtnConfirm != null)
            {
                BtnConfirm.ClickListener(() =>
                {
                    if (callbackOk != null) callbackOk();
                    gameObject.SetActive(false);
                });
            }
            
            if (BtnCancel != null)
            {
                BtnCancel.ClickListener(() =>
                {
                    if (callbackFail != null) callbackFail();
                    Hide();
                });
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
