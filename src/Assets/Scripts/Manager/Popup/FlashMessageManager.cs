using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shared message popup (GameManager.Message): shows a text, and hides itself after timeOut seconds
/// when one is given.
/// </summary>
public class FlashMessageManager : MonoBehaviour
{
    public Text TxtMessage;
    public Button BtnClose;

    private void Awake()
    {
        if (BtnClose != null) BtnClose.onClick.AddListener(Hide);
    }

    public void Show(string message, float timeOut = 0)
    {
        gameObject.SetActive(true);
        if (TxtMessage != null) TxtMessage.text = message;
        StopAllCoroutines();
        if (timeOut > 0) StartCoroutine(HideAfter(timeOut));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private IEnumerator HideAfter(float timeOut)
    {
        yield return new WaitForSeconds(timeOut);
        Hide();
    }
}
