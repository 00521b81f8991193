using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shared confirm popup (GameManager.MessageConfirmer, MessageYesNoConfirmer): a text with an OK (yes)
/// and, for the yes/no one, a cancel button; each closes the popup, then runs its action when one is given.
/// </summary>
public partial class MessageConfirm : MonoBehaviour
{
    public Text TxtMessage;
    public Button BtnYes;
    public Button BtnNo;
    private Action _yes;
    private Action _no;

    private void Awake()
    {
        if (BtnYes != null) BtnYes.onClick.AddListener(() => Close(_yes));
        if (BtnNo != null) BtnNo.onClick.AddListener(() => Close(_no));
    }

    public void Show(string message, Action yes, Action no = null)
    {
        _yes = yes;
        _no = no;
        if (TxtMessage != null) TxtMessage.text = message;
        gameObject.SetActive(true);
    }

    private void Close(Action action)
    {
        gameObject.SetActive(false);
        if (action != null) action();
    }
}
