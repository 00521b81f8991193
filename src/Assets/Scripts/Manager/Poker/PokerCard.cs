using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Poker
{
    /// <summary>A card on the Poker table: its value (-1 face down), its image and border, and whether it was dealt face up.</summary>
    public class PokerCard : MonoBehaviour
    {
        [HideInInspector]
        public int Value = -1;

        public Image Image;

        public Image Border;

        [HideInInspector]
        public bool IsFlip;
    }
}
