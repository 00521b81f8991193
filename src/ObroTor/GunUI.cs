/*
 * Drives one seat's gun on screen: its placement and facing, aiming by mouse, target or keys, the
 * sprite and muzzle flash for the current gun, a brief change-gun flash and the firing animation.
 * Setup must run first: it finds the child images, stores the actor and positions the gun.
 * ChangeGunUI then loads the gun sprite, fills the four-slot flash array and places the flash
 * above the barrel. EffectShot plays the flash frames in a coroutine along with the scale tween,
 * and ClearAll drops the references.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ObroTorTweenPathScale = CytaLor.TweenPathScale;
using UnityEngine.UI;
namespace ObroTor
{
    public class GunUI : MonoBehaviour
    {
        private Actor actorLogic;

        #region GUN_REFERENCE
        private ObroTorTweenPathScale tweenScaleGun;
        private Image imgGun;
        private Transform thisTransform;
        #endregion

        #region EFFET_FIRE
        private Image fireImg;
        private int numberFrameFire = 0;
        private int indexSpriteFire = 0;
        /// <summary>
        /// Fraction of the 0.1 s that each flash frame is shown; reaching 1 moves to the next
        /// frame.
        /// </summary>
        private float progressFire = 0.0f;
        /// <summary>
        /// Always four slots; guns with fewer frames repeat their last frame to fill them.
        /// </summary>
        private Sprite[] listSpriteFire = new Sprite[4];


        #endregion

        #region EFFECT_CHANGE_GUN
        Image imgChangeGun;
        #endregion

        public new Transform transform { get { if (thisTransform == null) thisTransform = base.transform; return thisTransform; } }

        #region ANGLE_CONFIG
        public void GunLookAt(Vector2 direction)
        {
            // Rotates about the screen axis so the gun's up axis points along direction.
            transform.rotation = Quaternion.LookRotation(Vector3.forward, direction);;
        }

        public void GunLookAt()
        {
            // A mouse point below the gun is ignored, so this method never turns the gun downward;
            // the mouse point is first converted to world space with the main camera.
            if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y < transform.position.y)
            {
                return;
            }
            Vector2 direction = (Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position).normalized;
            transform.rotation = Quaternion.LookRotation(Vector3.forward, direction); ;
        }

        public void GunLookAtAuto(Vector3 trans)
        {
            // Works in local positions, so trans must be in the same parent space as the gun.
            Vector2 direction = (trans - transform.localPosition).normalized;
            transform.rotation = Quaternion.LookRotation(Vector3.forward, direction);
        }

        public void RotationByKeyBoard(bool rotationRight,float eulerAngles)
        {
            if (rotationRight)
            {
                // Turning right lowers z only while z is above 270 or at most 150 degrees; turning
                // left raises it only while z is below 90 or at least 200. Example: at z = 100 a
                // right turn goes ahead, while at z = 200 a right turn is refused.
                if (transform.localEulerAngles.z > 270 || transform.localEulerAngles.z <= 150)
                {
                    transform.eulerAngles = new Vector3(0, 0, transform.localEulerAngles.z - eulerAngles);
                }
            }
            else
            {
                if (transform.localEulerAngles.z < 90 || transform.localEulerAngles.z >= 200)
                {
                    transform.eulerAngles = new Vector3(0, 0, transform.localEulerAngles.z + eulerAngles);
                }
            }
        }
        #endregion

        private void CreateReference()
        {
            // Children are found by path: the flash image sits under ImgGun, and the tween and the
            // gun image share the ImgGun object.
            tweenScaleGun = MiniDragonUtils.FindChildByName<ObroTorTweenPathScale>(gameObject, "ImgGun");
            imgGun = MiniDragonUtils.FindChildByName<Image>(gameObject, "ImgGun");
            fireImg = MiniDragonUtils.FindChildByName<Image>(gameObject, "ImgGun/ImgFire");
            imgChangeGun = MiniDragonUtils.FindChildByName<Image>(gameObject, "EffectChangeGun");
        }

        private void CreateTransfrom(int mainActorSittingId)
        {
            int sittingId = actorLogic.ActorProperties.sittingId;
            Vector3 gunLocalPosition = AppUtils.GetGunLocalPositionBySittingId(sittingId);
            // The seat's layout position is mapped through SlicePosition for the main actor's
            // seat; a gun that lands in the upper half is turned 180 degrees to face down.
            transform.localPosition = SlicePosition.GetPositionSliceBySittingId(mainActorSittingId, gunLocalPosition);
            if (transform.localPosition.y > 0)
            {
                transform.Rotate(new Vector3(0, 0, 180));
            }
        }
        public void Setup(Actor actor,int mainActorSittingId)
        {
            CreateReference();
            actorLogic = actor;
            CreateTransfrom(mainActorSittingId);
            ChangeGunUI();
        }


        #region EFFECT_CHANGE_GUN_UI
        public void ChangeGunUI()
        {
            // The gun sprite must load before ChangeFireUI, which places the flash from the gun
            // image's native size; the change-gun flash and its sound follow.
            LoadImageElementGun();
            ChangeFireUI();
            EffectChangeGun();
        }

        private void LoadImageElementGun()
        {
            string nameGun = GetNameGunById(actorLogic.ActorProperties.currentGunID);
            imgGun.sprite = PrefabManager.GunSprite(nameGun);
            imgGun.SetNativeSize();
        }


        public Transform GetTransFire()
        {
            return fireImg.transform;
        }

        private void EffectChangeGun()
        {
            // The change-gun overlay stays on for 0.1 seconds.
            imgChangeGun.gameObject.SetActive(true);
            StartCoroutine(ResetChangeGun());
            BSingleton<AudioManager>.Instance.PlayChangeGunSound();
        }

        IEnumerator ResetChangeGun()
        {
            yield return new WaitForSeconds(0.1f);
            imgChangeGun.gameObject.SetActive(false);
        }

        #endregion

        #region EFFET_GUN_SHOT

        public void EffectShot()
        {
            EffectFireUI();
            tweenScaleGun.PlayTween();
        }

        private void EffectFireUI()
        {
            fireImg.gameObject.SetActive(true);
            // Resetting index and progress restarts the flash from the first frame on each shot.
            progressFire = 0;
            indexSpriteFire = 0;
            StartCoroutine(HideSecondsFire());
        }

        IEnumerator HideSecondsFire()
        {
            // Moves one flash frame per 0.1 s of frame time until the last of the four is shown,
            // then hides, so a flash lasts about 0.3 s. At 60 fps each frame adds about 0.167, so
            // about six frames pass per flash frame.
            while (indexSpriteFire < listSpriteFire.Length - 1)
            {
                progressFire += Time.deltaTime / 0.1f;
                if (progressFire >= 1)
                {
                    progressFire = 0;
                    indexSpriteFire++;
                    fireImg.sprite = listSpriteFire[indexSpriteFire];
                }
                yield return null;
            }
            fireImg.gameObject.SetActive(false);
        }
        #endregion

        #region CHANGE_FIRE_UI
        private void ChangeFireUI()
        {
            LoadSpriteGunById(actorLogic.ActorProperties.currentGunID);
            fireImg.gameObject.SetActive(false);
            fireImg.sprite = listSpriteFire[0];
            fireImg.SetNativeSize();
            float y = 0;
            // Flash height: guns with ids below CONFIG.GUN_ID_3 use gun height plus two fifths of
            // flash height, GUN_ID_8 uses gun height, and the rest use half of each. A 100-tall
            // gun with a 50-tall flash gives 120, 100 or 75.
            if (actorLogic.ActorProperties.currentGunID < CONFIG.GUN_ID_3)
            {
                y = imgGun.rectTransform.sizeDelta.y + 2 * fireImg.rectTransform.sizeDelta.y / 5;
            }
            else if (actorLogic.ActorProperties.currentGunID == CONFIG.GUN_ID_8)
            {
                y = imgGun.rectTransform.sizeDelta.y;
            }
            else
            {
                y = imgGun.rectTransform.sizeDelta.y / 2 + fireImg.rectTransform.sizeDelta.y / 2;
            }
            fireImg.transform.localPosition = new Vector3(0, y, 0);
        }

        private void LoadSpriteGunById(int gunId)
        {
            numberFrameFire = GetNumFireById(gunId);
            // A single-frame gun loads "<name>_Fire" into all four slots; a multi-frame gun loads
            // "_Fire_01" up to "_Fire_0N" and repeats the last, so three frames fill the slots 01,
            // 02, 03, 03.
            if (numberFrameFire == 1)
            {
                for (int i = 0; i < listSpriteFire.Length; i++)
                {
                    listSpriteFire[i] = PrefabManager.GunSprite(GetNameFireById(actorLogic.ActorProperties.currentGunID) + "_Fire");
                }
            }
            else
            {
                for (int i = 0; i < numberFrameFire; i++)
                {
                    listSpriteFire[i] = PrefabManager.GunSprite(GetNameFireById(actorLogic.ActorProperties.currentGunID) + "_Fire_0" + (i + 1).ToString());
                }

                for (int i = numberFrameFire; i < listSpriteFire.Length; i++)
                {
                    listSpriteFire[i] = PrefabManager.GunSprite(GetNameFireById(actorLogic.ActorProperties.currentGunID) + "_Fire_0" + numberFrameFire.ToString());
                }
            }
        }

        #region UTILS_GUN
        private string GetNameGunById(int gunId)
        {
            // Ids that match no gun fall back to "Gun01".
            string nameImg = "Gun01";
            if (gunId == CONFIG.GUN_ID_1)
            {
                nameImg = "Gun01";
            }
            else if (gunId == CONFIG.GUN_ID_2)
            {
                nameImg = "Gun02";
            }
            else if (gunId == CONFIG.GUN_ID_3)
            {
                nameImg = "Gun03";
            }
            else if (gunId == CONFIG.GUN_ID_4)
            {
                nameImg = "Gun04";
            }
            else if (gunId == CONFIG.GUN_ID_5)
            {
                nameImg = "Gun05";
            }
            else if (gunId == CONFIG.GUN_ID_6)
            {
                nameImg = "Gun06";
            }
            else if (gunId == CONFIG.GUN_ID_7)
            {
                nameImg = "Gun07";
            }
            else if (gunId == CONFIG.GUN_ID_8)
            {
                nameImg = "Gun08";
            }
            else if (gunId == CONFIG.GUN_ID_9)
            {
                nameImg = "Gun09";
            }
            return nameImg;
        }
        private string GetNameFireById(int gunId)
        {
            string nameImg = "Gun01";
            if (gunId == CONFIG.GUN_ID_1)
            {
                nameImg = "Gun01";
            }
            else if (gunId == CONFIG.GUN_ID_2)
            {
                nameImg = "Gun02";
            }
            else if (gunId == CONFIG.GUN_ID_3)
            {
                nameImg = "Gun03";
            }
            else if (gunId == CONFIG.GUN_ID_4 ||
                gunId == CONFIG.GUN_ID_5 ||
                gunId == CONFIG.GUN_ID_6)
            {
                // Guns 4, 5 and 6 share one flash sprite set, named "Gun04,5,6".
                nameImg = "Gun04,5,6";
            }
            else if (gunId == CONFIG.GUN_ID_7)
            {
                nameImg = "Gun07";
            }
            else if (gunId == CONFIG.GUN_ID_8)
            {
                nameImg = "Gun08";
            }
            else if (gunId == CONFIG.GUN_ID_9)
            {
                nameImg = "Gun09";
            }

            return nameImg;
        }
        private int GetNumFireById(int gunId)
        {
            // Ids in neither list also get one frame.
            int numberFrame = 1;
            if (gunId == CONFIG.GUN_ID_1 ||
                gunId == CONFIG.GUN_ID_2 ||
                gunId == CONFIG.GUN_ID_4 ||
                gunId == CONFIG.GUN_ID_5 ||
                gunId == CONFIG.GUN_ID_6 ||
                gunId == CONFIG.GUN_ID_8)
            {
                numberFrame = 1;
            }
            else if (gunId == CONFIG.GUN_ID_3 ||
                gunId == CONFIG.GUN_ID_7 ||
                gunId == CONFIG.GUN_ID_9)
            {
                numberFrame = 3;
            }
            return numberFrame;
        }
        #endregion
        #endregion

        public void ClearAll()
        {
            // ClearAll must be the last call: ChangeGunUI or EffectShot afterwards would
            // dereference the nulled fields.
            actorLogic = null;
            imgGun = null;
            tweenScaleGun = null;
            fireImg = null;
            listSpriteFire = null;

        }
    }


}
