/*
 * Makes a quick-chat chip clickable: a tap sends the chip's displayed text through the current
 * game hub and hides the chat panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FastMessageScript : MonoBehaviour
{
    public Text Content;

    private Button _btnSend;
    public GameObject PanelChat;

    void Awake()
    {
        // Fetched in Awake so the button is set before Start adds the listener.
        _btnSend = GetComponent<Button>();
    }

    void Start()
    {
        _btnSend.onClick.AddListener(() =>
        {
            BDontDestroySingleton<GameManager>.Instance.CurGameHub.SendMessage(Content.text);
            PanelChat.SetActive(false);
        });
    }


}
