/*
 * Shows a floating score label. Init sets its text, position and timings, and Update grows it and
 * drifts it upward. After duration plus timeExist seconds it returns itself to ObjectPool. Mask
 * rewards show the multiplier instead of a money amount.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class ScoreView : MonoBehaviour
    {
        float time;
        bool isComplete;
        public Text scoreText;
        float duration;
        float timeExist;

        public void Init(RectTransform recTrans, int score, FISH_REWARD_TYPE rewardType)
        {
            if (rewardType == FISH_REWARD_TYPE.FISH_MASK_REWARD)
            {
                scoreText.text = "X" + FishHunterApiConfig.Instance.gameData.MaskFishMulti;
                duration = 0.6f;
                timeExist = 0.7f;
            }
            else
            {
                scoreText.text = AppUtils.formatMoney4(score);
                duration = Config.GetInstance().TIME_SCALE_SCORE;
                timeExist = Config.GetInstance().TIME_SCORE_EXIT;
            }

            this.GetComponent<RectTransform>().localPosition = recTrans.localPosition;
            transform.localScale = Vector3.one;
            isComplete = true;
        }
        void Update()
        {
            if (isComplete)
            {
                time += Time.deltaTime;
                // Lerp clamps its factor, so the scale grows from 0.5 to 1.25 over duration and
                // then holds at 1.25.
                transform.localScale = Vector3.Lerp(new Vector3(0.5f, 0.5f, 0.5f), new Vector3(1.25f, 1.25f, 1.25f), time / duration);
                gameObject.GetComponent<RectTransform>().Translate(Vector2.up * Time.deltaTime);

                // For a mask reward, 0.6 + 0.7 gives 1.3 s before recycling. Init does not clear
                // time, so ResetInfo here is what restarts the clock for the next use of the
                // pooled object.
                if (time >= timeExist + duration)
                {
                    isComplete = false;
                    ResetInfo();
                    Destroy();
                }
            }
        }

        public void ResetInfo()
        {
            isComplete = false;
            time = 0;
        }

        public void Destroy()
        {
            ObjectPool.Recycle(gameObject);
        }
    }
}
