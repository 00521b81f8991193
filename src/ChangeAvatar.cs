/*
 * Pages through the game's avatar sprites with a fixed set of buttons, lets the player pick one,
 * and sends the choice to the server. Start wires the buttons and shows page 1. Paging and clicks
 * share the current page and id, the selected global sprite index, which stays -1 until a click
 * and resets when the panel is disabled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ChangeAvatar : MonoBehaviour
{
    /// <summary>
    /// Pages are 1-based, and Back and Up stop at 1 and _totalPage.
    /// </summary>
    int _currentPage;
    int _totalPage;
    public List<Button> lsAvatar = new List<Button>();
    public int id;
    public Button btnBack;
    public Button btnFollow;
    public Button btnChange;
    public Image ImgForcusAvatar;
    public GameObject panelHoso;        // Panel cần return để gọi từ hồ sơ
    public Text notify;

    private void Start()
    {
        Init();
    }


    private void Init()
    {
        id = -1;
        btnBack.onClick.AddListener(Back);
        btnFollow.onClick.AddListener(Up);
        btnChange.onClick.AddListener(ChangeAvatarEvent);
        for (var i = 0; i < lsAvatar.Count; i++)
        {
            // Copying i gives each listener its own slot index instead of the loop's final value.
            var each = i;
            lsAvatar[each].onClick.AddListener(() => { AvatarClick(each); });
        }

        InitListAvatar();
    }

    private void OnDisable()
    {
        ImgForcusAvatar.gameObject.SetActive(false);
        id = -1;
    }

    private void InitListAvatar()
    {
        // Ceiling division: 10 sprites over 4 buttons gives 2, plus 1 for the remainder, so 3
        // pages.
        _totalPage = GameManager.Instance.AvatarSprites.Count / lsAvatar.Count;
        if (GameManager.Instance.AvatarSprites.Count % lsAvatar.Count != 0)
        {
            _totalPage++;
        }

        _currentPage = 1;
        InitAvatarInPage(_currentPage);
    }

    private void Back()
    {
        if (_currentPage == 1) return;
        InitAvatarInPage(_currentPage - 1);
    }

    private void Up()
    {
        if (_currentPage == _totalPage) return;
        InitAvatarInPage(_currentPage + 1);
    }

    private void AvatarClick(int position)
    {
        // Turns the slot into a global sprite index, so slot 1 on page 2 with 4 buttons gives 5.
        id = position + (_currentPage - 1) * lsAvatar.Count;
        ImgForcusAvatar.gameObject.SetActive(true);
        ImgForcusAvatar.transform.position = lsAvatar[position].transform.position;
    }

    private void ChangeAvatarEvent()
    {
        // Nothing is sent until an avatar has been clicked.
        if (id < 0) return;
        GameManager.Instance.ShowLoading();
        // On success the id updates the account and the profile image, then the profile panel is
        // shown again; on failure notify shows the message.
        GameManager.Instance.Connector.UpdateAvatar(id.ToString(),
            () =>
            {
                notify.gameObject.SetActive(false);
                GameManager.Instance.AccountInfo.AvatarID = id;
                PanelProfile.Instance.imgAvatar.sprite = GameManager.Instance.AvatarSprites[id];
                GameManager.Instance.ShowAccountInfo();
                this.gameObject.SetActive(false);
                panelHoso.SetActive(true);
            },
            failMessenger =>
            {
                notify.gameObject.SetActive(true);
                notify.text = failMessenger;
            }
        );
        GameManager.Instance.HideLoading();
    }

    private void InitAvatarInPage(int page)
    {
        ImgForcusAvatar.gameObject.SetActive(false);
        for (int i = 0; i < lsAvatar.Count; i++)
        {
            // All slots are hidden first, so unused buttons stay hidden on a shorter last page.
            lsAvatar[i].gameObject.SetActive(false);
        }

        _currentPage = page;
        var from = (page - 1) * lsAvatar.Count;
        var to = page * (lsAvatar.Count);
        // With 10 sprites and 4 buttons, page 3 gives from 8 and to 12 clamped to 10, so two slots
        // show.
        if (to >= GameManager.Instance.AvatarSprites.Count)
        {
            to = GameManager.Instance.AvatarSprites.Count;
        }

        for (int i = 0; i < to - from; i++)
        {
            lsAvatar[i].gameObject.SetActive(true);
            lsAvatar[i].image.sprite = GameManager.Instance.AvatarSprites[from + i];
        }
    }
}
