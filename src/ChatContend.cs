/*
 * Runs a chat panel that switches between the current game's room channel and the world channel
 * all_world. AddInputMessage stores each message in the list for its channel and appends it to one
 * shared Text when that channel is in view; StartInputMessage rebuilds the Text from the stored
 * list. The register methods clear the stored list and text before asking
 * GameManager.Instance.ChatHub to join a channel, and OnRegisterChatDone turns a registration
 * status into an enabled input or a refusal message. SendMessage routes typed text to whichever
 * channel is active.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public class ChatContend : MonoBehaviour
{
    /// <summary>
    /// Name and text are joined with no separator when displayed, so any separator between sender
    /// and message must already be part of name or contend.
    /// </summary>
    public struct chatMessageContend
    {
        public string name;
        public string contend;

    }

    public Button sendMessage;
    public InputField inputChatMessage;
    public Toggle chatWord;
    public Text textchat;
    public RectTransform RectChat;
    private int lineCount;
    /// <summary>
    /// Once lineCount reaches this cap each new line drops the oldest, so the Text stays at 50
    /// lines while the stored lists keep every message.
    /// </summary>
    private const int MAX_LINE_COUNT = 50;

    public List<chatMessageContend> theRoomChatContend = new List<chatMessageContend>();
    public List<chatMessageContend> theWorldChatContend = new List<chatMessageContend>();

    public GameObject parent;

    private bool isChattingWorld;
    /// <summary>
    /// Set after StartInputMessage has rebuilt the Text once; OnEnable and SwitchToChatWorld clear
    /// it so the next call rebuilds again.
    /// </summary>
    private bool isAddChat;
    private int _currentMessengerSystem;


    #region Singleton
    private static ChatContend _instance;

    public static ChatContend Instance
    {
        // Falls back to a scene search when Awake has not yet assigned _instance; the found object
        // is not stored, so each such call searches again.
        get { return _instance ?? FindObjectOfType<ChatContend>(); }
    }

    private void Awake()
    {
        // Only the first ChatContend to wake becomes the instance; later ones keep running but
        // Instance does not return them.
        if (_instance == null)
            _instance = this;
    }
    #endregion



    #region Unity methods

    private void Start()
    {
        inputChatMessage.placeholder.GetComponent<Text>().text = "Nhấn Enter để bắt đầu chat!";
        // Replaces any Text set in the inspector with the one on this GameObject; the append paths
        // write to it without null checks.
        textchat = gameObject.GetComponent<Text>();
        chatWord.onValueChanged.AddListener((bool isWorld) =>
        {
            SwitchToChatWorld(isWorld);
        });
        sendMessage.onClick.AddListener(SendMessage);
        // Starts in room mode, matching the default false of isChattingWorld.
        RegisterRoomChat();
    }
    #endregion


    public void RegisterRoomChat()
    {
        theRoomChatContend.Clear();
        textchat.text = string.Empty;
        GameManager.Instance.ChatHub.RegisterChat(GameManager.Instance.ChatChannelCurGame);
    }

    public void RegisterWorldChat()
    {
        theWorldChatContend.Clear();
        textchat.text = string.Empty;
        GameManager.Instance.ChatHub.RegisterChat("all_world");
    }


    public void Clear()
    {

    }

    void OnEnable()
    {
        isAddChat = false;
        lineCount = 0;
        // A missing account or profile leaves chat enabled; only a known profile under 20 VIP
        // points disables the input and send button.
        if (GameManager.Instance.AccountInfo != null
            && GameManager.Instance.AccountInfo.Profile != null
            && GameManager.Instance.AccountInfo.Profile.TotalVipPoint < 20)
        {
            inputChatMessage.interactable = false;
            sendMessage.interactable = false;
        }
        else
        {
            inputChatMessage.interactable = true;
            inputChatMessage.placeholder.GetComponent<Text>().text = "Nhấn Enter để bắt đầu chat!";
            sendMessage.interactable = true;
        }
    }

    public void SwitchToChatWorld(bool isworld)
    {
        isAddChat = false;
        if (textchat != null)
        {
            textchat.text = string.Empty;
        }
        lineCount = 0;
        if (isworld)
        {
            isChattingWorld = true;
            RegisterWorldChat();
        }
        else
        {
            isChattingWorld = false;
            RegisterRoomChat();
        }
    }
    public IEnumerator StartInputMessage()
    {
        if (!isAddChat)
        {
            if (textchat != null)
            {
                textchat.text = string.Empty;
            }
            isAddChat = true;
            if (!isChattingWorld)
            {
                for (int i = 0; i < theRoomChatContend.Count; i++)
                {

                    // Example: with 50 lines shown, only the text after the first newline is kept
                    // and one line appended, so the count stays 50 and the oldest line is gone.
                    if (lineCount == MAX_LINE_COUNT)
                    {
                        textchat.text = textchat.text.Substring(textchat.text.IndexOf('\n') + 1);
                        textchat.text += theRoomChatContend[i].name + theRoomChatContend[i].contend + "\n";
                    }
                    else
                    {
                        lineCount++;
                        textchat.text += theRoomChatContend[i].name + theRoomChatContend[i].contend + "\n";
                    }
                }
            }
            else
            {
                for (int i = 0; i < theWorldChatContend.Count; i++)
                {
                    if (lineCount == MAX_LINE_COUNT)
                    {
                        textchat.text = textchat.text.Substring(textchat.text.IndexOf('\n') + 1);
                        textchat.text += theWorldChatContend[i].name + theWorldChatContend[i].contend + "\n";
                    }
                    else
                    {
                        lineCount++;
                        textchat.text += theWorldChatContend[i].name + theWorldChatContend[i].contend + "\n";
                    }
                }
            }
            //Resize Panel Chat
            RectChat.pivot = textchat.preferredHeight > 440f ? new Vector2(0.5f, -1f) : new Vector2(0.5f, 1f);
        }
        // The wait runs whether or not a rebuild happened.
        yield return new WaitForSeconds(0.2f);
    }

    public void AddInputMessage(bool isChatWorld, string name, string contend)
    {

        chatMessageContend tmpCont;
        tmpCont.name = name;
        tmpCont.contend = contend;
        if (isChatWorld)
        {
            theWorldChatContend.Add(tmpCont);
        }
        else
        {
            theRoomChatContend.Add(tmpCont);
        }

        // True when the message's channel equals the one in view; messages for the other channel
        // are only stored, and a switch clears them through the register methods.
        if ((isChattingWorld && isChatWorld) || (!isChattingWorld && !isChatWorld))
        {
            if (lineCount == MAX_LINE_COUNT)
            {
                textchat.text = textchat.text.Substring(textchat.text.IndexOf('\n') + 1);
                textchat.text += name + contend + "\n";
            }
            else
            {
                lineCount++;
                textchat.text += name + contend + "\n";
            }
        }
        //Resize Panel Chat
        RectChat.pivot = textchat.preferredHeight > 440f ? new Vector2(0.5f, -1f) : new Vector2(0.5f, 1f);
    }

    public void SendMessage()
    {
        // Empty input sends nothing and keeps the placeholder; whitespace-only text is still sent.
        if (inputChatMessage.text != string.Empty)
        {
            if (!isChattingWorld)
            {
                GameManager.Instance.ChatHub.SendMessage(inputChatMessage.text, GameManager.Instance.ChatChannelCurGame);
            }
            else
            {
                GameManager.Instance.ChatHub.SendMessage(inputChatMessage.text, "all_world");
            }
            inputChatMessage.text = string.Empty;
            inputChatMessage.placeholder.GetComponent<Text>().text = "Nhấn Enter để bắt đầu chat!";
        }
    }

    public void OnRegisterChatDone(int status)
    {
        // Any positive status counts as success; zero and unlisted negative codes fall to the
        // default refusal text.
        if (status > 0)
        {
            inputChatMessage.placeholder.GetComponent<Text>().text = "nhập nội dung tán gẫu!";
            Instance.inputChatMessage.interactable = true;
        }
        else
        {
            Text text = Instance.inputChatMessage.placeholder.GetComponent<Text>();
            switch (status)
            {
                case -48:
                    text.text = "Tài khoản bị khóa";
                    break;
                case -51:
                    text.text = "Cần tối thiều " + GameManager.GameConfig.ChatConfig.MinNormelorAllowChat + " Normelor";
                    break;
                case -511:
                    text.text = "Cần tối thiểu " + GameManager.GameConfig.ChatConfig.MinVippointAllowChat + " VP tích lũy";
                    break;
                case -512:
                    text.text = "Cần đạt Level " + GameManager.GameConfig.ChatConfig.MinLevelAllowChat;
                    break;
                case -200:
                    text.text = "Bạn cần đăng nhập để chat";
                    break;
                case -600:
                    text.text = "Không tồn tại kênh chat này";
                    break;
                default:
                    text.text = "Bạn không có quyền chat";
                    break;
            }
            Instance.inputChatMessage.interactable = false;
        }
    }
}
