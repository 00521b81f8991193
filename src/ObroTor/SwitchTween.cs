/*
 * Maps an EASE_TYPE to the HOTween EaseType with the same numeric value via Enum.Parse.
 */
using UnityEngine;
using Holoville.HOTween;

namespace ObroTor
{
	public class SwitchTween
	{
		public static EaseType SwitchEaseType(EASE_TYPE sourceType) {
			int sourceValue = (int)sourceType;
			return (EaseType) System.Enum.Parse(typeof(EaseType), sourceValue.ToString());
		}
	}   
}
