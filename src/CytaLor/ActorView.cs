/*
 * Drives one player's gun display. It swaps the stock and barrel sprites and their positions when
 * the gun changes, rebuilds the three-point tween path the barrel follows when firing, turns the
 * gun toward a pointer or direction, and shows the cost per shot. Online changes map server gun
 * ids to array slots through SetPointBuyGunId and read costs from Config, while the Offline
 * variants use the id minus one as the slot and fixed costs. The listTweenShot array is shared
 * with the tween component and rewritten in place on every gun change, so a change must run before
 * PlayTweenScaleGun. Money, avatar and progress calls are passed on to InfoActorView when one is
 * attached.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class ActorView : MonoBehaviour
    {
        public RectTransform trans;

        /// <summary>
        /// Sprite arrays are indexed by slot: 0–7 online via SetPointBuyGunId, and gunId - 1
        /// offline. Each array must hold as many entries as the largest slot used.
        /// </summary>
        public Sprite[] stockImg;
        public Sprite[] barrelImg;

        public Image stockUnder;
        public Image stockAbove;
        public Image gunBarrel;

        public TweenPathPosition tween;
        public InfoActorView infoActorView;

        public FireGunControl fireGun;

        public AnimationEffectGun animationChangeGun;

        public Text moneyShootLabel;

        //Thong so tam shot cua tiemn toc thu theo "SetPointBuyGunId"
        public Vector3[] posStock;
        /// <summary>
        /// posBarrel is both the barrel's resting position and the start and end of the firing
        /// tween, and posTween is its far point. Both use the same slot indexing as the sprite
        /// arrays.
        /// </summary>
        public Vector3[] posBarrel;
        public Vector3[] posTween;

        /// <summary>
        /// Holds three tween waypoints: the barrel position, the posTween point, then the barrel
        /// position again, so the barrel moves out and returns. This same array is handed to
        /// tween.points and overwritten on each gun change.
        /// </summary>
        private Vector3[] listTweenShot = new Vector3[3];

        void Start()
        {
            tween.duration = Config.GetInstance().TIME_SCALE_GUN; // Nhanh hay cham, nhanh hieu ung
            // Both sides are scaled by scaleX. 66 x 90 is the same base size that SetSizeGunById
            // gives gun 1.
            trans.sizeDelta = new Vector2(66 * Constant.scaleX, 90 * Constant.scaleX);

            // Links the tween to the shared array before any gun change fills it, so until then
            // all three points are zero vectors.
            tween.points = listTweenShot;
        }

        public void PlayTweenScaleGun()
        {
            // Shows the fire effect, then starts the barrel movement along listTweenShot.
            fireGun.Show();
            tween.PlayTween();
        }

        /// <summary>
        /// Offline gun ids are 1-based: id 1 uses slot 0 of every array, and an id of 0 or one past
        /// the array lengths throws IndexOutOfRangeException.
        /// </summary>
        public void ChangeGunImageOffline(int newGunID)
        {
            animationChangeGun.ShowImage();
            // Doi hinh anh
            ChangeImgOff(newGunID);

            // Builds the same path SetListPosTweenById builds online, but indexed by newGunID - 1.
            // For id 3 the waypoints are posBarrel[2], posTween[2], posBarrel[2].
            listTweenShot[0] = posBarrel[newGunID - 1];
            listTweenShot[1] = posTween[newGunID - 1];
            listTweenShot[2] = posBarrel[newGunID - 1];
            SetElementGunOff(newGunID);
            tween.points = listTweenShot;
            tween.from = posBarrel[newGunID - 1];
            SetPosElementGunOff(newGunID);
            // Thay doi va luu tom muc thanh toan nguoi choi
            infoActorView.UpdateMoneyPerShotOffline(newGunID);
            // Thay doi vung sang

            fireGun.ChangeFireGun(newGunID);

            // Updates this view's cost label from the fixed offline table.
            UpdateMoneyPerShotOffline(newGunID);
        }

        /// <summary>
        /// Online change: every helper maps newGunId to a slot through SetPointBuyGunId. An id
        /// matching none of the configured ids falls back to slot 0 and shows gun 1's images and
        /// positions.
        /// </summary>
        public void ChangeGunImage(int newGunId)
        {
            animationChangeGun.ShowImage();

            // Doi hinh anh
            ChangeImg(newGunId);
            // Set vector tween
            SetListPosTweenById(newGunId);
            // Set de xoay stock va barrel
            SetElementGun(newGunId);
            // Set vector2 stock va barrel
            SetPosElementGun(newGunId);

            //Set point script Tween
            tween.points = listTweenShot;
            // Thay doi va luu tom muc thanh toan nguoi choi
            if (infoActorView != null)
            {
                infoActorView.UpdateMoneyPerShot(newGunId);
            }
            // Thay doi vung sang
            fireGun.ChangeFireGun(newGunId);

            // The label here gets the configured cost; an unmatched id shows 0.
            UpdateMoneyPerShot(newGunId);
        }

        /// <summary>
        /// Fixed offline costs: ids 1–7 map to 500, 1000, 1500, 2500, 5000, 7500 and 10000. Any
        /// other id, including 8, leaves the cost at 0 before formatting.
        /// </summary>
        private void UpdateMoneyPerShotOffline(int gunId)
        {
            long currentMoneyShooting = 0;
            if (gunId == 1)
            {
                currentMoneyShooting = 500;
            }
            else if (gunId == 2)
            {
                currentMoneyShooting = 1000;
            }
            else if (gunId == 3)
            {
                currentMoneyShooting = 1500;
            }
            else if (gunId == 4)
            {
                currentMoneyShooting = 2500;
            }
            else if (gunId == 5)
            {
                currentMoneyShooting = 5000;
            }
            else if(gunId == 6)
            {
                currentMoneyShooting = 7500;
            }
            else if(gunId == 7)
            {
                currentMoneyShooting = 10000;
            }
            moneyShootLabel.text = AppUtils.formatMoneyInfo(currentMoneyShooting);
        }

        /// <summary>
        /// Converts the mouse position to world space, takes the direction from this gun's
        /// RectTransform to it, and turns the object so its up axis points that way. Using
        /// Vector3.forward as the look axis keeps the turn about Z only. Needs a camera tagged
        /// MainCamera.
        /// </summary>
        public void GunLookAt()
        {
            Vector3 mousePos;
            mousePos = new Vector3();

            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - trans.position;
            mousePos = mousePos.normalized;

            transform.rotation = Quaternion.LookRotation(Vector3.forward, mousePos);
        }

        public void GunLookAt(Vector2 direction)
        {
            // The up axis follows direction: (1, 0) points the gun right, a -90 degree turn about
            // Z from straight up.
            transform.rotation = Quaternion.LookRotation(Vector3.forward, direction);
        }

        public void GunLookAt(Vector3 mousePos)
        {
            // The parameter is reused: it arrives as a screen position and becomes the normalized
            // world-space direction.
            mousePos = Camera.main.ScreenToWorldPoint(mousePos) - trans.position;
            mousePos = mousePos.normalized;

            transform.rotation = Quaternion.LookRotation(Vector3.forward, mousePos);
        }

        /// <summary>
        /// Returns the unscaled stock size for offline ids 1–8; any other id returns a zero vector.
        /// </summary>
        private Vector2 SetSizeGunById(int gunId)
        {
            Vector2 sizeStock = new Vector2();
            if (gunId == 1)
            {
                sizeStock = new Vector2(66, 90);
            }
            else if (gunId == 2)
            {
                sizeStock = new Vector2(66, 90);
            }
            else if (gunId == 3)
            {
                sizeStock = new Vector2(66, 91);
            }
            else if (gunId == 4)
            {
                sizeStock = new Vector2(71, 103);
            }
            else if (gunId == 5)
            {
                sizeStock = new Vector2(70, 103);
            }
            else if (gunId == 6)
            {
                sizeStock = new Vector2(71, 103);
            }
            else if (gunId == 7)
            {
                sizeStock = new Vector2(76, 116);
            }
            else if(gunId == 8)
            {
                sizeStock = new Vector2(68, 141);
            }
            return sizeStock;
        }

        public void UpdateMoneyView(long money)
        {
            if (infoActorView != null)
            {
                infoActorView.UpdateMoneyPlayer(money);
            }
        }

        /// <summary>
        /// Checks the configured ids in order and takes the first match's money. If two config ids
        /// are equal, the earlier entry wins; no match leaves 0.
        /// </summary>
        private void UpdateMoneyPerShot(int gunId)
        {
            long currentMoneyShooting = 0;
            if (gunId == Config.GetInstance().configSetting.gun_id_1)
            {
                currentMoneyShooting = Config.GetInstance().configSetting.gun_id_1_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_2)
            {
                currentMoneyShooting = Config.GetInstance().configSetting.gun_id_2_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_3)
            {
                currentMoneyShooting = Config.GetInstance().configSetting.gun_id_3_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_4)
            {
                currentMoneyShooting = Config.GetInstance().configSetting.gun_id_4_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_5)
            {
                currentMoneyShooting = Config.GetInstance().configSetting.gun_id_5_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_6)
            {
                currentMoneyShooting = Config.GetInstance().configSetting.gun_id_6_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_7)
            {
                currentMoneyShooting = Config.GetInstance().configSetting.gun_id_7_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_special)
            {
                currentMoneyShooting = Config.GetInstance().configSetting.gun_id_special_money;
            }
            moneyShootLabel.text = AppUtils.formatMoneyInfo(currentMoneyShooting);
        }

        public void SetAvatar(int id)
        {
            if (infoActorView != null)
            {
                infoActorView.SetAvatar(id);
            }
        }

        public void UpdateProgress(float value, long id)
        {
            if (infoActorView != null)
            {
                // The treasure button is toggled only for the main player's own progress: on once
                // value reaches 1, off below it. Other players just have their bar updated.
                if(id == MainPlayerInfo._instance.id)
                {
                    InGameUI.instance.TurnOnOffButtonTreasure(value >= 1);
                }
                infoActorView.UpdateProgress(value);
            }
        }



        /// <summary>
        /// Config guns 3, 4 and special draw the stock beneath the barrel (stockUnder); all others
        /// draw it above. Exactly one of the two stock images is active afterwards.
        /// </summary>
        private void SetElementGun(int gunId)
        {
            if (gunId == Config.GetInstance().configSetting.gun_id_3 
                || gunId == Config.GetInstance().configSetting.gun_id_4
                || gunId == Config.GetInstance().configSetting.gun_id_special) //Su 3 hoac Xleng 4 nam ben duoi
            {
                stockUnder.gameObject.SetActive(true);
                stockAbove.gameObject.SetActive(false);
            }
            else
            {
                stockUnder.gameObject.SetActive(false);
                stockAbove.gameObject.SetActive(true);
            }
        }

        private void SetElementGunOff(int gunId)
        {
            // Offline version of the same rule: ids 3, 4 and 8 take the under-barrel stock.
            if (gunId == 3 || gunId == 4|| gunId == 8) //Su 3 hoac Xleng 4 nam ben duoi
            {
                stockUnder.gameObject.SetActive(true);
                stockAbove.gameObject.SetActive(false);
            }
            else
            {
                stockUnder.gameObject.SetActive(false);
                stockAbove.gameObject.SetActive(true);
            }
        }

        private void ChangeImg(int gunId)
        {
            // Both stock images get the same sprite, so switching which one is active needs no
            // reload. SetNativeSize resizes each Image to its new sprite.
            int gunPoint = SetPointBuyGunId(gunId);
            stockUnder.sprite = stockImg[gunPoint];
            stockAbove.sprite = stockImg[gunPoint];
            gunBarrel.sprite = barrelImg[gunPoint];
            stockUnder.SetNativeSize();
            stockAbove.SetNativeSize();
            gunBarrel.SetNativeSize();
        }

        private void ChangeImgOff(int gunId)
        {
            stockUnder.sprite = stockImg[gunId - 1];
            stockAbove.sprite = stockImg[gunId - 1];
            gunBarrel.sprite = barrelImg[gunId - 1];
            stockUnder.SetNativeSize();
            stockAbove.SetNativeSize();
            gunBarrel.SetNativeSize();
        }

        private void SetPosElementGun(int gunId)
        {
            int gunPoint = SetPointBuyGunId(gunId);
            stockUnder.GetComponent<RectTransform>().localPosition = posStock[gunPoint];
            stockAbove.GetComponent<RectTransform>().localPosition = posStock[gunPoint];
            gunBarrel.GetComponent<RectTransform>().localPosition = posBarrel[gunPoint];
        }

        private void SetPosElementGunOff(int gunId)
        {
            stockUnder.GetComponent<RectTransform>().localPosition = posStock[gunId - 1];
            stockAbove.GetComponent<RectTransform>().localPosition = posStock[gunId - 1];
            gunBarrel.GetComponent<RectTransform>().localPosition = posBarrel[gunId - 1];
        }

        /// <summary>
        /// Also sets tween.from to the barrel position, so the tween starts where the barrel rests.
        /// </summary>
        private void SetListPosTweenById(int gunId)
        {
            int gunPoint = SetPointBuyGunId(gunId);
            tween.from = posBarrel[gunPoint];
            listTweenShot[0] = posBarrel[gunPoint];
            listTweenShot[1] = posTween[gunPoint];
            listTweenShot[2] = posBarrel[gunPoint];
        }

        /// <summary>
        /// Maps a configured gun id to slot 0–7 in the sprite and position arrays, in the order
        /// gun_id_1 to gun_id_7, then gun_id_special. Unknown ids return 0, the same slot as
        /// gun_id_1.
        /// </summary>
        private int SetPointBuyGunId(int gunId)
        {
            int gunPoint = 0;
            if (gunId == Config.GetInstance().configSetting.gun_id_1)
            {
                gunPoint = 0;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_2)
            {
                gunPoint = 1;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_3)
            {
                gunPoint = 2;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_4)
            {
                gunPoint = 3;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_5)
            {
                gunPoint = 4;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_6)
            {
                gunPoint = 5;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_7)
            {
                gunPoint = 6;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_special)
            {
                gunPoint = 7;
            }
            return gunPoint;
        }
    }
}
