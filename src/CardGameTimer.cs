/*
 * Animates a countdown ring. The fill goes from 0 to 1 over the full time while the colour goes
 * green to yellow in the first half and yellow to red in the second, then the timer hides itself.
 * Calling Show again stops the running coroutine and kills all three tweens, so an old countdown
 * cannot keep animating or hide the new one.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CardGameTimer : MonoBehaviour
{
    [SerializeField] public Image ImgTimer;
    private Coroutine _myCoroutine;
    private Tween _myTween1;
    private Tween _myTween2;
    private Tween _myTween3;

    public void Show(int time)
    {
        gameObject.SetActive(true);
        ImgTimer.color = Color.green;
        ImgTimer.fillAmount = 0;
        if (_myCoroutine != null)
        {
            StopCoroutine(_myCoroutine);
            _myTween1.Kill();
            _myTween2.Kill();
            _myTween3.Kill();
        }
        _myCoroutine = StartCoroutine(IeShow(time));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        _myTween1.Kill();
        _myTween2.Kill();
        _myTween3.Kill();
    }

    private IEnumerator IeShow(int duration)
    {
        // The fill tween runs in parallel and is not awaited. The two colour halves add up to the
        // same duration: with time 10, the ring is yellow at 5 s and red at 10 s, then it hides.
        _myTween1 = ImgTimer.DOFillAmount(1, duration).SetAutoKill(true);
        _myTween2 = ImgTimer.DOColor(Color.yellow, duration/2f).SetAutoKill(true);
        yield return _myTween2.WaitForCompletion();

        _myTween3 = ImgTimer.DOColor(Color.red, duration/2f);
        yield return _myTween3.WaitForCompletion();

        Hide();
    }
}
