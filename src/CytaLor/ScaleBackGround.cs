/*
 * On Start, computes one uniform scale from Constant's factors. It applies that scale to every
 * listed background and element, and to whichever click-shot objects are assigned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CytaLor
{
	public class ScaleBackGround : MonoBehaviour
	{
		public List<GameObject> listBackGround;

		public List<GameObject> listElement;

		public GameObject clickShot;

		public GameObject clickShotOffline;

		private Vector3 scale;

		private void Start()
		{
			ScaleBg();
		}

		public void ScaleBg()
		{
			// Init runs only when a Constant instance exists; otherwise the static scale values
			// are used as they already stand.
			if (Constant.instance != null)
			{
				Constant.instance.Init();
			}
			// A scaleY within 0.01 of 1 selects scaleX; otherwise scaleY is used. For example,
			// scaleY 1.0 with scaleX 1.2 gives 1.2, while scaleY 0.8 gives 0.8.
			if (Constant.scaleY >= 0.99 && Constant.scaleY <= 1.01)
			{
				scale = Vector3.one * Constant.scaleX;
			}
			else
			{
				scale = Vector3.one * Constant.scaleY;
			}
			for (int i = 0; i < listBackGround.Count; i++)
			{
				listBackGround[i].transform.localScale = scale;
			}
			for (int j = 0; j < listElement.Count; j++)
			{
				listElement[j].transform.localScale = scale;
			}
			if (clickShot != null)
			{
				clickShot.transform.localScale = scale;
			}
			if (clickShotOffline != null)
			{
				clickShotOffline.transform.localScale = scale;
			}
		}
	}
}
