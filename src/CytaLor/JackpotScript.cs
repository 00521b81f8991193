/*
 * A jackpot celebration. SetMoneyJackpot picks the room's banner sprite and fish, then Update
 * slides a star and the fish along precomputed paths and recycles the object after 8 seconds. The
 * path endpoints are computed once in Awake through the screen-scale converter.
 */
namespace CytaLor
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    public class JackpotScript : MonoBehaviour
    {
        bool isShow;
        float time;
        public Image imgJackpotRoom;
        public Sprite[] listImgJackpot;
        public GameObject[] listObjFish;
        public GameObject starImg;
        public GameObject fishObj;

        Vector3 startPosStar;
        Vector3 endPosStar;
        Vector3 startPosFish;
        Vector3 endPosFish;
        void Awake()
        {
            // The design-space points are converted once so the paths match the current screen
            // scale. The star ends at the local origin.
            Vector2 vect = Converter.ConvertPointFollowScale(new Vector2(0, 490f));
            startPosFish = new Vector3(vect.x, vect.y, 0);
            vect = Converter.ConvertPointFollowScale(new Vector2(0, -1400f));
            endPosFish = new Vector3(vect.x, vect.y, 0);
            vect = Converter.ConvertPointFollowScale(new Vector2(0, 950f));
            startPosStar = new Vector3(vect.x, vect.y, 0);
            endPosStar = new Vector3(0, 0, 0);
        }

        public void SetMoneyJackpot(long jackpotMoney, int roomId)
        {
            isShow = true;
            time = 0f;
            // roomId must be a valid index into listImgJackpot. It also selects which fish in
            // listObjFish is shown.
            imgJackpotRoom.sprite = listImgJackpot[roomId];
            for(int i = 0; i < listObjFish.Length; i++)
            {
                if(i == roomId)
                {
                    listObjFish[i].SetActive(true);
                }
                else
                {
                    listObjFish[i].SetActive(false);
                }
            }
        }

        void Update()
        {
            if (isShow)
            {
                time += Time.deltaTime;
                // Lerp clamps its factor, so the star arrives after 4 seconds and stays there
                // while the fish keeps moving until 8. At time 2 the star is halfway along its
                // path and the fish a quarter of the way.
                starImg.transform.localPosition = Vector3.Lerp(startPosStar, endPosStar, time / 4.0f);
                fishObj.transform.localPosition = Vector3.Lerp(startPosFish, endPosFish, time / 8.0f);
                if (time >= 8)
                {
                    ObjectPool.Recycle(this.gameObject);
                    isShow = false;
                }
            }
        }
    }
}
