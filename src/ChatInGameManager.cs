/*
 * Builds the in-game chat panel. On Start it wires the send button, looks up the quick-chat
 * phrases for the current game in the shared game config, and lays each phrase out as a chip in
 * rows that wrap. Typed text is trimmed and sent through the current game hub, and the panel then
 * closes.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Config;
using UnityEngine;
using UnityEngine.UI;

public class ChatInGameManager : MonoBehaviour
{
    public InputField IfMessage;
    public Button BtnSend;
    public GameObject MessageTemp;
    public GameObject PanelFastChat;

    private List<String> _chatContent;
    /// <summary>
    /// Next chip's left edge and row height; x grows along a row and y drops by 55 for each wrapped
    /// row.
    /// </summary>
    private Vector2 _curPos = new Vector2(20f, 220f);

    void Start()
    {
        BtnSend.onClick.AddListener(SendMessage);

        GameManager.GameConfig.ChatConfig.ChatInGameContent
            .TryGetValue(BDontDestroySingleton<GameManager>.Instance.CurGame, out _chatContent);

        // TryGetValue leaves the list null when the current game has no entry, so no chips are
        // spawned.
        if (_chatContent == null) return;

        foreach (var s in _chatContent)
        {
            SpawnMessage(s);
        }
    }

    private void SpawnMessage(string content)
    {
        var objMessage = Instantiate(MessageTemp);
        objMessage.SetActive(true);

        var rtObj = objMessage.GetComponent<RectTransform>();
        rtObj.SetParent(PanelFastChat.transform);
        rtObj.localScale = Vector3.one;

        var itxtContent = objMessage.GetComponent<FastMessageScript>().Content;
        itxtContent.text = content;

        // Width fits the text plus 10 of padding; height is fixed at 40.
        rtObj.sizeDelta = new Vector2(itxtContent.preferredWidth + 10f , 40f);

        //Reset position
        if (_curPos.x + rtObj.sizeDelta.x > 630f)
        {
            // Wraps when the chip would pass 630: at x=560 with width 100 the sum is 660, so the
            // chip starts a new row at x=20, 55 lower.
            _curPos.x = 20f;
            _curPos.y -= 55f;
        }

        rtObj.anchoredPosition = new Vector2(_curPos.x + rtObj.sizeDelta.x/2, _curPos.y);
        // The next chip starts after this one's width plus a gap of 15.
        _curPos.x += (rtObj.sizeDelta.x + 15f);
    }

    private void SendMessage()
    {
        String msg = IfMessage.text.Trim();
        if (!string.IsNullOrEmpty(msg))
        {
            BDontDestroySingleton<GameManager>.Instance.CurGameHub.SendMessage(msg);
        }
        // The input is cleared and the panel hidden even when the trimmed text was empty and
        // nothing was sent.
        IfMessage.text = string.Empty;
        gameObject.SetActive(false);
    }
}
