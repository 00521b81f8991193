/*
 * Drives a horizontal carousel of battle buttons that snaps to positions listed in positionScroll.
 * Each frame, ScaleByDistance sizes and tints every button by its distance from the scroll's X
 * position. While isPlay is set, the scroll eases toward the checkpoint's position. Pressing the
 * mouse stops the snapping and hides the light effect. Releasing it, unless ClickBtn was called,
 * picks a checkpoint from the drag distance and resumes snapping; either way, the light effect
 * then moves onto that checkpoint's parent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class ScaleBtnBattle : MonoBehaviour
    {
        public List<GameObject> listBtnBattle;
        public List<Image> listImgBtn;
        public List<GameObject> listParent;
        public List<float> positionScroll;
        public RectTransform scroll;
        private GameObject focalElement;
        public int checkPoint;
        public bool isPlay;
        public bool isClickBtn;
        public RectTransform listLightEffect;
        float distanceTwoPoint;
        float ratio;


        private void Start()
        {
            isPlay = true;
            isClickBtn = false;
            for(int i=0; i< positionScroll.Count; i++)
            {
                // Each stored X is replaced by its value after GetPositonFollowScale, so every
                // later comparison uses the scaled positions.
                Vector2 temp = (Vector2)AppUtils.GetPositonFollowScale(positionScroll[i], 0);
                positionScroll[i] = temp.x;
            }
            // The spacing between neighbouring checkpoints is taken from the first two entries, so
            // positionScroll needs at least two.
            distanceTwoPoint = positionScroll[0] - positionScroll[1];
        }

        public void PlayCheckPoint()
        {
            isPlay = true;
        }

        public void ClickBtn()
        {
            isClickBtn = true;
        }

        private void Update()
        {
            ScaleByDistance();

            if (isPlay)
            {
                SetPositionScrollByPoint();
            }
            if (Input.GetMouseButtonDown(0))
            {
                isPlay = false;
                isClickBtn = false;
                HideLightEffect();
            }
            if (Input.GetMouseButtonUp(0))
            {
                // A release after a drag picks a new checkpoint. A release after ClickBtn only
                // clears the flag, and snapping stays off until PlayCheckPoint.
                if (!isClickBtn)
                {
                    SetChekPoint();
                    isPlay = true;
                }
                else
                {
                    isClickBtn = false;
                }
                ShowLightEffect(checkPoint);
            }
        }


        /// <summary>
        /// Cài đặt checkpoint.
        /// </summary>
        private void SetChekPoint()
        {
            // value is the drag offset from the current checkpoint, and an offset past a fifth of
            // the spacing steps to a neighbour. With spacing 400, an offset of 100 passes 80 and
            // checkPoint drops by one. An offset of -100 gives -0.25, and checkPoint rises by one.
            // Both steps stay within the list.
            float value = scroll.localPosition.x - positionScroll[checkPoint];
            if (value >= distanceTwoPoint * 0.2f)
            {
                if (checkPoint > 0)
                {
                    checkPoint--;
                }
            }
            else
            {
                if (value / distanceTwoPoint < -0.2f)
                {
                    if (checkPoint < listBtnBattle.Count - 1)
                    {
                        checkPoint++;
                    }
                }
                else
                {
                    checkPoint = checkPoint;
                }
            }


        }

        /// <summary>
        /// Set scale giảm dần khi xa checkpoint.
        /// </summary>
        private void ScaleByDistance()
        {
            for (int i = 0; i < listBtnBattle.Count; i++)
            {
                float distance;
                distance = scroll.localPosition.x - positionScroll[i];
                if (distance < 1)
                {
                    distance *= -1;
                }
                // With spacing 400, a button at distance 0 gets scale 1 and one at 400 gets 0.7.
                // Between 400 and 440 the ratio is negative, and Vector3.Lerp clamps it, giving
                // 0.7. Farther buttons ease toward 0.6.
                if (distance < distanceTwoPoint * 1.1f)
                {
                    ratio = 1 - distance / distanceTwoPoint;
                    listBtnBattle[i].transform.localScale = Vector3.Lerp(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(1, 1, 1), ratio);
                }
                else
                {
                    listBtnBattle[i].transform.localScale = Vector3.Lerp(listBtnBattle[i].transform.localScale, new Vector3(0.6f, 0.6f, 0.6f), 10 * Time.deltaTime);
                }
                // A scale above 0.9 means a ratio above two thirds, so only a button within a
                // third of the spacing is drawn white.
                if (listBtnBattle[i].transform.localScale.x > 0.9f)
                {
                    ChangeColorImg(i, true);
                }
                else
                {
                    ChangeColorImg(i, false);
                }
            }
        }

        /// <summary>
        /// Thay đổi màu img.
        /// </summary>
        private void ChangeColorImg(int i, bool isWhile = false)
        {
            Color tempColor;
            if (isWhile)
            {
                tempColor = Color.white;
            }
            else
            {
                tempColor = new Color(0.55f, 0.55f, 0.55f, 1);
            }


            // Buttons 0, 1, 3 and 4 each own two images in listImgBtn and button 2 owns one, nine
            // images in all; any other index changes nothing.
            if (i == 0)
            {
                listImgBtn[0].color = tempColor;
                listImgBtn[1].color = tempColor;
            }
            else
            if (i == 1)
            {
                listImgBtn[2].color = tempColor;
                listImgBtn[3].color = tempColor;
            }
            else
            if (i == 2)
            {
                listImgBtn[4].color = tempColor;
            }
            else
            if (i == 3)
            {
                listImgBtn[5].color = tempColor;
                listImgBtn[6].color = tempColor;
            }
            else
            if (i == 4)
            {
                listImgBtn[7].color = tempColor;
                listImgBtn[8].color = tempColor;
            }

        }

        /// <summary>
        /// Đi tới checkpoint.
        /// </summary>
        private void SetPositionScrollByPoint()
        {
            // The scroll covers a tenth of the remaining distance per frame at 100 fps (10 *
            // deltaTime = 0.1), so it slows as it nears the checkpoint.
            scroll.localPosition = Vector3.Lerp(scroll.localPosition, new Vector3(positionScroll[checkPoint], 0, 0), 10 * Time.deltaTime);
        }

        /// <summary>
        /// Hiển thị hiệu ứng ánh sáng btn.
        /// </summary>
        private void ShowLightEffect(int num)
        {
            // The light is moved under the chosen button's holder and reset to its centre at unit
            // scale.
            listLightEffect.SetParent(listParent[num].transform);
            listLightEffect.localPosition = new Vector3(0, 0, 0);
            listLightEffect.localScale = Vector3.one;
            listLightEffect.gameObject.SetActive(true);

        }

        public void ShowLightEffect()
        {
            listLightEffect.SetParent(listParent[checkPoint].transform);
            listLightEffect.localPosition = new Vector3(0, 0, 0);
            listLightEffect.localScale = Vector3.one;
            listLightEffect.gameObject.SetActive(true);
        }

        /// <summary>
        /// Ẩn hiệu ứng ánh sáng btn.
        /// </summary>
        private void HideLightEffect()
        {
            listLightEffect.gameObject.SetActive(false);
        }
    }
}
