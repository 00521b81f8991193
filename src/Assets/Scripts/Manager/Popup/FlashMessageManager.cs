using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message popup (GameManager.Message and the games' own): shows a text after an optional delay, and hides
/// itself after time seconds when one is given.
/// </summary>
public class FlashMessageManager : MonoBehaviour
{
    public Text TxtMessage;
    public Button BtnClose;

    private void Awake()
    {
        if (BtnClose != null) BtnClose.onClick.AddListener(Hide);
    }

    public void ShowMessage(string message, float time, float delay = 0)
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        if (delay > 0)
        {
            if (TxtMessage != null) TxtMessage.text = string.Empty;
            StartCoroutine(ShowLater(message, time, delay));
            return;
        }
        if (TxtMessage != null) TxtMessage.text = message;
        if (time > 0) StartCoroutine(HideAfter(time));
    }

    public void ShowMessageNotHide(string message)
    {
        ShowMessage(message, 0);
    }

    public void ShowMessageNotEffect(string message)
    {
        ShowMessage(message, 0);
    }

    private IEnumerator ShowLater(string message, float time, float delay)
    {
        yield return new WaitForSeconds(delay);
        ShowMessage(message, time);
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
