using System;
using UnityEngine;

/// <summary>
/// The date picker of the event boards: a picked day is handed to CallWhenChooseDay and the picker closes.
/// </summary>
public class Calendar : MonoBehaviour
{
    public Action<int, int, int> CallWhenChooseDay;

    public void ChooseDay(int day, int month, int year)
    {
        Close();
        if (CallWhenChooseDay != null)
            CallWhenChooseDay(day, month, year);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
