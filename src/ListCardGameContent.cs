/*
 * Turns a ring of card-game icons as the pointer is dragged around the container's on-screen
 * centre. The drag angle is measured with Atan2 around that centre, the container is tweened to
 * that angle, and each further 12 degrees of accumulated movement rotates the ListElement order by
 * one place. The element that wraps around is turned by Count × 12 degrees so it lands at the
 * other end of the ring. At least one element is required, as both shift methods index the list
 * directly.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ListCardGameContent : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
	//============Public Variable============
	public List<GameObject> ListElement;


	//===========Instance Variable===========
	private float _baseAngle = 0;
	/// <summary>
	/// _moveAngle is the angle of the last drag event; _delta is the change since that event.
	/// </summary>
	private float _moveAngle = 0, _delta = 0;
	/// <summary>
	/// Accumulates drag angle until it reaches ±12 degrees, which triggers one list shift.
	/// </summary>
	private float _distance = 0;


    /// <summary>
    /// Rotate sang phai
    /// </summary>
    private void OnDragRight()
    {
        List<GameObject> a = new List<GameObject>();
        a.AddRange(ListElement);

        // The last element jumps forward by Count × 12 degrees: with 10 elements that is 120
        // degrees, taking it to the front of the ring.
        ListElement[ListElement.Count - 1].transform.localEulerAngles = new Vector3(0,
                                                                                    0,
                                                                                    ListElement[ListElement.Count - 1].transform.localEulerAngles.z +
                                                                                    ListElement.Count * 12);

        // The copy in a is needed because the shift overwrites ListElement while still reading the
        // old order.
        ListElement[0] = a[ListElement.Count - 1];
        
        for (int i = 1; i < ListElement.Count; i++)
        {
            ListElement[i] = a[i - 1];
        }

    }

    /// <summary>
    /// Rotate sang trai
    /// </summary>
    private void OnDragLeft()
    {
        List<GameObject> a = new List<GameObject>();

        a.AddRange(ListElement);

        // Mirror of OnDragRight: the first element is turned back by Count × 12 degrees and then
        // moved to the end of the list.
        ListElement[0].transform.localEulerAngles = new Vector3(0,
                                                                0,
                                                                ListElement[0].transform.localEulerAngles.z -
                                                                ListElement.Count * 12);

        ListElement[ListElement.Count - 1] = a[0];

        for (int i = 0; i < ListElement.Count - 1; i++)
        {
            ListElement[i] = a[i+1];
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        var dis = Camera.main.WorldToScreenPoint(transform.position);

        dis = eventData.position - (Vector2)dis;

        // Stores the pointer angle relative to the container's current rotation, so the first
        // OnDrag continues from the present orientation instead of snapping.
        _baseAngle = Mathf.Atan2(dis.y, dis.x) * Mathf.Rad2Deg - Mathf.Atan2(transform.right.y, transform.right.x) * Mathf.Rad2Deg;

    }

    public void OnDrag(PointerEventData eventData)
    {
        var dis = Camera.main.WorldToScreenPoint(transform.position);

        dis = eventData.position - (Vector2)dis;

        var tempAngle = Mathf.Atan2(dis.y, dis.x) * Mathf.Rad2Deg - _baseAngle;

        _delta = tempAngle - _moveAngle;

        // Atan2 jumps by 360 degrees across the ±180 boundary; a step beyond ±50 degrees is taken
        // as that wrap. Moving from 179 to -179 gives -358, corrected to 2.
        if (_delta < -50)
            _delta += 360;

        if (_delta > 50)
            _delta -= 360;

        _moveAngle = tempAngle;

        _distance += _delta;


        // Only one shift happens per event, and the remainder is kept: a total of 14 shifts left
        // once and leaves 2.
        if (_distance >= 12f)
        {
            OnDragLeft();
            _distance = _distance - 12;
        }
        else if (_distance <= -12f)
        {
            OnDragRight();
            _distance = _distance + 12;
        }

        // A short 0.1 s tween smooths the rotation, and each new drag event starts another tween
        // toward the latest angle.
        transform.DOLocalRotateQuaternion(Quaternion.AngleAxis(_moveAngle, Vector3.forward), 0.1f);
    }

    public void OnEndDrag(PointerEventData eventData)
    {

    }

}
