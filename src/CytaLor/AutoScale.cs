/*
 * On start, moves the object to the scale-adjusted position that AppUtils computes from its local
 * x and y, and scales it uniformly by Constant.scaleX.
 */
using UnityEngine;

namespace CytaLor
{
	public class AutoScale : MonoBehaviour
	{
		void Start () 
		{
			Vector2 pos; 
			pos = new Vector2(transform.localPosition.x, transform.localPosition.y);

            Vector2 newPos;
            newPos = AppUtils.GetPositonFollowScale(pos.x, pos.y);

			transform.localPosition = newPos;

			transform.localScale = Vector3.one * Constant.scaleX;
		}
	}
}
