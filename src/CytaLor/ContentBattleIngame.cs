/*
 * Holds inspector references for the in-battle leaderboard panel and per-player info views.
 */
using UnityEngine;

namespace CytaLor
{
    public class ContentBattleIngame : MonoBehaviour
    {
        public RectTransform infoLeaderBoard;
        public RectTransform WhiteLine;
        public BattleViewUserInfo[] userInfoView;
    }
}
