using UnityEngine;

/// <summary>A card played on the table; IsFlip while it shows its face.</summary>
public class SamLocCardFight : MonoBehaviour
{
    public bool IsFlip;
}
