/*
 * Lets the player pick a chip value from five buttons and animates chips flying to where a bet
 * lands. ChangeBetValue stores the value in RouletteManager.Instance.BetValue and moves the chip
 * image onto the chosen button. That spot becomes the start point for StartMoveChip, which flies a
 * pooled copy of the chip to a target and hides it after 0.15 seconds so GetChipBet can reuse it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using DG.Tweening;

public class RouletteBetValueManager : MonoBehaviour {

	public Button btnBet1K, btnBet5K, btnBet10K, btnBet100K,btnBet1M;						
	public Image chipbet;

	private Vector3 currentPosition;

	private List<Image> lsChipBet = new List<Image>();

	// Use this for initialization
	void Start () {
	    btnBet1K.onClick.AddListener (() => {
			ChangeBetValue(1000);	
		});
		btnBet5K.onClick.AddListener (() => {
			ChangeBetValue(5000);	
		});
		btnBet10K.onClick.AddListener (() => {
			ChangeBetValue(10000);	
		});
		btnBet100K.onClick.AddListener (() => {
			ChangeBetValue(100000);	
		});
		btnBet1M.onClick.AddListener (() => {
			ChangeBetValue(1000000);	
		});
		currentPosition = chipbet.transform.position;
	}

	private void ChangeBetValue(int betValue){
		// All buttons are unlocked first so that only the newly chosen one ends up locked, which
		// marks the current selection.
		btnBet1K.interactable = true;
		btnBet5K.interactable = true;
		btnBet10K.interactable = true;
		btnBet100K.interactable = true;
		btnBet1M.interactable = true;

		if (betValue == 1000) {
			chipbet.sprite = btnBet1K.image.sprite;	
			chipbet.transform.position = btnBet1K.transform.position;
			btnBet1K.interactable = false;
		}
		if (betValue == 5000) {

			chipbet.sprite = btnBet5K.image.sprite;	
			chipbet.transform.position = btnBet5K.transform.position;

			btnBet5K.interactable = false;
		}
		if (betValue == 10000) {

			chipbet.sprite = btnBet10K.image.sprite;	
			chipbet.transform.position = btnBet10K.transform.position;

			btnBet10K.interactable = false;
		}

		if (betValue == 100000) {

			chipbet.sprite = btnBet100K.image.sprite;	
			chipbet.transform.position = btnBet100K.transform.position;

			btnBet100K.interactable = false;
		}
		if (betValue == 1000000) {

			chipbet.sprite = btnBet1M.image.sprite;	
			chipbet.transform.position = btnBet1M.transform.position;

			btnBet1M.interactable = false;
		}

		btnBet1K.image.SetNativeSize ();
		btnBet5K.image.SetNativeSize ();
		btnBet10K.image.SetNativeSize ();
		btnBet100K.image.SetNativeSize ();
		btnBet1M.image.SetNativeSize ();
		currentPosition = chipbet.transform.position;
		// A value other than the five listed still becomes the bet value, but the chip image and
		// its position stay as they were.
		RouletteManager.Instance.BetValue = betValue;
	}

	public void StartMoveChip(Vector3 target){
		StartCoroutine (MoveChip(target));
	}

	IEnumerator MoveChip(Vector3 target){
		
		Image newchipBet = GetChipBet ();
		newchipBet.transform.position = currentPosition;
		newchipBet.gameObject.SetActive (true);
		newchipBet.transform.DOMove (target, 0.15f);
		// The wait matches the tween length, so the chip hides on arrival and goes back to the
		// pool.
		yield return new WaitForSeconds (0.15f);
		newchipBet.gameObject.SetActive (false);
	}

	/// <summary>
	/// Any inactive clone is reused. When all clones are in flight, for example three bets placed
	/// within 0.15 seconds, a new one is cloned and the pool grows.
	/// </summary>
	private Image GetChipBet(){
		for (int i = 0; i < lsChipBet.Count;i++){
			if (!lsChipBet [i].gameObject.activeInHierarchy) 
				return lsChipBet [i];	
		}

		Image newchipBet = Instantiate<Image> (chipbet);
		newchipBet.transform.SetParent (chipbet.transform.parent);
		newchipBet.transform.localScale = Vector3.one;
		newchipBet.transform.localPosition = Vector3.zero;
		newchipBet.gameObject.SetActive (false);
		// As first sibling, the clone draws behind the other children of the chip's parent.
		newchipBet.transform.SetAsFirstSibling ();

		lsChipBet.Add (newchipBet);

		return newchipBet;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
