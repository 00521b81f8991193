/*
 * Turns mouse clicks and timing into shot events for the fishing screens, polling input once per
 * frame in Update, only while the OFFLINE or INGAME screen is current. Other objects register
 * callbacks. A list of shot handlers receives a TYPE_SHOT for each normal, keyboard, auto or
 * target shot, single-slot delegates serve fish targeting and gun control, and a second list runs
 * on its own timer on the OFFLINE screen. The four shot kinds share one lastClickTime, so they
 * draw from one cooldown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObroTor
{
	public class TouchManager : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake, so with two TouchManagers alive the last one to wake wins.
		/// </summary>
		public static TouchManager instance;

		private Camera mainCamera;

		/// <summary>
		/// Shot handlers. RegisterAction skips a delegate that is already present, so each handler
		/// is called at most once per shot.
		/// </summary>
		private List<System.Action<TYPE_SHOT>> actionList = new List<System.Action<TYPE_SHOT>>();

		private bool isActive = true;

		private float lastClickTime;

		private Vector3 posMouseSave = Vector3.one;

		private System.Action actionGunRotationAtMouse;

		private System.Action actionCheckFishTarget;

		private System.Action<bool> actionChangeGunKeyBoard;

		private System.Action<bool, float> actionRotationGunKeyBoard;

		private float lastShotAutoBoot;

		private List<System.Action> actionAutoBoot = new List<System.Action>();

		private bool isPress;

		private bool isTouch;

		private bool isAuto;

		private bool isTurnTarget;

		private GameObject posTargetFish;

		private float timePlayRotation;

		private bool rotationRight;

		private bool isPlayRotationGun;

		private bool isPlayKeyBoard;

		private void Awake()
		{
			instance = this;
			mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
			actionList.Clear();
		}

		private void Start()
		{
		}

		private void Update()
		{
			// On any other screen no input state changes, so isPress can stay true across a screen
			// switch until a mouse-up is seen on a fishing screen.
			if (Singleton<ScreenManager>.Instance.currentScreen != SCREEN_CODE.OFFLINE && Singleton<ScreenManager>.Instance.currentScreen != SCREEN_CODE.INGAME)
			{
				return;
			}
			if (Input.GetMouseButtonUp(0))
			{
				isPress = false;
			}
			if (Input.GetKeyUp(KeyCode.Space))
			{
				isTouch = false;
			}
			if (isActive)
			{
				// Deselects any selected UI element that is not an InputField, so text fields keep
				// focus while other controls are released.
				if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.GetComponent<InputField>() == null)
				{
					EventSystem.current.SetSelectedGameObject(null);
				}
				if (Input.GetMouseButtonDown(0))
				{
					// Uses the first touch's fingerId when touching, else -1, the pointer id for
					// the mouse. A press over UI returns and skips shooting and auto-boot for this
					// frame.
					int pointerId = (Input.touchCount > 0) ? Input.GetTouch(0).fingerId : -1;
					if (EventSystem.current.IsPointerOverGameObject(pointerId))
					{
						return;
					}
					// A zero-direction RaycastAll returns every 2D collider under the click point.
					// Only a collider named FireControl starts a press, and a press already held
					// ends the frame early.
					RaycastHit2D[] array = Physics2D.RaycastAll(mainCamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
					for (int i = 0; i < array.Length; i++)
					{
						if (!(array[i].collider != null) || !(array[i].collider.gameObject.name == "FireControl"))
						{
							continue;
						}
						if (isPress)
						{
							return;
						}
						isPress = true;
					}
				}
				else if (Input.GetMouseButtonUp(0))
				{
					isPress = false;
				}
				// Target mode replaces manual and auto firing. A press then only runs the
				// check-fish callback, and shots go out once posTargetFish is set.
				if (!isTurnTarget)
				{
					if (!isAuto)
					{
						HandleOnClick();
						HandleOnTouch();
					}
					else
					{
						ActionAutoShot();
					}
				}
				else
				{
					ClickCheckFish();
					if (posTargetFish != null)
					{
						AutoTargetShot();
					}
				}
				if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
				{
					HandleOnAutoBoot();
				}
			}
		}

		private void HandleOnClick()
		{
			if (isPress)
			{
				// NormalShootingVelocity is read as milliseconds: a value of 200 gives a 0.2 s
				// cooldown, so a held press fires at most five shots per second.
				if (!(Time.time < lastClickTime + Fishing2ApiConfig.Instance.gameData.GameParameter.NormalShootingVelocity / 1000f))
				{
					lastClickTime = Time.time;
					HandleAction(TYPE_SHOT.NORMAL);
				}
			}
		}

		public void RegisterAction(System.Action<TYPE_SHOT> action)
		{
			if (!actionList.Exists((System.Action<TYPE_SHOT> a) => a == action))
			{
				actionList.Add(action);
			}
		}

		public void RemoveAction(System.Action<TYPE_SHOT> action)
		{
			if (actionList.Exists((System.Action<TYPE_SHOT> a) => a == action))
			{
				actionList.Remove(action);
			}
		}

		private void HandleAction(TYPE_SHOT typeGun)
		{
			for (int i = 0; i < actionList.Count; i++)
			{
				actionList[i](typeGun);
			}
		}

		public void AddFishTarget(GameObject fish)
		{
			posTargetFish = fish;
		}

		public void ClearFishTarget()
		{
			posTargetFish = null;
		}

		public GameObject GetFishTarget()
		{
			return posTargetFish;
		}

		public void RegisterActionGunRotationMouse(System.Action action)
		{
			actionGunRotationAtMouse = action;
		}

		public void RemoveActionGunRotationMouse()
		{
			actionGunRotationAtMouse = null;
		}

		private void HandleActionGunRotationMouse()
		{
			if (actionGunRotationAtMouse != null)
			{
				actionGunRotationAtMouse();
			}
		}

		public void RegisterActionCheckFish(System.Action action)
		{
			actionCheckFishTarget = action;
		}

		public void RemoveActionCheckFish(System.Action action)
		{
			// Clears the slot whatever delegate is passed.
			actionCheckFishTarget = null;
		}

		private void AutoTargetShot()
		{
			// Fires only while the target's local position lies inside a canvas-sized box centred
			// on the origin; with canvasWidth 1920, x must be between -960 and 960, and the shared
			// cooldown still applies.
			if (!(posTargetFish.transform.localPosition.x < (0f - Constant.instance.canvasWidth) / 2f) && !(posTargetFish.transform.localPosition.x > Constant.instance.canvasWidth / 2f) && !(posTargetFish.transform.localPosition.y < (0f - Constant.instance.canvasHeight) / 2f) && !(posTargetFish.transform.localPosition.y > Constant.instance.canvasHeight / 2f) && !(Time.time < lastClickTime + Fishing2ApiConfig.Instance.gameData.GameParameter.NormalShootingVelocity / 1000f))
			{
				lastClickTime = Time.time;
				HandleAction(TYPE_SHOT.TARGET);
			}
		}

		private void HandleActionCheckFish()
		{
			// There is no null check, so RegisterActionCheckFish must have been called before
			// target mode sees a press.
			actionCheckFishTarget();
		}

		private void ClickCheckFish()
		{
			if (isPress)
			{
				HandleActionCheckFish();
			}
		}

		private void ActionAutoShot()
		{
			if (!(Time.time < lastClickTime + Fishing2ApiConfig.Instance.gameData.GameParameter.NormalShootingVelocity / 1000f))
			{
				lastClickTime = Time.time;
				HandleAction(TYPE_SHOT.AUTO);
			}
		}

		private void ChangeStatusKeyBoard()
		{
			isPlayKeyBoard = true;
			posMouseSave = Input.mousePosition;
		}

		public void RegisterChangeGun(System.Action<bool> action)
		{
			actionChangeGunKeyBoard = action;
		}

		public void RemoveChangeGun()
		{
			actionChangeGunKeyBoard = null;
		}

		private void HandleChangeGun(bool isAdd)
		{
			actionChangeGunKeyBoard(isAdd);
		}

		public void RegisterRotationGun(System.Action<bool, float> action)
		{
			actionRotationGunKeyBoard = action;
		}

		public void RemoveRotationGun()
		{
			actionRotationGunKeyBoard = null;
		}

		private void HandleRotationGun(bool rotationRight, float eulerAngles)
		{
			actionRotationGunKeyBoard(rotationRight, eulerAngles);
		}

		private void HandleOnTouch()
		{
			if (isTouch && !(Time.time < lastClickTime + Fishing2ApiConfig.Instance.gameData.GameParameter.NormalShootingVelocity / 1000f))
			{
				lastClickTime = Time.time;
				HandleAction(TYPE_SHOT.KEYBOARD);
			}
		}

		private void HandleOnAutoBoot()
		{
			// Uses its own timestamp and AutoShootingVelocity, so auto-boot timing never consumes
			// the shot cooldown; a value of 500 means one round every 0.5 s.
			if (!(Time.time < lastShotAutoBoot + Fishing2ApiConfig.Instance.gameData.GameParameter.AutoShootingVelocity / 1000f))
			{
				lastShotAutoBoot = Time.time;
				HandleActionAutoBoot();
			}
		}

		public void RegisterActionAutoBoot(System.Action action)
		{
			if (!actionAutoBoot.Exists((System.Action a) => a == action))
			{
				actionAutoBoot.Add(action);
			}
		}

		public void RemoveActionAutoBoot(System.Action action)
		{
			if (actionAutoBoot.Exists((System.Action a) => a == action))
			{
				actionAutoBoot.Remove(action);
			}
		}

		private void HandleActionAutoBoot()
		{
			for (int i = 0; i < actionAutoBoot.Count; i++)
			{
				actionAutoBoot[i]();
			}
		}

		public void SetActive(bool isActive)
		{
			this.isActive = isActive;
		}

		public void ChangeAuto(bool isAuto)
		{
			this.isAuto = isAuto;
		}

		public void ChangeAutoTarget(bool isTurnTarget)
		{
			this.isTurnTarget = isTurnTarget;
		}
	}
}
