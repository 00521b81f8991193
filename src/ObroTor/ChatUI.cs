/*
 * Keeps two rolling lists, one for player chat and one for server notices, and renders both into a
 * single rich-text label whose colors depend on whether the chat box is open. SetupChat must run
 * first: Awake is empty, and only SetupChat finds the child widgets, wires the send, toggle and
 * quick-chat buttons, and creates both lists. Incoming lines enter through ShowMessengerChat or
 * ShowMessengerNotify, which append or shift out the oldest entry and then call PrintMessenger.
 * ShowChat and HideChat also reprint, so the colors match the new state. Outgoing text reaches
 * SendRequest through SendChatInGame, either from the input field or from the four quick-chat
 * buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ObroTor;
using UnityEngine.EventSystems;

namespace ObroTor
{
	public class ChatUI : MonoBehaviour {
		/// <summary>
		/// Total lines shown at once, and also the length cap for each list, the notify list
		/// included.
		/// </summary>
		private int maxLengthChat = 9;
		/// <summary>
		/// Number of notices kept on screen when both lists together exceed maxLengthChat, which
		/// leaves at least 5 lines for chat.
		/// </summary>
		private int maxLengthNotify = 4;
		private InputField inputChat;
		private Text contentChat;
		private Button btnSendChat;
		private Toggle toggleChat;
		private Image boxChatShow, boxChatHide;
		[HideInInspector]
		public bool isShowBoxChat;
		private Button[] btnFastChat = new Button[4];
		private List<ChatData> listContentChat;
		private List<ChatData> listContentNotify;
		/// <summary>
		/// Seconds since the last typed message was sent; SendMessenger requires at least 1.
		/// </summary>
		private float timeCheck;
		private bool isShow;
		private Image markTextImg;
		void Awake () {
			
		}

		private void CreateReference()
		{
			inputChat = MiniDragonUtils.FindChildByName<InputField>(this.gameObject, "BoxChat/ImgBackgroundShow/IFChat");
			contentChat = MiniDragonUtils.FindChildByName<Text>(this.gameObject, "BoxChat/markText/TextBox");
			boxChatShow = MiniDragonUtils.FindChildByName<Image>(this.gameObject, "BoxChat/ImgBackgroundShow");
			boxChatHide = MiniDragonUtils.FindChildByName<Image>(this.gameObject, "BoxChat/ImgBackgroundHide");
			btnSendChat = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "BoxChat/ImgBackgroundShow/BtnEnterChat");
			btnSendChat.onClick.AddListener (SendMessenger);
			toggleChat = MiniDragonUtils.FindChildByName<Toggle> (this.gameObject, "ToggleChat");
			toggleChat.onValueChanged.AddListener (value => {
				ToggleChat();
			});
			markTextImg = MiniDragonUtils.FindChildByName<Image>(this.gameObject, "BoxChat/markText");
			for (int i = 0; i < 4; i++) {
				// Copy of i for the closure; capturing i itself would make every button see its
				// final value, 4.
				int idx = i;
				btnFastChat[i] = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "BoxChat/ImgBackgroundShow/ListBtnFastChat/BtnFastChat"+ (i+1));
				btnFastChat[i].onClick.AddListener(()=>{
					SendFastChat(idx);
				});
			}
		}
		
		void Update () 
		{
			timeCheck += Time.deltaTime;
			// Enter sends only when the chat input itself has UI focus; selecting it again
			// afterwards keeps the caret there for the next message.
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)){
				if (EventSystem.current.currentSelectedGameObject != null 
					&& EventSystem.current.currentSelectedGameObject.GetComponent<InputField>() != null
					&& EventSystem.current.currentSelectedGameObject.gameObject == inputChat.gameObject)
				{
					SendMessenger();

					EventSystem.current.SetSelectedGameObject(inputChat.gameObject);
					inputChat.OnSelect(null);
				}
				// While isShow is false, Enter also opens the box and focuses the input.
				if (isShow == false)
				{
					ClickEnter();
					EventSystem.current.SetSelectedGameObject(inputChat.gameObject);
					inputChat.OnSelect(null);
				}
			}
			// Holding Control or Command empties the input field on every frame it is held.
			if(Input.GetKey(KeyCode.LeftControl) ||
				Input.GetKey(KeyCode.RightControl) ||
				Input.GetKey(KeyCode.LeftCommand) ||
				Input.GetKey(KeyCode.RightCommand)){
				inputChat.text = string.Empty;
			}
		}
		public void SetupChat()
		{
			// The lists are created after CreateReference and before HideChat, because HideChat
			// prints them.
			CreateReference();
			listContentChat = new List<ChatData>(maxLengthChat);
			listContentNotify = new List<ChatData> (maxLengthChat);
			timeCheck = 0;
			HideChat ();
		}

		public void ToggleChat()
		{
			if(toggleChat.isOn)
			{
				ShowChat();
				return;
			}
			HideChat ();
		}
		


		public void ClickEnter()
		{
			ShowChat();
			toggleChat.isOn = true;
		}
		public void SetChatUIViewer(bool isShow)
		{
			toggleChat.gameObject.SetActive(isShow);
		}
		public void HideChat()
		{
			// Changing isOn fires onValueChanged, which re-enters ToggleChat and this method once;
			// the inner call finds isOn already false, so the listener does not fire again.
			toggleChat.isOn = false;
			// isShowBoxChat must be set before PrintMessenger, because SetColorText reads it to
			// choose blurred or full colors.
			isShowBoxChat = false;
			SetImageBoxChat (isShowBoxChat);
			PrintMessenger ();
			// The hidden layout gives the text mask 375 units of width; ShowChat narrows it to
			// 250.
			markTextImg.GetComponent<RectTransform> ().sizeDelta = new Vector2 (375, 206);
		}

		public void ShowChat()
		{
			toggleChat.isOn = true;
			isShowBoxChat = true;
			SetImageBoxChat (isShowBoxChat);
			PrintMessenger ();
			markTextImg.GetComponent<RectTransform> ().sizeDelta = new Vector2 (250, 206);
		}

		public void SetImageBoxChat(bool show)
		{
			if(show)
			{
				boxChatShow.gameObject.SetActive(true);
				boxChatHide.gameObject.SetActive(false);
				contentChat.color = new Color(1f,1f,1f,1f);
				return;
			}
			boxChatShow.gameObject.SetActive(false);
			boxChatHide.gameObject.SetActive(false);
			contentChat.color = new Color(1f,1f,1f,0.7f);
		}

		private void SendMessenger()
		{
			string status = inputChat.text;
			// Messages shorter than 3 characters are ignored, and the input keeps its text.
			if(status.Length < 3)
			{
				return;
			}
			// A second send within 1 s of the last one is ignored and keeps its text; timeCheck is
			// reset only when a message is actually sent.
			if (timeCheck < 1f) return;
			timeCheck = 0;
			SendChatInGame(status);
			inputChat.text = string.Empty;
			
		}
		public void ShowMessengerChat(string name, string content, bool isPlayer = false)
		{
			ChatData chatData = new ChatData(name, content, isPlayer, CHAT_TYPE.USER_CHAT);
			// Appends until the list holds 9 entries; after that, each new entry shifts the oldest
			// out.
			if(listContentChat.Count < maxLengthChat)
			{
				listContentChat.Add(chatData);
			}
			else
			{
				CreateNewLineChat(chatData);
			}
			
			PrintMessenger();
		}

		
		public void ShowMessengerNotify(int rewardMoney, string userName, NOTIFICATION_TYPE notifyType)
		{
			ChatData chatData = new ChatData(userName, rewardMoney, notifyType, CHAT_TYPE.SERVER_NOTIFY);
			if(listContentNotify.Count < maxLengthChat)
			{
				listContentNotify.Add(chatData);
			}
			else
			{
				CreateNewLineNotify(chatData);
			}
			
			PrintMessenger();
		}
		
		private void CreateNewLineChat(ChatData chatData)
		{
			// Called only when the list is full. The new entry goes into the last slot, or into
			// the last null slot if one exists. Example with entries a..i and new entry j: a is
			// dropped, b..i move down one place, and j lands at index 8.
			int index = maxLengthChat - 1;
			for(int i = 0; i < listContentChat.Count; i++)
			{
				if(listContentChat[i] == null)
				{
					index = i;
				}
			}
			
			for(int i = 0; i < index; i++)
			{
				listContentChat[i] = listContentChat[i+1];
			}
			
			listContentChat[index] = chatData;
		}
		
		private void CreateNewLineNotify(ChatData chatData)
		{
			int index = maxLengthChat - 1;
			for(int i = 0; i < listContentNotify.Count; i++)
			{
				if(listContentNotify[i] == null)
				{
					index = i;
				}
			}
			
			for(int i = 0; i < index; i++)
			{
				listContentNotify[i] = listContentNotify[i+1];
			}
			
			listContentNotify[index] = chatData;
		}
		
		private void PrintMessenger()
		{
			string chat = string.Empty; 
			// Chooses how many of the newest notices and chats to show so that the total never
			// exceeds 9, with notices always printed above chats. Examples: 3 notices and 8 chats
			// gives 3 and 6; 5 notices and 7 chats gives 4 and 5; 9 notices and 2 chats gives 7
			// and 2.
			if(listContentChat.Count + listContentNotify.Count <= maxLengthChat)
			{
				chat = GetMessageNotify(listContentNotify.Count);
				chat += GetMessageChat(listContentChat.Count);
			}
			else if(listContentNotify.Count <= maxLengthNotify)
			{
				chat = GetMessageNotify(listContentNotify.Count);
				chat += GetMessageChat(maxLengthChat - listContentNotify.Count);
			}
			else if(listContentNotify.Count > maxLengthNotify && listContentChat.Count >= (maxLengthChat - maxLengthNotify))
			{
				chat = GetMessageNotify(maxLengthNotify);
				chat += GetMessageChat(maxLengthChat - maxLengthNotify);
			}
			else if(listContentNotify.Count > maxLengthNotify && listContentChat.Count < (maxLengthChat - maxLengthNotify))
			{
				chat = GetMessageNotify(maxLengthChat - listContentChat.Count);
				chat += GetMessageChat(listContentChat.Count);
			}
			else
			{
				chat = GetMessageNotify(maxLengthNotify);
				chat += GetMessageChat(maxLengthChat - maxLengthNotify);
			}
			
			
			contentChat.text = chat;
		}
		private string GetMessageChat(int number)
		{
			string chat = string.Empty;
			// Takes the last number entries, oldest first; number must not exceed the list count.
			// Each line gets a newline in front, so the result starts with one.
			for(int i = listContentChat.Count - number; i < listContentChat.Count; i++)
			{
				if(listContentChat[i] != null)
				{
					chat += System.Environment.NewLine + GetText(listContentChat[i]);
				}
			}
			return chat;
		}
		
		private string GetMessageNotify(int number)
		{
			string chat = string.Empty;
			// Same as GetMessageChat, over the notify list.
			for(int i = listContentNotify.Count - number; i < listContentNotify.Count; i++)
			{
				if(listContentNotify[i] != null)
				{
					chat += System.Environment.NewLine + GetText(listContentNotify[i]);
				}
			}
			return chat;
		}
		
		private string GetText(ChatData chatData)
		{
			string text = string.Empty;
			if(chatData.chatType == CHAT_TYPE.USER_CHAT)
			{
				// Other players' names are yellow and the local player's name is orange; both
				// switch to the blurred colors when the box is hidden.
				if(chatData.isPlayer == false)
				{
					text = SetColorText(chatData.name, COLOR_CHAT.YELLOW, true) + ": " + chatData.content;
				}
				else
				{
					text = SetColorText(chatData.name, COLOR_CHAT.ORANGE, true) + ": " + chatData.content;
				}
			}
			else if(chatData.chatType == CHAT_TYPE.SERVER_NOTIFY)
			{
				// Each notice type joins the name, a localized phrase from TextManager, and the
				// reward formatted by AppUtils.formatMoney4 followed by the coin word; any other
				// type yields an empty string.
				if(chatData.serverType == NOTIFICATION_TYPE.BIG_FISH)
				{
					text = SetColorText(chatData.name, COLOR_CHAT.ORANGE, true) + TextManager.GetText ("WIN") + "" + SetColorText (AppUtils.formatMoney4(chatData.rewardMoney) + TextManager.GetText ("COIN"), COLOR_CHAT.ORANGE, true);
				}
				else if(chatData.serverType == NOTIFICATION_TYPE.TAKE_JACKPOT)
				{
					// Every part of the jackpot line passes isBlur false, so it keeps full color
					// even when the box is hidden.
					text = SetColorText(chatData.name, COLOR_CHAT.ORANGE, false) + SetColorText (TextManager.GetText ("TAKE_JACKPOT_CHAT"), COLOR_CHAT.TAKE_JACKPOT, false) + SetColorText (AppUtils.formatMoney4(chatData.rewardMoney) + TextManager.GetText ("COIN"), COLOR_CHAT.ORANGE, false);
				}
				else if(chatData.serverType == NOTIFICATION_TYPE.ELECTRIC_FISH)
				{
					text = SetColorText(chatData.name, COLOR_CHAT.ORANGE, true) + TextManager.GetText ("KILL_ELECTRIC_FISH") + "" + SetColorText (AppUtils.formatMoney4(chatData.rewardMoney) + TextManager.GetText ("COIN"), COLOR_CHAT.ORANGE, true);
		
				}
				else if (chatData.serverType == NOTIFICATION_TYPE.DOUBLE_FISH)
				{
					text = SetColorText(chatData.name, COLOR_CHAT.ORANGE, true) + TextManager.GetText("WIN_X2") + "" + SetColorText(AppUtils.formatMoney4(chatData.rewardMoney) + TextManager.GetText("COIN"), COLOR_CHAT.ORANGE, true);
				}
			}
			return text;
		}

		public void ClearAllChat()
		{
			// HideChat prints the old lists before they are replaced, so the label has to be
			// cleared explicitly afterwards.
			HideChat ();
			listContentChat = new List<ChatData>(maxLengthChat);
			listContentNotify = new List<ChatData> (maxLengthChat);
			contentChat.text = string.Empty;
		}
		private string SetColorText(string text, COLOR_CHAT color, bool isBlur = true)
		{
			string colorText = string.Empty;
			// With the box hidden, a blur-capable color is shifted by 5 in COLOR_CHAT to select
			// another member, which the BLUR_ cases handle. A value that matches no case returns
			// an empty string, not the plain text.
			if(isShowBoxChat == false)
			{
				if(isBlur == true)
				{
					color = (COLOR_CHAT)((int)color + 5);
				}
			}
			switch (color) 
			{
			case COLOR_CHAT.YELLOW:
				{
					colorText = "<color=#ffff00ff>" + text + "</color>";
					break;
				}
			case COLOR_CHAT.BLUE:
				{
					colorText = "<color=#0000ffff>" + text + "</color>";
					break;
				}
			case COLOR_CHAT.GREEN:
				{
					colorText = "<color=#008000ff>" + text + "</color>";
					break;
				}
			case COLOR_CHAT.RED:
				{
					colorText = "<color=#ff0000ff>" + text + "</color>";
					break;
				}
			case COLOR_CHAT.ORANGE:
				{
					colorText = "<color=#ffa500ff>" + text + "</color>";
					break;
				}

			case COLOR_CHAT.BLUR_YELLOW:
				{
					colorText = "<color=#FFFF00B3>" + text + "</color>";
					break;
				}
			case COLOR_CHAT.BLUR_BLUE:
				{
					colorText = "<color=#0000FFB3>" + text + "</color>";
					break;
				}
			case COLOR_CHAT.BLUR_GREEN:
				{
					colorText = "<color=#008000B3>" + text + "</color>";
					break;
				}
			case COLOR_CHAT.BLUR_RED:
				{
					colorText = "<color=#FF0000B3>" + text + "</color>";
					break;
				}
			case COLOR_CHAT.BLUR_ORANGE:
				{
					colorText = "<color=#FFA500B3>" + text + "</color>";
					break;
				}
			case COLOR_CHAT.NONE:
				{
					colorText = text ;
					break;
				}
			case COLOR_CHAT.TAKE_JACKPOT:
				{
					colorText = "<color=#FBFF00FF>" + text + "</color>";
					break;
				}
			}
			
			return colorText;
		}
		
		/*
		 *  SEND EVENT TO SERVER
		 */
		public void SendChatInGame(string messenger)
		{
			// The message travels under key 1 of the request dictionary.
			Dictionary<byte, object> data = new Dictionary<byte, object>();
			data[1] = messenger;
			SendRequest.MST_Client_Chat_In_Room(data);
		}
		
		// use button fast chat
		private void SendFastChat(int i)
		{
			// Indexes 0 to 3 match the four quick-chat buttons, and any other index sends an empty
			// string. Unlike typed messages, these skip the length check and the 1-second check.
			string sendChat = string.Empty;
			if(i == 0)
			{
				sendChat = "Siêu thế";
			}
			else if(i == 1)
			{
				sendChat = "Tán lộc đê";
			}
			else if(i == 2)
			{
				sendChat = "Súng to đê";
			}
			else if(i == 3)
			{
				sendChat = "OMG! @@";
			}
			SendChatInGame(sendChat);
		}
	}
}
