/*
 * Animates one slot of the jackpot reel. StartRunEffect speeds up its animator. StopRunEffect
 * hides the animator and raises one jackpot text object, the requested one or a random one, in a
 * rise-and-settle tween. EndEffect puts the text back and restores the animator for the next run.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class SicboJackPotEffectElement : MonoBehaviour {

	// Use this for initialization
    public Animator effect;

    public List<GameObject> lsTextJackpot;
    private Vector3 startPostionTextJackpot;
    private GameObject _currentTextJackpot;
    void Start () {
	    // The first text's local position is used as the rest position for all text objects, so
	    // they must share one starting spot.
	    this.startPostionTextJackpot = lsTextJackpot[0].GetComponent<RectTransform>().localPosition;
	}

    public void StartRunEffect()
    {
        this.effect.speed = 2.5f;
    }

    /// <summary>
    /// With jackpotID 0 a random text from the first four is shown. Otherwise index jackpotID-1 is
    /// shown, so ids 1–4 map to indices 0–3. The coroutine lasts about one second.
    /// </summary>
    public IEnumerator StopRunEffect(int jackpotID = 0)
    {
        effect.speed = 1f;
        effect.gameObject.SetActive(false);
        if (jackpotID == 0)
        {
            var r = new Random();
            // Next(4) yields 0–3, so lsTextJackpot needs at least four entries.
            int randomJackpot = r.Next(4);
            _currentTextJackpot = lsTextJackpot[randomJackpot];
            _currentTextJackpot.SetActive(true);
            Debug.Log(startPostionTextJackpot.y);
            // Moves 41 units above rest over 0.5 s, then settles back to 29 above rest.
            _currentTextJackpot.GetComponent<RectTransform>().DOLocalMoveY(startPostionTextJackpot.y+41f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            _currentTextJackpot.GetComponent<RectTransform>().DOLocalMoveY(startPostionTextJackpot.y+29f, 0.5f);
            yield return new WaitForSeconds(0.5f);

            Debug.Log(_currentTextJackpot.GetComponent<RectTransform>().localPosition.y);
            Debug.Log(_currentTextJackpot.transform.position.y);
        }
        else
        {
            _currentTextJackpot = lsTextJackpot[jackpotID-1];
            _currentTextJackpot.SetActive(true);
            Debug.Log(startPostionTextJackpot.y);
            _currentTextJackpot.GetComponent<RectTransform>().DOLocalMoveY(startPostionTextJackpot.y + 41f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            _currentTextJackpot.GetComponent<RectTransform>().DOLocalMoveY(startPostionTextJackpot.y + 29f, 0.5f);
            yield return new WaitForSeconds(0.5f);

            Debug.Log(_currentTextJackpot.GetComponent<RectTransform>().localPosition.y);
        }
        
    }

    /// <summary>
    /// Clears _currentTextJackpot's position and visibility only; the animator speed was already
    /// reset in StopRunEffect.
    /// </summary>
    public void EndEffect()
    {
        effect.gameObject.SetActive(true);
        if (_currentTextJackpot != null)
        {
            _currentTextJackpot.GetComponent<RectTransform>().localPosition = startPostionTextJackpot;
            _currentTextJackpot.SetActive(false);
        }
        
    }
	// Update is called once per frame
	void Update () {
		
	}
}
