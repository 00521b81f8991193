/*
 * On start, calls Init on Constant if an instance exists, then sizes this RectTransform to
 * Constant's canvas width and height.
 */
using UnityEngine;

namespace CytaLor
{
	public class AutoSize : MonoBehaviour
	{
		void Start()
		{
			if (Constant.instance != null) 
			{
				Constant.instance.Init ();
			}

			gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Constant.canvasWidth, Constant.canvasHeight);
		}
	}
}
