/*
 * Shows the full-screen background image for the login, lobby and in-game screens, and can shake
 * it for a given time. VibrateScreen starts a coroutine that moves the image toward random offsets
 * in steps of one fifteenth of a second. StopVibrate ends the coroutines and puts the image back
 * at its zero position and rotation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace ObroTor
{
    public class BackgroundManager : Singleton<BackgroundManager>
    {
        Image backgroundImage;

        #region Instance
        /// <summary>
        /// Number of shake steps per second, so each step lasts 1/15 ≈ 0.067 s.
        /// </summary>
        const int NUMBER_VIBRATE_SECOND = 15;
        const int MIN_EULER = -21;
        const int MAX_EULER = 20;
        /// <summary>
        /// Largest offset from the origin that a shake step aims for: 30 units horizontally and 10
        /// vertically.
        /// </summary>
        const int OSCILLATE_X = 30;
        const int OSCILLATE_Y = 10;
        const float SIZE_SCALE = 1.05f;
        #endregion

        void Awake()
        {
            backgroundImage = this.gameObject.FindChildByName<Image>("BackgroundImage");
        }

        public void ShowScreen(BACKGROUND_SCREEN_CODE backgroundScreenCode)
        {
            backgroundImage.gameObject.SetActive(true);

            if (backgroundScreenCode == BACKGROUND_SCREEN_CODE.INGAME)
            {
                // The int overload excludes 3, so the in-game background is sprite 1 or 2.
                int randomBackGround = Random.Range(1, 3);
                backgroundImage.sprite = PrefabManager.BackgroundInGameSprite(randomBackGround);
            }

            else if (backgroundScreenCode == BACKGROUND_SCREEN_CODE.LOGIN)
            {
                backgroundImage.sprite = PrefabManager.OutGameBackground.GetComponent<SpriteRenderer>().sprite;
            }
            else if (backgroundScreenCode == BACKGROUND_SCREEN_CODE.LOBBY)
            {
                backgroundImage.sprite = PrefabManager.OutGameBackground.GetComponent<SpriteRenderer>().sprite;

            }

        }

        public void VibrateScreen(float timeVibrate)
        {
            StartCoroutine(VibrateProgress(timeVibrate));
        }

        public void StopVibrate()
        {
            // Stops every coroutine on this component, including the shake, and resets position
            // and rotation. This clears any drift left from rounding the per-frame moves.
            StopAllCoroutines();
            backgroundImage.transform.localPosition = Vector3.zero;
            backgroundImage.transform.localEulerAngles = Vector3.zero;
        }

        IEnumerator VibrateProgress(float timeVibrate)
        {
            float countTime = 0;
            float stepTime = (1f / NUMBER_VIBRATE_SECOND);
            int x = 0, y = 0;
            while (timeVibrate > 0)
            {
                // The target offset is relative to the current position, so the position after the
                // step lands within about ±30 x and ±10 y of the origin. For example, at x = 12
                // the range is -42 to 17, giving a final x of -30 to 29.
                if ((timeVibrate - stepTime) > 0)
                {
                    x = Random.Range(-OSCILLATE_X - (int)backgroundImage.transform.localPosition.x, OSCILLATE_X - (int)backgroundImage.transform.localPosition.x);
                    y = Random.Range(-OSCILLATE_Y - (int)backgroundImage.transform.localPosition.y, OSCILLATE_Y - (int)backgroundImage.transform.localPosition.y);
                }
                else
                {
                    // On the last step the movement is the negated current position, which heads
                    // the image back toward the origin.
                    var reversePosition = backgroundImage.transform.localPosition;
                    x = -(int)reversePosition.x;
                    y = -(int)backgroundImage.transform.localPosition.y;
                }
                while (countTime < stepTime)
                {
                    countTime += Time.deltaTime;
                    // Spreads the step's offset over the frames in the step in proportion to
                    // deltaTime. The total can slightly exceed the target when the last frame
                    // overshoots stepTime.
                    backgroundImage.transform.localPosition += new Vector3(x * Time.deltaTime / stepTime, y * Time.deltaTime / stepTime);
                    yield return new WaitForEndOfFrame();
                }
                countTime = 0;
                // A 1 s shake runs about 15 steps before the loop ends and StopVibrate resets the
                // image.
                timeVibrate -= stepTime;
            }
            StopVibrate();
        }
    }
}
