/*
 * Holds avatar sprites behind a static accessor. The first instance to wake stays registered and
 * later ones are ignored.
 */
using UnityEngine;

namespace CytaLor
{
	public class AvatarContent : MonoBehaviour
	{
		public Sprite[] image;

		private static AvatarContent _instance = null;
		public static AvatarContent getInst()
		{
			return _instance;
		}

		private void Awake()
		{
			if(_instance == null)
				_instance = this;
		}
	}
}
