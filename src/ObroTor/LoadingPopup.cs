/*
 * Shows a loading overlay above its siblings and counts frame time while it is visible. After
 * CONFIG.TIMEOUT_LOADING seconds it calls the optional callback once and hides itself.
 */
using System;
using UnityEngine;

namespace ObroTor
{
	public class LoadingPopup : BasePopup
	{
		private Action callBackTimeOut;
		private bool isCountTimeOut;
		private float countTimeOut;

		public LoadingPopup()
		{
		}

		public void Show(Action callBackTimeOut)
		{
			isCountTimeOut = true;
			this.callBackTimeOut = null;
			if (callBackTimeOut != null)
			{
				this.callBackTimeOut = callBackTimeOut;
			}
			gameObject.SetActive(true);
			transform.SetAsLastSibling();
		}

		public void Hide()
		{
			// Clearing the callback and the counter keeps a timeout from firing after a normal
			// hide.
			callBackTimeOut = null;
			isCountTimeOut = false;
			countTimeOut = 0;
			gameObject.SetActive(false);
		}

		void Update()
		{
			if (isCountTimeOut)
			{
				countTimeOut = countTimeOut + Time.deltaTime;
				if (countTimeOut >= CONFIG.TIMEOUT_LOADING)
				{
					if (callBackTimeOut != null)
					{
						callBackTimeOut();
					}
					Hide();
				}
			}
		}
	}
}
