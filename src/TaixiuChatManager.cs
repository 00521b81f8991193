/*
 * Shows a scrolling chat log for the "game_taixiu" channel and sends typed lines through the game
 * manager's chat hub. Enabling the component registers the channel and locks input until
 * OnRegisterChatDone gets a positive status; disabling it unregisters the channel and clears the
 * log. StartInputMessage rebuilds the log from a message list and AddInputMessage appends one
 * line. Both share lineCount to keep at most 50 lines, then set the text rect's pivot from its
 * preferred height.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Chat;
using UnityEngine;
using UnityEngine.UI;

public class TaixiuChatManager : MonoBehaviour {
    public UnityEngine.UI.InputField inputChatMessage;

    public UnityEngine.UI.Text textchat;
    public RectTransform RectChat;
    /// <summary>
    /// Number of lines now in textchat; both add paths share it, and Clear and StartInputMessage
    /// reset it.
    /// </summary>
    private int lineCount;
    private const int MAX_LINE_COUNT = 50;
    public UnityEngine.UI.Button btnSendChat;
    
    public struct chatMessageContend
    {
        public String name;
        public String contend;
    }

    private void Start()
    {
        btnSendChat.onClick.AddListener(SendMessage);
    }

    void OnDisable()
    {
        BDontDestroySingleton<GameManager>.Instance.ChatHub.UnregisterChat("game_taixiu");
        Clear();
    }

    public void Clear() {
        textchat.text = String.Empty;
        lineCount = 0;
    }

    void OnEnable()
    {
        // Input stays locked until OnRegisterChatDone reports a status above zero.
        inputChatMessage.interactable = false;
        BDontDestroySingleton<GameManager>.Instance.ChatHub.RegisterChat("game_taixiu");
    }

    public IEnumerator StartInputMessage(List<ChatMessage> lsMessenger)
    {
        textchat.text = String.Empty;
        lineCount = 0;
        for (int i = 0; i < lsMessenger.Count; i++)
        {
            // Once 50 lines are held, each new message drops the oldest line instead of counting
            // up, so lineCount stays at 50. If the text has no newline, IndexOf gives -1 and
            // Substring(0) keeps it whole.
            if (lineCount == MAX_LINE_COUNT)
            {
                textchat.text = textchat.text.Substring(textchat.text.IndexOf('\n') + 1);
                textchat.text = textchat.text + Utils.MakeNickNameColor(lsMessenger[i].v, lsMessenger[i].n, lsMessenger[i].a) +
                                Utils.ReplaceMessage(lsMessenger[i].v, lsMessenger[i].c) + "\n";
            }
            else
            {
                lineCount++;
                textchat.text = textchat.text + Utils.MakeNickNameColor(lsMessenger[i].v, lsMessenger[i].n, lsMessenger[i].a) +
                                 Utils.ReplaceMessage(lsMessenger[i].v, lsMessenger[i].c) + "\n";
            }
        }
        // Text taller than 268 units sets the pivot's y to -1, otherwise to 1; a preferred height
        // of 300 gives pivot (0.5, -1).
        if (textchat.preferredHeight > 268f)
            RectChat.pivot = new Vector2(0.5f, -1);
        else
            RectChat.pivot = new Vector2(0.5f, 1);
        // The wait comes after the log is built, so the coroutine ends 0.2 seconds after the text
        // is set.
        yield return new WaitForSeconds(0.2f);

    }

    public void AddInputMessage(String name, String contend)
    {
        // Same 50-line cap as StartInputMessage; name and contend are joined with no separator.
        if (lineCount == MAX_LINE_COUNT)
        {
            textchat.text = textchat.text.Substring(textchat.text.IndexOf('\n') + 1);
            textchat.text = textchat.text + name + contend + "\n";
        }
        else
        {
            lineCount++;
            textchat.text = textchat.text + name + contend + "\n";
        }
        if (textchat.preferredHeight > 268f)
            RectChat.pivot = new Vector2(0.5f, -1);
        else
            RectChat.pivot = new Vector2(0.5f, 1);
    }

    public void SendMessage()
    {
        // Empty input sends nothing and leaves the placeholder unchanged.
        if (inputChatMessage.text == String.Empty)
            return;

        BDontDestroySingleton<GameManager>.Instance.ChatHub.SendMessage(inputChatMessage.text, "game_taixiu");
        inputChatMessage.text = String.Empty;
        inputChatMessage.placeholder.GetComponent<Text>().text = "nhập nội dung tán gẫu!";
    }

    public void OnRegisterChatDone(int status)
    {
        if (status > 0)
        {
            inputChatMessage.placeholder.GetComponent<Text>().text = "nhập nội dung tán gẫu!";
            inputChatMessage.interactable = true;
        }
        else
        {
            Text returnMessageField = inputChatMessage.placeholder.GetComponent<Text>();
            // Each listed negative status sets its own placeholder text, three of them quoting
            // chat config minimums; any other value at or below zero gets the generic message.
            if (status == -48)
            {
                returnMessageField.text = "Tài khoản bị khóa";
            }
            else if (status == -51)
            {
                returnMessageField.text = "Cần tối thiều " + GameManager.GameConfig.ChatConfig.MinNormelorAllowChat + " Normelor";
            }
            else if (status == -511)
            {
                returnMessageField.text = "Cần tối thiểu " + GameManager.GameConfig.ChatConfig.MinVippointAllowChat + " VP tích lũy";
            }
            else if (status == -512)
            {
                returnMessageField.text = "Cần đạt Level " + GameManager.GameConfig.ChatConfig.MinLevelAllowChat;
            }
            else if (status == -200)
            {
                returnMessageField.text = "Bạn cần đăng nhập để chat";
            }
            else if (status == -600)
            {
                returnMessageField.text = "Không tồn tại kênh chat này";
            }
            else
            {
                returnMessageField.text = "Bạn không có quyền chat";
            }

            inputChatMessage.interactable = false;
        }
    }
}
