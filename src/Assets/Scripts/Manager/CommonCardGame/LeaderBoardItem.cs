/*
 * Fills one leaderboard row and makes it visible. Each UI field is optional and is skipped when
 * not assigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.CommonCardGame
{
    /// <summary>A row of a room's leaderboard: rank, name, winnings, avatar and the verified mark.</summary>
    public class LeaderBoardItem : MonoBehaviour
    {
        public Text TxtRank;
        public Text TxtName;
        public Text TxtMoney;
        public Image ImgAvatar;
        public GameObject ImgVerified;

        public void SetValue(string rank, string nickName, long money, int avatar, bool isVerified)
        {
            gameObject.SetActive(true);
            if (TxtRank != null) TxtRank.text = rank;
            if (TxtName != null) TxtName.text = nickName;
            if (TxtMoney != null) TxtMoney.text = Utils.NumberGroup(money);
            var avatars = GameManager.Instance.AvatarSprites;
            // The avatar is an index into GameManager's sprite list. An index outside 0 to
            // Count-1, such as 10 with ten sprites, leaves the previous sprite in place.
            if (ImgAvatar != null && avatar >= 0 && avatar < avatars.Count) ImgAvatar.sprite = avatars[avatar];
            if (ImgVerified != null) ImgVerified.SetActive(isVerified);
        }
    }
}
