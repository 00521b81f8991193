/*
 * Shows a short message as a localization key when one exists, or as literal text otherwise, and
 * hides it 1.5 seconds later. Delay starts repeated DecreaseAlpha calls at about 1.0 seconds,
 * every 0.1 seconds, until Hide cancels them.
 */
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
 using Lean;


namespace CytaLor
{
public class ToastPopup : MonoBehaviour
{
    public LeanLocalizedText contentLbl;
    public GameObject toastPopup;
    private Color color;
    public void ShowContent(string content)
    {

        // The object is activated first, because coroutines can't be started on an inactive
        // object.
        gameObject.SetActive(true);
        // Stopping old coroutines restarts both timers when a new message arrives while one is
        // still shown.
        StopAllCoroutines();
        if (contentLbl.CheckExistKey(content))
        {
            contentLbl.SetPhraseName(content);
        }
        else
        {
            contentLbl.GetComponent<Text>().text = content;
        }
        StartCoroutine(Delay());
        StartCoroutine(AutoHide());
    }

    [Obfuscation(Feature = "renaming", Exclude = true)]
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.5f);
        // This call goes 0.5 seconds after showing and delays another 0.5 seconds, so the first
        // DecreaseAlpha runs about 1.0 seconds in.
        InvokeRepeating("DecreaseAlpha", 0.5f, 0.1f);
    }


    IEnumerator AutoHide()
    {
        yield return new WaitForSeconds(1.5f);
        Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        // DecreaseAlpha is called by its string name here and in Delay, so renaming the method
        // breaks both calls.
        CancelInvoke("DecreaseAlpha");
    }

    [Obfuscation(Feature = "renaming", Exclude = true)]
    public void DecreaseAlpha()
    {
    }
}
}
