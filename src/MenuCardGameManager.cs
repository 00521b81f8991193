/*
 * Runs a horizontal two-slide carousel. A drag longer than 20 pixels steps the slide index forward
 * or back and wraps at either end. Meanwhile the transform tweens 1020 units along X per step, and
 * a row of indicator images marks the current slide. _positionX holds the tween target, and
 * _isMoving blocks new steps until the current tween completes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuCardGameManager : MonoBehaviour, 
    IBeginDragHandler,
    IEndDragHandler,
    IDragHandler
{
    /// <summary>
    /// Current slide index, kept between 0 and MaxSlide - 1.
    /// </summary>
    private int _slide = 0;

    public const int MaxSlide = 2;

    private bool _isMoving = false;

    public List<Image> ImgSlides;
    
    private float _beginPositionX;
    private float _positionX;

    private Coroutine _moveCoroutine;

    // Use this for initialization
    void Start()
    {
        _slide = 0;
        // Slide 0 sits at X 520; slide 1 sits at 520 - 1020 = -500.
        _positionX = 520f;

        transform.localPosition = new Vector3(520f, 0 ,0);
        ShowSlide(0);
    }

    public void ShowSlide(int pos)
    {
        // ImgSlides needs at least MaxSlide entries; the one at pos gets 18x18 and the others
        // 15x15, each with its own color.
        for (var i = 0; i < MaxSlide; i++)
        {
            ImgSlides[i].color = i != pos ? Utils.HexToColor("4D174CFF") : Utils.HexToColor("FFFFFF80");
            ImgSlides[i].rectTransform.sizeDelta = i != pos ? new Vector2(15, 15) : new Vector2(18, 18);
        }
    }

    public void MoveSlide(bool isRight)
    {
        // Stopping any earlier coroutine keeps only one move coroutine running.
        if (_moveCoroutine != null)
        {
            StopCoroutine(_moveCoroutine);
        }

        _moveCoroutine = StartCoroutine(IeMoveTo(isRight));
    }

    IEnumerator IeMoveTo(bool isRight)
    {
        _isMoving = true;

        // Moving right lowers the target by 1020, while moving left raises it by 1020.
        _positionX = !isRight ? _positionX + 1020 : _positionX - 1020;

        yield return transform.DOLocalMoveX(_positionX, 0.2F).WaitForCompletion();
        
        _isMoving = false;
    }

    void OnDragRight()
    {
        if(_isMoving)
            return;
        
        if (_slide < MaxSlide - 1)
        {
            _slide++;
            ShowSlide(_slide);
            MoveSlide(true);
        }
        else
        {
            _slide = 0;
            // Wrapping from the last slide: the target is reset to -500 so the leftward step lands
            // at 520, slide 0's position.
            _positionX = -500;

            ShowSlide(_slide);
            MoveSlide(false);

        }
    }
    
    void OnDragLeft()
    {
        if(_isMoving)
            return;
        
        if (_slide > 0)
        {
            _slide--;
            
            ShowSlide(_slide);
            MoveSlide(false);
        }
        else
        {
            _slide = MaxSlide - 1;

            // With MaxSlide 2, this gives 1540 - 1020 = 520, and the rightward step then lands at
            // -500, slide 1's position.
            _positionX = 1540 - 1020 * _slide;
            
            ShowSlide(_slide);
            MoveSlide(true);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _beginPositionX = eventData.position.x;
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Ending more than 20 pixels left of the start advances to the next slide, and more than
        // 20 to the right goes back; shorter drags do nothing.
        if (_beginPositionX > eventData.position.x + 20)
            OnDragRight();
        else if (_beginPositionX < eventData.position.x - 20)
        {
            OnDragLeft();
        }
    }
}
