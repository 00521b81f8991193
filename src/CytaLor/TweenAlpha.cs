/*
 * Pulses an image's alpha between 0 and 1 while Show is in effect. Hide freezes the alpha at its
 * current value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class TweenAlpha : MonoBehaviour
    {
        public Image image;
        public float duration;
        float ratio;
        bool isPlay;
        /// <summary>
        /// Direction flag: true fades in, false fades out. It starts false and ratio starts at 0,
        /// so the first frame steps just below 0 and then turns upward.
        /// </summary>
        bool isScale;

        void Start()
        {
            isScale = false;
        }

        public void Show()
        {
            isPlay = true;
        }

        public void Hide()
        {
            isPlay = false;
        }

        void Update()
        {
            if (isPlay)
            {
                if (isScale)
                {
                    // With a duration of 0.5, one fade takes 0.5 s and a full pulse about 1 s.
                    // ratio is not clamped, so alpha can pass 0 or 1 by one frame's step before
                    // reversing.
                    ratio += Time.deltaTime / duration;

                    if (ratio >= 1)
                    {
                        isScale = false;
                    }
                    image.color = new Color(image.color.r, image.color.g, image.color.b, ratio);
                }
                else
                {
                    ratio -= Time.deltaTime / duration;

                    if (ratio <= 0)
                    {
                        isScale = true;
                    }
                    image.color = new Color(image.color.r, image.color.g, image.color.b, ratio);
                }

            }
        }
    }
}
