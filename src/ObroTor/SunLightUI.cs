/*
 * Animates sun glare on a child Image named "Image" with a three-phase state machine driven by one
 * timer. After 10 idle seconds the light fades in over 4.5 seconds, then fades out over another
 * 4.5, turning steadily the whole time. At the end it picks a new random scale and waits again.
 */
using UnityEngine;
using UnityEngine.UI;
namespace ObroTor
{
    public class SunLightUI : MonoBehaviour
    {
        private const float TIME_SHOW_LIGHT = 10f;
        private const float TIME_MOVE = 4.5f;

        //giam size de thay animation to ra
        private const int MIN_SIZE = 70;
        private const int MAX_SIZE = 100;

        private const float START_EULER = 60;

        private const float FACTOR_CHANGE_PERCENT = 100f;

        private Color START_COLOR = new Color(1, 1, 1, 0);
        private Color END_COLOR = new Color(1, 1, 1, 1);

        private Image sunLight;
        private float countTime;
        private LIGHT_STATE state;

        public void CreateReference()
        {
            sunLight = MiniDragonUtils.FindChildByName<Image>(this.gameObject, "Image");
        }

        private void Awake()
        {
            CreateReference();
        }

        private void Update()
        {
            countTime += Time.deltaTime;
            if (state == LIGHT_STATE.NONE)
            {
                if (countTime >= TIME_SHOW_LIGHT)
                {
                    // Entering GLOW resets the timer and puts the image at 60 degrees and fully
                    // transparent, so each cycle starts from the same pose.
                    state = LIGHT_STATE.GLOW;
                    countTime = 0;
                    sunLight.transform.localEulerAngles = new Vector3(0, 0, START_EULER);
                    sunLight.color = START_COLOR;
                }
            }
            else if (state == LIGHT_STATE.GLOW)
            {
                if (countTime < TIME_MOVE)
                {
                    var color = sunLight.color;
                    color.a += Time.deltaTime / TIME_MOVE;
                    sunLight.color = color;
                    // Turns by START_EULER / 2 over TIME_MOVE, which is 30 degrees in 4.5 seconds,
                    // so GLOW carries z from 60 to about 30.
                    sunLight.transform.localEulerAngles = new Vector3(0, 0, sunLight.transform.localEulerAngles.z - Time.deltaTime * START_EULER / 2 / TIME_MOVE);
                }
                else
                {
                    state = LIGHT_STATE.BLUR;
                    countTime = 0;
                    // Snapping to exactly 30 degrees and full alpha removes the drift left by
                    // frame-sized steps before BLUR turns the remaining 30 degrees toward 0.
                    sunLight.transform.localEulerAngles = new Vector3(0, 0, 30);
                    sunLight.color = END_COLOR;
                }
            }
            else if (state == LIGHT_STATE.BLUR)
            {
                if (countTime < TIME_MOVE)
                {
                    var color = sunLight.color;
                    color.a -= Time.deltaTime / TIME_MOVE;
                    sunLight.color = color;
                    sunLight.transform.localEulerAngles = new Vector3(0, 0, sunLight.transform.localEulerAngles.z - Time.deltaTime * START_EULER / 2 / TIME_MOVE);
                }
                else
                {
                    state = LIGHT_STATE.NONE;
                    countTime = 0;
                    // The int overload of Random.Range excludes its maximum, so size is 70 to 99
                    // and the scale 0.70 to 0.99. The scale changes only when a BLUR phase ends.
                    var size = Random.Range(MIN_SIZE, MAX_SIZE);
                    sunLight.transform.localEulerAngles = new Vector3(0, 0, START_EULER);
                    sunLight.color = START_COLOR;
                    sunLight.transform.localScale = size / FACTOR_CHANGE_PERCENT * Vector3.one;
                }
            }
        }
    }
}
