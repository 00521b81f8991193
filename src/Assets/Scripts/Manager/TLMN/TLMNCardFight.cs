using UnityEngine;

namespace Assets.Scripts.Manager.TLMN
{
    /// <summary>A card played on the table; IsFlip while it shows its face.</summary>
    public class TLMNCardFight : MonoBehaviour
    {
        public bool IsFlip;
    }
}
