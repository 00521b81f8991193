/*
 * Plays a one-shot flip-book on an Image when the gun changes. ShowImage restarts from the first
 * sprite, a coroutine advances one sprite each time duration seconds pass, and the Image is hidden
 * after the last sprite. Reset stops it and hides it at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace CytaLor
{
    public class AnimationEffectGun : MonoBehaviour
    {
        public Sprite[] spriteArray;
        public Image animationImage;

        private int index = 0;
        private float progress;
        public float duration = 0.2f;

        public void ShowImage()
        {
            StopAllCoroutines();
            progress = 0;
            index = 0;
            animationImage.sprite = spriteArray[index];
            if(!animationImage.gameObject.activeInHierarchy)
            {
                animationImage.gameObject.SetActive(true);
            }
            animationImage.sprite = spriteArray[0];
            StartCoroutine(NextFrame());
        }


        private IEnumerator NextFrame()
        {
            // Advances Length - 1 times: with 5 sprites and duration 0.2, the last sprite appears
            // after about 0.8 s. progress resets to 0 instead of carrying the remainder, so at
            // most one sprite advances per frame.
            while (index < spriteArray.Length - 1)
            {
                progress += Time.deltaTime / duration;
                if (progress >= 1)
                {
                    progress = 0;
                    index++;
                    animationImage.sprite = spriteArray[index];
                }
                yield return null;
            }
            animationImage.gameObject.SetActive(false);
        }

        // Khi roi phong se goi
        public void Reset()
        {
            StopAllCoroutines();
            progress = 0;
            index = 0;
            animationImage.gameObject.SetActive(false);
        }
    }
}
