/*
 * Drives the in-game chat panel. It keeps up to 15 rich-text lines, renders them into one Text,
 * and switches between an expanded and a collapsed chat box. Outgoing text goes through
 * GameLogic's in-game controller. Incoming player and system lines arrive through ShowMessenger
 * and ShowMessengerNotify, which append to the buffer or scroll it and then repaint. Show and Hide
 * share the isSHow flag with the Enter-key handling in Update.
 */
namespace CytaLor
{
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections.Generic;
    using UnityEngine.EventSystems;

    public class ChatInGameManager : MonoBehaviour
    {

        public Text chatBox;
        public InputField inputChat;
        public Toggle btnChat;

        public GameObject bgChatShow;
        public GameObject bgChatHide;

        public RectTransform maskTextChat;

        /// <summary>
        /// Capacity of the line buffer. Once listContent holds this many entries, each new line
        /// pushes the oldest one out.
        /// </summary>
        int maxLengthChat = 15;
        bool isSHow = false;

        List<string> listContent;
        /// <summary>
        /// Seconds since the last successful send. SendMessenger requires at least 1, which
        /// throttles chat.
        /// </summary>
        float timeCheck;

        void Awake()
        {
            listContent = new List<string>(maxLengthChat);
            timeCheck = 0;
        }

        void Update()
        {
            timeCheck += Time.deltaTime;
            if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                // Enter sends only when the focused object is the chat InputField. Focus is then
                // given back to the field so typing can continue without clicking into it again.
                if (EventSystem.current.currentSelectedGameObject != null
                    && EventSystem.current.currentSelectedGameObject.GetComponent<InputField>() != null
                    && EventSystem.current.currentSelectedGameObject.gameObject == inputChat.gameObject)
                {
                    SendMessenger();
                    EventSystem.current.SetSelectedGameObject(inputChat.gameObject);
                    inputChat.OnSelect(null);
                }
                // This check runs separately from the send above: when a non-viewer presses Enter
                // while the box is collapsed, the box expands and the input gets focus.
                if (!GameLogic.instance.isViewer && !CheckShow())
                {
                    ClickEnter();
                    EventSystem.current.SetSelectedGameObject(inputChat.gameObject);
                    inputChat.OnSelect(null);
                }
            }
            // While any Control or Command key is held, the input text is cleared every frame.
            if (Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftControl)
                || Input.GetKey(KeyCode.LeftCommand) || Input.GetKey(KeyCode.RightCommand))
            {
                inputChat.text = string.Empty;
            }
        }

        public void HideChatViewer()
        {
            Hide();
        }

        /// <summary>
        /// Acts only when the box is collapsed. It reapplies the collapsed layout and the toggle
        /// visibility that depends on viewer status.
        /// </summary>
        public void ShowChatNotViewer()
        {
            if (!isSHow)
            {
                Hide();
            }
        }

        public void ClickBtnChat()
        {
            if (GameLogic.instance.isViewer)
            {
                return;
            }
            if (btnChat.isOn)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        public void ClickBtnHide()
        {
            Hide();
            btnChat.isOn = false;
        }

        public void ClickEnter()
        {
            Show();
            btnChat.isOn = true;
        }

        /// <summary>
        /// Collapsing repaints the buffer. It hides the chat toggle for viewers and shows it for
        /// players.
        /// </summary>
        public void Hide()
        {
            isSHow = false;
            SetImageBoxChat(isSHow);
            PrintMessenger();
            if (GameLogic.instance.isViewer)
            {
                btnChat.gameObject.SetActive(false);
            }
            else
            {
                btnChat.gameObject.SetActive(true);
            }
        }

        public void Show()
        {
            // Showing always makes the toggle visible, even for viewers.
            btnChat.gameObject.SetActive(true);
            isSHow = true;
            SetImageBoxChat(isSHow);
            PrintMessenger();
        }

        public void SetImageBoxChat(bool show)
        {
            if (show)
            {
                bgChatShow.SetActive(true);
                bgChatHide.SetActive(false);
                // Expanded layout uses a 296x320 mask with fully opaque text. The collapsed branch
                // shrinks the mask to 296x130 and sets the text to half alpha.
                maskTextChat.sizeDelta = new Vector2(296, 320);
                chatBox.color = new Color(1, 1, 1, 1f);
            }
            else
            {
                bgChatShow.SetActive(false);
                bgChatHide.SetActive(true);
                maskTextChat.sizeDelta = new Vector2(296, 130);
                chatBox.color = new Color(1, 1, 1, 0.5f);
            }
        }

        public void SendMessenger()
        {
            string content = inputChat.text;
            // Messages shorter than 3 characters, or sent within 1 second of the last send, are
            // not sent and stay in the input. For example, "ok" is never sent.
            if (content.Length >= 3 && timeCheck >= 1)
            {
                GameLogic.instance.inGameControl.SendChatInGame(content);
                inputChat.text = string.Empty;
                timeCheck = 0;
            }
        }

        /// <summary>
        /// Sends a preset phrase for codes 0 to 4. Any other code sends an empty string.
        /// </summary>
        public void SendFastMessenger(int fastCode)
        {
            string content = string.Empty;
            if(fastCode == 0)
            {
                content = "Đớp hôi ít thôi";
            }
            else if(fastCode == 1)
            {
                content = "Á Hu Hu";
            }
            else if(fastCode == 2)
            {
                content = "Bắn ngu v~";
            }
            else if(fastCode == 3)
            {
                content = "Bắn súng lớn đi";
            }
            else if(fastCode == 4)
            {
                content = "Vi diệu v~";
            }
            GameLogic.instance.inGameControl.SendChatInGame(content);
        }

        /// <summary>
        /// The sender name is orange when isPlayer is set and yellow otherwise, and the line is
        /// formatted as "name: content".
        /// </summary>
        public void ShowMessenger(string name, string content, bool isPlayer = false)
        {
            string text = string.Empty;
            if (!isPlayer)
            {
                text = SetColorText(name, COLOR_CHAT.YELLOW) + ": " + content;
            }
            else
            {
                text = SetColorText(name, COLOR_CHAT.ORANGE) + ": " + content;
            }
            // Below capacity the line is appended. At capacity, CreateNewLineChat overwrites
            // entries in place, so the list never grows past 15.
            if (listContent.Count < maxLengthChat)
            {
                listContent.Add(text);
            }
            else
            {
                CreateNewLineChat(text);
            }
            PrintMessenger();
        }

        public bool CheckShow()
        {
            return isSHow;
        }

        /// <summary>
        /// System notices are colored in full: red when notifyMaintenance is set and green
        /// otherwise. They follow the same buffer rules as chat lines.
        /// </summary>
        public void ShowMessengerNotify(string content, bool notifyMaintenance)
        {
            string text = string.Empty;
            if (notifyMaintenance)
            {
                text = SetColorText(content, COLOR_CHAT.RED);
            }
            else
            {
                text = SetColorText(content, COLOR_CHAT.GREEN);
            }
            if (listContent.Count < maxLengthChat)
            {
                listContent.Add(text);
            }
            else
            {
                CreateNewLineChat(text);
            }
            PrintMessenger();
        }

        /// <summary>
        /// Scrolls a full buffer. countLine defaults to the last slot (14), entries 1 to 14 move
        /// down to slots 0 to 13 so the oldest is dropped, and the new text goes into slot 14. If
        /// an entry were null, the last null index would become the insertion point and only the
        /// entries before it would shift.
        /// </summary>
        private void CreateNewLineChat(string text)
        {
            int countLine = maxLengthChat - 1;
            for(int  i = 0; i < listContent.Count; i++)
            {
                if (listContent[i] == null)
                {
                    countLine = i;
                }
            }
            for (int j = 0; j < countLine; j++)
            {
                listContent[j] = listContent[j + 1];
            }
            listContent[countLine] = text;
        }

        /// <summary>
        /// Each line is prefixed with a newline, so the rendered text starts with a blank line.
        /// Null entries are skipped.
        /// </summary>
        private void PrintMessenger()
        {
            string content = string.Empty;
            for (int i = 0; i < listContent.Count; i++)
            {
                if (listContent[i] != null)
                {
                    content += System.Environment.NewLine + listContent[i];
                }
            }
            chatBox.text = content;
        }

        public void ClearAllChat()
        {
            // Hide repaints the old lines first. Replacing the list and blanking chatBox
            // afterwards is what actually empties the display.
            Hide();
            listContent = new List<string>(maxLengthChat);
            chatBox.text = string.Empty;
        }

        /// <summary>
        /// Wraps text in a Unity rich-text color tag. NONE returns the text unchanged, and an
        /// unlisted value yields an empty string.
        /// </summary>
        private string SetColorText(string text, COLOR_CHAT color)
        {
            string temp = string.Empty;
            switch (color)
            {
                case COLOR_CHAT.YELLOW:
                    temp = "<color=#ffff00ff>" + text + "</color>";
                    break;
                case COLOR_CHAT.BLUE:
                    temp = "<color=#0000ffff>" + text + "</color>";
                    break;
                case COLOR_CHAT.GREEN:
                    temp = "<color=#008000ff>" + text + "</color>";
                    break;
                case COLOR_CHAT.RED:
                    temp = "<color=#ff0000ff>" + text + "</color>";
                    break;
                case COLOR_CHAT.ORANGE:
                    temp = "<color=#ffa500ff>" + text + "</color>";
                    break;
                case COLOR_CHAT.NONE:
                    temp = text;
                    break;
            }
            return temp;
        }
    }
}
