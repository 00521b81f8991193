/*
 * Fills a waiting-room player card with the name passed through formatUsername with 10, the
 * formatted money, the VIP name and icon, and an avatar from GameManager's shared sprite list.
 */
namespace CytaLor
{
    using UnityEngine;
    using UnityEngine.UI;

    public class WaitingPlayer : MonoBehaviour
    {
        public Text usernameLbl;
        public Text moneyLbl;
        public Text levelLbl;
        public Image avatar;

        public GameObject iconVip;

        public void SetPlayerInfo(string nickname, long money, int vipId, int avatarId)
        {
            usernameLbl.text = AppUtils.formatUsername(nickname, 10);
            moneyLbl.text = AppUtils.formatMoney4(money);
            // The VIP icon shows only for vipId 4 and above.
            if (vipId >= 4)
            {
                iconVip.SetActive(true);
            }
            else
            {
                iconVip.SetActive(false);
            }
            levelLbl.text = AppUtils.GetVipName(vipId);
            SetAvatar(avatarId);
        }

        public void SetAvatar(int id)
        {
            // An id past the end of AvatarSprites falls back to the first sprite; for example,
            // with 5 sprites, id 5 uses index 0.
            if (BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count < id + 1)
            {
                avatar.sprite = BDontDestroySingleton<GameManager>.Instance.AvatarSprites[0];
            }
            else
                avatar.sprite = BDontDestroySingleton<GameManager>.Instance.AvatarSprites[id];

        }
    }
}
