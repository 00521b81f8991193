/*
 * Shows a row of per-fish numbers. StartCountDown and ResetFishValue only show and hide the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace CytaLor
{
public class FishValuePopup : MonoBehaviour {

	public List<Text> fishValue;
	public void UpdateListFishValue(int[] numberListFish){
		// The loop runs over the labels, so numberListFish needs at least fishValue.Count entries.
		for(int i = 0 ; i< fishValue.Count ; i ++){
			fishValue[i].text = numberListFish[i].ToString();
		}
	}
	public void StartCountDown(){
		//oen countdown event
		this.gameObject.SetActive(true);
	}

	public void ResetFishValue(){
		//dong countdown event

		this.gameObject.SetActive(false);


	}
}
}
