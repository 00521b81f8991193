/*
 * Holds background textures behind a static accessor that keeps the first instance to wake.
 * getInst returns null before any has woken.
 */
using UnityEngine;

namespace CytaLor
{
	public class BackgroundContent : MonoBehaviour
	{
		public Texture[] bg;

		private static BackgroundContent _instance = null;
		public static BackgroundContent getInst()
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
