/*
 * Holds a single jackpot Text reference and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
	public class ContentJackpotIngame : MonoBehaviour
	{
		public Text jackpotText;

	}
}
