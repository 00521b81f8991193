/*
 * On each enable, plays myTween after a 0.01 s wait; on disable, kills the HOTween tweens
 * registered under myTween.id.
 */
using Holoville.HOTween;
using System.Collections;
using UnityEngine;

namespace CytaLor
{
	public class PauseTween : MonoBehaviour
	{
		public MyTween myTween;

		private void OnEnable()
		{
			base.StartCoroutine(PlayProgress());
		}

		private IEnumerator PlayProgress()
		{
			yield return new WaitForSeconds(0.01f);
			myTween.PlayTween(null);
			yield break;
		}

		private void OnDisable()
		{
			HOTween.Kill(myTween.id);
		}
	}
}
