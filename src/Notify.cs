/*
 * Hides this notification object three seconds after it becomes active, restarting the timer on
 * each re-enable.
 */
using UnityEngine;
using System.Collections;

public class Notify : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (DestroyNotify ());
	}
	void OnEnable(){
		StartCoroutine (DestroyNotify ());
	}
	IEnumerator DestroyNotify ()
	{
		yield return new WaitForSeconds (3);
		// Deactivating stops this coroutine, so OnEnable starts a fresh timer.
		gameObject.SetActive (false);
	}
}
