using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// MessageConfirm's part for the slot tournaments: hiding, and a question that answers "no" by itself when its time runs out.
/// </summary>
public partial class MessageConfirm
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public IEnumerator ShowWithTimer(string message, Action yes, Action no, float time = 10f)
    {
        Show(message, yes, no);
        var end = Time.time + time;
        while (gameObject.activeSelf && Time.time < end)
        {
            yield return null;
        }
        if (gameObject.activeSelf)
        {
            Close(no);
        }
    }
}
