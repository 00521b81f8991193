/*
 * Spins effect1 one full turn around Z every duration seconds; with duration 2 it turns 180
 * degrees per second.
 */
using UnityEngine;
namespace CytaLor
{
    public class EffectLightBattle : MonoBehaviour
    {
        public RectTransform effect1;
        public float duration;
        float progress = 0;
        // Update is called once per frame
        void Update()
        {
            if (progress <= 1f)
            {
                progress += Time.deltaTime / duration;
                // Vector3.Lerp clamps progress to 1, so a frame where progress overshoots still
                // shows exactly 360 degrees before the reset.
                effect1.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, 0), new Vector3(0, 0, 360), progress));
            }
            else
            {
                progress = 0f;
            }
        }
    }
}
