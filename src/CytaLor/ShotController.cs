/*
 * Turns pointer presses into shots for the attached Actor, limited by a cooldown. countTime grows
 * each frame and must exceed NormalShootingVelocity, converted from milliseconds to seconds,
 * before a shot; each shot resets it. A press fires at once if the cooldown has passed, and
 * holding keeps firing only while the mouse is over this object. Init must attach an Actor first;
 * with none attached, or while the Actor is auto-shooting, presses are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CytaLor
{
    public class ShotController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Button button;

        public Texture2D[] cursorTexture;

        private Actor shotActor;

        private float countTime;

        private float timeDelayChangeGun;

        private bool isPress;
        private bool isLookAt;

        private bool isKeyBoard;
        private bool rotationRight;

        private float timePlayRotation;

        private void Start()
        {
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (shotActor == null)
            {
                return;
            }
            if (shotActor.isAutoShooting)
            {
                return;
            }
            isPress = true;
            // NormalShootingVelocity is in milliseconds: 300 gives a 0.3 s gap between shots.
            if (countTime > FishHunterApiConfig.Instance.gameData.gameParameter.NormalShootingVelocity / 1000f)
            {
                Shot();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            isPress = false;
        }

        public void Init(Actor shotActor)
        {
            this.shotActor = shotActor;
        }

        public void Shot()
        {
            if (shotActor == null)
            {
                return;
            }
            countTime = 0;
            shotActor.Shot();
        }

        private void Update()
        {
            if (shotActor == null)
            {
                return;
            }

            countTime += Time.deltaTime;

            if (isPress && isLookAt && countTime > FishHunterApiConfig.Instance.gameData.gameParameter.NormalShootingVelocity / 1000f)
            {
                Shot();
            }

            // Drops the UI selection every frame except for input fields, so a clicked button does
            // not keep focus while text fields still can.
            if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.GetComponent<InputField>() == null)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
        }

        private void ChangeImgMouse(bool isShowMouse)
        {
            if (shotActor == null)
            {
                return;
            }
            if (!isShowMouse)
            {
                // Uses texture 0 when the cursor is hidden and texture 1 when shown, both with
                // hotspot (1, 1) and software rendering.
                Cursor.SetCursor(cursorTexture[0], new Vector2(1f, 1f), CursorMode.ForceSoftware);
            }
            else
            {
                Cursor.SetCursor(cursorTexture[1], new Vector2(1f, 1f), CursorMode.ForceSoftware);
            }
        }

        private void ShotKeyBoard()
        {
            if (shotActor == null)
            {
                return;
            }
            countTime = 0;
            shotActor.ShotKeyBoard();
        }

        public void CancelShot()
        {
            if (shotActor == null)
            {
                return;
            }
            isPress = false;
        }

        /// <summary>
        /// OnMouseEnter and OnMouseExit need a collider on this object; they gate held-button
        /// firing in Update.
        /// </summary>
        private void OnMouseEnter()
        {
            isLookAt = true;
        }

        private void OnMouseExit()
        {
            isLookAt = false;
        }

        public void Clear()
        {
            shotActor = null;
        }
    }
}
