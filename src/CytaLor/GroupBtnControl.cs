/*
 * Opens and closes a button group by animating a radial Image fill over duration seconds.
 * ChangeButton flips isClick and starts either ShowGroup or HideGroup. isPlay blocks any new
 * toggle while a coroutine is running. Hide reverses the fill direction used by Show, and Start
 * calls Reset, so the group begins hidden with an empty fill.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
	public class GroupBtnControl : MonoBehaviour
	{
		public bool isClick = true;

		public bool clockWise = true;

		public Image background;

		public RectTransform trans;

		public float duration;

		private float progress;

		public bool isPlay;

		public GameObject objBackground;

		private void Start()
		{
			Reset();
		}

		public void ChangeButton()
		{
			if (!isPlay)
			{
				// isClick holds the current open state; Reset leaves it false, so the first toggle
				// opens the group.
				if (!isClick)
				{
					ShowGroup();
					isClick = true;
				}
				else
				{
					HideGroup();
					isClick = false;
				}
			}
		}

		private void ShowGroup()
		{
			objBackground.SetActive(true);
			background.fillClockwise = clockWise;
			progress = 0f;
			if (!isPlay)
			{
				isPlay = true;
				base.StartCoroutine(ShowNofityProcess());
			}
		}

		private IEnumerator ShowNofityProcess()
		{
			while (progress < 1f)
			{
				// progress and fillAmount grow by the same step, so the fill gains about one full
				// unit over duration seconds. For example, with duration 0.5 at 60 fps, each step
				// is about 0.033 and the loop runs for about 30 frames.
				progress += Time.deltaTime / duration;
				background.fillAmount += Time.deltaTime / duration;
				yield return new WaitForEndOfFrame();
			}
			isPlay = false;
			yield break;
		}

		public void HideGroup()
		{
			if (!clockWise)
			{
				background.fillClockwise = true;
			}
			else
			{
				background.fillClockwise = false;
			}
			progress = 0f;
			if (!isPlay)
			{
				isPlay = true;
				base.StartCoroutine(HideNofityProcess());
			}
		}

		private IEnumerator HideNofityProcess()
		{
			while (progress < 1f)
			{
				progress += Time.deltaTime / duration;
				background.fillAmount -= Time.deltaTime / duration;
				yield return new WaitForEndOfFrame();
			}
			isPlay = false;
			// The background object is deactivated only once the drain finishes, so it stays
			// visible during the animation.
			objBackground.SetActive(false);
			yield break;
		}

		public void Reset()
		{
			if (!clockWise)
			{
				background.fillClockwise = true;
			}
			else
			{
				background.fillClockwise = false;
			}
			background.fillAmount = 0f;
			isClick = false;
			objBackground.SetActive(false);
		}

		/// <summary>
		/// Clears the flags without stopping a running coroutine or changing the fill.
		/// </summary>
		public void ResetBtn()
		{
			isClick = false;
			isPlay = false;
		}
	}
}
