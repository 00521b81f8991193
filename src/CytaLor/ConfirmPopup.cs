/*
 * Provides a confirm dialog with an OK action and an optional cancel action. Show does nothing
 * while the command popup holds OTHER_PLAYER_LOGIN or LOGIN_ERROR, or while the online popup holds
 * OTHER_PLAYER_LOGIN, so those messages keep priority. The callbacks are stored until a button is
 * pressed: accept runs okDelegate, close runs cancelDelegate, and both are cleared afterwards.
 */
using System;
using UnityEngine.UI;
using Lean;
using UnityEngine.Events;
namespace CytaLor
{
	public class ConfirmPopup: BasePopup
	{
		//khai bao btnClick
		public Button btnOk;
		//chu y ten nhu nhau ko no ghi de len
		public Button btnCancel;
		public LeanLocalizedText ContentLbl;
		
		//dinh nghia callback
		private UnityEngine.Events.UnityAction okDelegate;
		private UnityEngine.Events.UnityAction cancelDelegate;
		public LeanLocalizedText accept;
		public void Show(string textContent, UnityAction okDelegate,UnityAction cancelDeleagte = null,string textAccept = "BUTTON_ACCEPT"){
			if(ScreenManager.getInst().commandPopup != null && ScreenManager.getInst().commandPopup.gameObject.activeInHierarchy == true){
				if(ScreenManager.getInst().commandPopup.commandCode == COMMAND_SERVER.OTHER_PLAYER_LOGIN || ScreenManager.getInst().commandPopup.commandCode == COMMAND_SERVER.LOGIN_ERROR){
					return;
				}
			}
			if (ScreenManager.getInst().onlinePopup != null && ScreenManager.getInst().onlinePopup.gameObject.activeInHierarchy == true)
            {
                if (ScreenManager.getInst().onlinePopup.status == COMMAND_SERVER.OTHER_PLAYER_LOGIN)
                {
                    return;
                }
            }
			// Both callbacks are reset first, so a later Show that passes null does not keep an
			// action from an earlier call.
			this.okDelegate = null;
			cancelDelegate = null;
			
			// The text is resolved to its final form before the compare below, which checks it
			// against the label's current text.
			string temp = string.Empty;
			if (ContentLbl.CheckExistKey(textContent)) {
				temp = LeanLocalization.GetTranslationText(textContent);
			}else{
				temp = textContent;
			}
			// The show animation plays only when the popup is hidden or the text changes. Calling
			// Show twice with the same key while the popup is visible only rebinds the callbacks
			// and the accept label.
			if(this.gameObject.activeInHierarchy == false || this.ContentLbl.GetComponent<Text>().text != temp){
				base.OnShow();
			}
			this.ContentLbl.GetComponent<Text>().text = temp;
			
			// The disconnect message also cancels any shot in progress in the online game.
			if(textContent.Equals("CONTENT_DISCONNECT") && InGameUI.instance != null){
				InGameUI.instance.CancelShoot();
			}
			accept.SetPhraseName(textAccept);
			if(okDelegate != null)
				this.okDelegate = okDelegate;
			if(cancelDeleagte != null)
			this.cancelDelegate = cancelDeleagte;
		}

		public void ClickAcceptBtn()
		{
			// The popup hides before okDelegate runs. Both callbacks are then cleared, so the
			// action cannot run twice.
			ScreenManager.getInst().HideConfirmPopup ();
			if(this.okDelegate!= null)
				this.okDelegate();
			this.okDelegate = null;
			this.cancelDelegate = null;
		}

		/// <summary>
		/// The cancel callback runs before the callbacks are cleared and the popup hides. The close
		/// button leads here too, so closing counts as cancelling.
		/// </summary>
		public void Hide(){
			if(this.cancelDelegate!= null)
				this.cancelDelegate();
			this.okDelegate = null;
			this.cancelDelegate = null;
			ScreenManager.getInst().HideConfirmPopup();

		}
		public void ClickCloseBtn(){
			this.Hide();
		}
		public override void OnShowComplete ()
		{
			base.OnShowComplete ();
			// This mirrors CommandPopup: once shown, the confirm popup closes the command popup
			// unless that popup holds a login-related code or the online popup holds
			// OTHER_PLAYER_LOGIN.
			if(this.gameObject.activeInHierarchy == true ){
				if(ScreenManager.getInst().commandPopup != null && ScreenManager.getInst().commandPopup.gameObject.activeInHierarchy == true){
					if(ScreenManager.getInst().commandPopup.commandCode == COMMAND_SERVER.OTHER_PLAYER_LOGIN || ScreenManager.getInst().commandPopup.commandCode == COMMAND_SERVER.LOGIN_ERROR){
						return;
					}
				}
				if (ScreenManager.getInst().onlinePopup != null && ScreenManager.getInst().onlinePopup.gameObject.activeInHierarchy == true)
				{
					if (ScreenManager.getInst().onlinePopup.status == COMMAND_SERVER.OTHER_PLAYER_LOGIN)
					{
						return;
					}
				}
				
				ScreenManager.getInst().HideCommandePopup();
			}
		}

		
	}
}
