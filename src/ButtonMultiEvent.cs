using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A button that reports its press and its release apart (held to repeat, as the line buttons do).
/// </summary>
public class ButtonMultiEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public UnityEvent evtBtnDown = new UnityEvent();
    public UnityEvent evtBtnUp = new UnityEvent();

    public void OnPointerDown(PointerEventData eventData)
    {
        evtBtnDown.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        evtBtnUp.Invoke();
    }
}
