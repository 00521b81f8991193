using UnityEngine;

/// <summary>
/// Marks a UI element that reacts to touch (the roulette gates carry one).
/// </summary>
public class UITouch : MonoBehaviour
{
}
