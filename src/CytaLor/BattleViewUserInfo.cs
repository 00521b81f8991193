/*
 * Holds the two Text fields of one leaderboard row: the name and the points.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class BattleViewUserInfo : MonoBehaviour
    {
        public Text userName;
        public Text money;
    }
}
