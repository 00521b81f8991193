/*
 * Unity component holding three public Button references, which Unity serializes for Inspector
 * assignment.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IosHeader : MonoBehaviour
{
    public Button BtnLogin;
    public Button BtnRegister;
    public Button BtnExit;

    void Start()
    {
    }
}
