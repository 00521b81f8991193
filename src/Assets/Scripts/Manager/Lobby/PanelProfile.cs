using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The account panel: name, balance and avatar of the logged-in account, and the way to the buy screen.
/// </summary>
public class PanelProfile : BSingleton<PanelProfile>
{
    public Image imgAvatar;
    public Text TxtNickName;
    public Text TxtNormelor;
    public GameObject PanelBuyNormelor;

    public void Init()
    {
        var account = GameManager.Instance.AccountInfo;
        if (account == null) return;
        if (TxtNickName != null) TxtNickName.text = account.NickName;
        if (TxtNormelor != null) TxtNormelor.text = Utils.NumberGroup(account.NormelorBalance);
        var avatars = GameManager.Instance.AvatarSprites;
        if (imgAvatar != null && account.AvatarID >= 0 && account.AvatarID < avatars.Count) imgAvatar.sprite = avatars[account.AvatarID];
    }

    public void BuyNormelor()
    {
        gameObject.SetActive(true);
        if (PanelBuyNormelor != null) PanelBuyNormelor.SetActive(true);
    }
}
