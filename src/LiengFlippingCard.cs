/*
 * Shows a hand of three face-up cards with a seconds countdown; Init activates the object, lays
 * out the cards and starts the timer coroutine, and Hide deactivates the object, which also stops
 * that coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Lieng;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable InconsistentNaming
public class LiengFlippingCard : MonoBehaviour
{
	public  Image Card1;
	public  Image Card2;
	public  Image Card3;
	public Text TxtTimer;

	public void Init(List<Card> cards, int timer)
	{
		gameObject.SetActive(true);

		// The cards are spread 10 units apart horizontally at a height of -40.
		Card1.GetComponent<RectTransform>().localPosition = new Vector3(-10f, -40f, 0f);
		Card2.GetComponent<RectTransform>().localPosition = new Vector3(0f, -40f, 0f);
		Card3.GetComponent<RectTransform>().localPosition = new Vector3(10f, -40f, 0f);
		Card1.sprite = BSingleton<LiengManager>.Instance.CardSprites[cards[0].OrdinalValue];
		Card2.sprite = BSingleton<LiengManager>.Instance.CardSprites[cards[1].OrdinalValue];
		Card3.sprite = BSingleton<LiengManager>.Instance.CardSprites[cards[2].OrdinalValue];

		StartCoroutine(ShowTimer(timer));
	}

	
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	private IEnumerator ShowTimer(int timer)
	{
		// The count includes zero, so a timer of 3 shows 3s, 2s, 1s and 0s over about four
		// seconds.
		while (timer >= 0)
		{
			TxtTimer.text = timer + "s";
			yield return new WaitForSeconds(1);
			timer--;
		}
	}
}
