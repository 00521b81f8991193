/*
 * Sends the clicked emoticon's sprite name, prefixed with __<emoticon>, through
 * GameManager.Instance.CurGameHub, then hides the chat panel.
 */
using Assets.Scripts.Config;
using UnityEngine;
using UnityEngine.UI;

public class EmotionScript : MonoBehaviour
{
    


    public GameObject PanelChat;

    void Start ()
    {
        this.gameObject.GetComponent<Button> ().onClick.AddListener (() => {
            _content = "__<emoticon>" + this.gameObject.GetComponent<Image>().sprite.name;
            GameManager.Instance.CurGameHub.SendMessage(_content);
            PanelChat.SetActive(false);
        });

    }

    private string _content;
}
