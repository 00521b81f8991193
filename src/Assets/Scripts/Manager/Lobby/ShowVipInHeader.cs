using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The VIP badge of the lobby header: the logged-in account's VIP rank.
/// </summary>
public class ShowVipInHeader : MonoBehaviour
{
    public Text TxtVip;

    public void LoadInfo()
    {
        if (TxtVip != null && GameManager.Instance.AccountInfo != null)
            TxtVip.text = "VIP " + GameManager.Instance.AccountInfo.VipMemberType;
    }
}
