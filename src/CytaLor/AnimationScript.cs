/*
 * Cycles an Image through spriteArray, showing the first sprite at once and then advancing one
 * frame every half second, wrapping back to index 0 after the last sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

namespace CytaLor
{
	public class AnimationScript : MonoBehaviour
	{
		public Sprite[] spriteArray;
		public Image animationImage;
		[HideInInspector]
		private int index;

		void Start()
		{
			ShowImage();
		}

		public void ShowImage()
		{
			index = 0;
			animationImage.sprite = spriteArray[0];

			InvokeRepeating ("NextFrame", 0.5f, 0.5f);
		}

        /// <summary>
        /// InvokeRepeating finds this method by its string name, so renaming it silently stops the
        /// animation.
        /// </summary>
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public void NextFrame()
		{
			index ++;
			if(index >= spriteArray.Length)
				index = 0;
			animationImage.sprite = spriteArray[index];
		}
	}
}
