/*
 * Pulses the alpha of a white Image between startValue and endValue. Start sets alpha to
 * startValue. Each Update lowers it to endValue, clamps, and reverses, then raises it back to
 * startValue and reverses again.
 */
using UnityEngine;
using UnityEngine.UI;
namespace CytaLor
{
    public class ChangeAlpha : MonoBehaviour
    {
        public Image image;
        public float startValue;
        public float endValue;
        public float time;
        /// <summary>
        /// False while fading toward endValue and true while fading back toward startValue.
        /// </summary>
        bool isUp = false;

        void Start()
        {
            Color temp = new Color(1, 1, 1, startValue);
            image.color = temp;
        }

        // Update is called once per frame
        void Update()
        {
            float value = image.color.a;
            if (!isUp)
            {
                // The per-frame step is deltaTime * time / (startValue - endValue); with start 1,
                // end 0.5 and time 1, alpha drops 2 per second, so each leg takes 0.25 seconds.
                value -= (Time.deltaTime / (startValue - endValue)) * time;
                if (value < endValue)
                {
                    value = endValue;
                    isUp = true;
                }
            }
            else
            {
                value += (Time.deltaTime / (startValue - endValue)) * time;
                if (value > startValue)
                {
                    value = startValue;
                    isUp = false;
                }
            }
            // RGB is forced to white every frame, which replaces any tint set elsewhere.
            Color temp = new Color(1, 1, 1, value);
            image.color = temp;
        }
    }
}
