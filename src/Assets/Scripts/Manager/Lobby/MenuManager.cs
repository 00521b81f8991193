using UnityEngine;

/// <summary>
/// The lobby menu of the portal's first scene; GameManager.MenuManager points at it.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public GameObject PanelRegister;
}
