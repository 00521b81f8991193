/*
 * Keeps inspector-assigned scene containers and hands them out by enum, and wires freshly loaded
 * objects into other managers. GetParent maps a GAMEOBJECT_REFERENCETYPE to one of the stored
 * GameObjects. IvokeAction takes a loaded GameObject tagged with an ACTION_BUNDLE and stores it,
 * or one of its components, into ScreenManager's menu, in-game and offline panels or into
 * PrefabsControl, or attaches lobby button listeners. The shared singleton is set in Awake, so
 * GetInst returns null before that runs. ScreenManager.getInst() and PrefabsControl._instance must
 * already exist when IvokeAction reaches a case that uses them.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CytaLor
{
	public class GameObjectManager : MonoBehaviour
	{
		/// <summary>
		/// Set by the first instance whose Awake runs; later instances leave it unchanged, so
		/// GetInst keeps returning that first one.
		/// </summary>
		private static GameObjectManager instance;

		/// <summary>
		/// The three lobby containers are searched by the AddEventToButton methods through their
		/// first child, so each needs at least one child or GetChild(0) throws.
		/// </summary>
		public GameObject midLobby;

		public GameObject topLobby;

		public GameObject bottomLobby;

		/// <summary>
		/// Slot containers for up to four in-game players, returned by GetParent for
		/// USER_INFO_1_INGAME through USER_INFO_4_INGAME.
		/// </summary>
		public GameObject userInfo_1_Ingame;

		public GameObject userInfo_2_Ingame;

		public GameObject userInfo_3_Ingame;

		public GameObject userInfo_4_Ingame;

		public GameObject waitingPanel;

		public GameObject contentPopup;

		public GameObject waterIngame;

		public GameObject waterOffline;

		public GameObject prefabContent;

		public GameObject elementContent;

		public GameObject listInfo;

		public GameObject globalNotify;

		public GameObject boxJackpot;

		public GameObject roomId;

		public GameObject contentUserBattle;

		public GameObject contentTimeCountBattle;

		public GameObject contentSettingInGame;

		public GameObject contentTimeCountBattleOffline;

		/// <summary>
		/// Offline mode uses only two player slots.
		/// </summary>
		public GameObject userInfo_1_Offline;

		public GameObject userInfo_2_Offline;

		public GameObject contentSettingInGameOffline;

		public GameObject listRoomNormal;

		public GameObject listRoomBattle;

		public GameObject popupAbove;

		public GameObject popupBelow;

		/// <summary>
		/// Returns the singleton, or null when no instance has awoken yet.
		/// </summary>
		public static GameObjectManager GetInst()
		{
			return instance;
		}

		private void Awake()
		{
			// The null check means a second manager in the scene never replaces the first.
			if (instance == null)
			{
				instance = this;
			}
		}

		/// <summary>
		/// Each listed enum value returns its matching field directly. Any value without a case
		/// falls through to return result, which is never assigned and so is null. For example,
		/// GetParent(POPUP_BELOW) yields popupBelow, while an unlisted value yields null. A listed
		/// field left unassigned in the inspector also comes back as null.
		/// </summary>
		public GameObject GetParent(GAMEOBJECT_REFERENCETYPE type)
		{
			GameObject result = null;
			switch (type)
			{
			case GAMEOBJECT_REFERENCETYPE.MID_LOBBY:
				return midLobby;
			case GAMEOBJECT_REFERENCETYPE.TOP_LOBBY:
				return topLobby;
			case GAMEOBJECT_REFERENCETYPE.BOTTOM_LOBBY:
				return bottomLobby;
			case GAMEOBJECT_REFERENCETYPE.USER_INFO_1_INGAME:
				return userInfo_1_Ingame;
			case GAMEOBJECT_REFERENCETYPE.USER_INFO_2_INGAME:
				return userInfo_2_Ingame;
			case GAMEOBJECT_REFERENCETYPE.USER_INFO_3_INGAME:
				return userInfo_3_Ingame;
			case GAMEOBJECT_REFERENCETYPE.USER_INFO_4_INGAME:
				return userInfo_4_Ingame;
			case GAMEOBJECT_REFERENCETYPE.WAITING_PANEL:
				return waitingPanel;
			case GAMEOBJECT_REFERENCETYPE.CONTENT_POPUP:
				return contentPopup;
			case GAMEOBJECT_REFERENCETYPE.WATER_INGAME:
				return waterIngame;
			case GAMEOBJECT_REFERENCETYPE.WATER_OFFLINE:
				return waterOffline;
			case GAMEOBJECT_REFERENCETYPE.PREFAB_CONTENT:
				return prefabContent;
			case GAMEOBJECT_REFERENCETYPE.ELEMENT_CONTENT:
				return elementContent;
			case GAMEOBJECT_REFERENCETYPE.LIST_INFO:
				return listInfo;
			case GAMEOBJECT_REFERENCETYPE.GLOBAL_NOTIFY:
				return globalNotify;
			case GAMEOBJECT_REFERENCETYPE.TITLE_IN_GAME_BOX_JACKPOT:
				return boxJackpot;
			case GAMEOBJECT_REFERENCETYPE.TITLE_IN_GAME_ROOM_ID:
				return roomId;
			case GAMEOBJECT_REFERENCETYPE.CONTENT_USER_BATTLE:
				return contentUserBattle;
			case GAMEOBJECT_REFERENCETYPE.CONTENT_TIMECOUNT_BATTLE:
				return contentTimeCountBattle;
			case GAMEOBJECT_REFERENCETYPE.SETTING_INGAME:
				return contentSettingInGame;
			case GAMEOBJECT_REFERENCETYPE.CONTENT_TIMECOUNT_BATTLE_OFFLINE:
				return contentTimeCountBattleOffline;
			case GAMEOBJECT_REFERENCETYPE.USER_INFO_1_OFFLINE:
				return userInfo_1_Offline;
			case GAMEOBJECT_REFERENCETYPE.USER_INFO_2_OFFLINE:
				return userInfo_2_Offline;
			case GAMEOBJECT_REFERENCETYPE.SETTING_OFFLINE:
				return contentSettingInGameOffline;
			case GAMEOBJECT_REFERENCETYPE.LIST_ROOM_NORMAL:
				return listRoomNormal;
			case GAMEOBJECT_REFERENCETYPE.LIST_ROOM_BATTLE:
				return listRoomBattle;
			case GAMEOBJECT_REFERENCETYPE.POPUP_ABOVE:
				return popupAbove;
			case GAMEOBJECT_REFERENCETYPE.POPUP_BELOW:
				return popupBelow;
			}
			return result;
		}

		/// <summary>
		/// Tags with no case do nothing. BUTTON_LOBBY and AUDIO ignore go; every other case
		/// dereferences go, so it must be non-null. Each case that reads a component through
		/// GetComponent needs that component on go, or the following member access throws.
		/// </summary>
		public void IvokeAction(ACTION_BUNDLE typeAction, GameObject go)
		{
			switch (typeAction)
			{
			// Each call adds a fresh set of listeners. Calling this twice on the same lobby
			// therefore makes each button click run its handler twice.
			case ACTION_BUNDLE.BUTTON_LOBBY:
				AddEventToButtonMidLobby();
				AddEventToButtonTopLobby();
				AddEventToButtonBottomLobby();
				break;
			case ACTION_BUNDLE.LIST_NORMAL_ROOM:
				// Only the popup component is stored; go is not moved or disabled here.
				ScreenManager.getInst().menuPanel.sellectNomalRoomPopup = go.transform.GetComponent<SellectNomalRoomPopup>();
				break;
			case ACTION_BUNDLE.LIST_BATTLE_ROOM:
				ScreenManager.getInst().menuPanel.selectChallengePopup = go.transform.GetComponent<SelectChallengePopup>();
				break;
			// Prefab-template cases follow one pattern: the object goes into a PrefabsControl
			// field and its ImportToParentHelper is disabled. The helper must be present on go, or
			// setting enabled throws.
			case ACTION_BUNDLE.USER_WAITING:
				PrefabsControl._instance.waitingPlayerInfo = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.BOOM_EFFECT:
				PrefabsControl._instance.boomEffect = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.COIN:
				PrefabsControl._instance.coin = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.GUN:
				PrefabsControl._instance.gun = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.BULLET_INGAME:
				PrefabsControl._instance.bullet = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.BULLET_OFFLINE:
				PrefabsControl._instance.bulletOffline = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.SNARE:
				PrefabsControl._instance.snare = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			// FISH_0 through FISH_15 write indexes 0 through 15 of PrefabsControl._instance.fish,
			// so that array must hold at least 16 slots. For example, FISH_15 writes fish[15].
			case ACTION_BUNDLE.FISH_0:
				PrefabsControl._instance.fish[0] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_1:
				PrefabsControl._instance.fish[1] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_2:
				PrefabsControl._instance.fish[2] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_3:
				PrefabsControl._instance.fish[3] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_4:
				PrefabsControl._instance.fish[4] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_5:
				PrefabsControl._instance.fish[5] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_6:
				PrefabsControl._instance.fish[6] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_7:
				PrefabsControl._instance.fish[7] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_8:
				PrefabsControl._instance.fish[8] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_9:
				PrefabsControl._instance.fish[9] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_10:
				PrefabsControl._instance.fish[10] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_11:
				PrefabsControl._instance.fish[11] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_12:
				PrefabsControl._instance.fish[12] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_13:
				PrefabsControl._instance.fish[13] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_14:
				PrefabsControl._instance.fish[14] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.FISH_15:
				PrefabsControl._instance.fish[15] = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.TOP_END_PLAYER:
				PrefabsControl._instance.topEndGamePlayerInfo = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.JACKPOT_EFFECT:
				PrefabsControl._instance.jackpotEffect = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.START_JACKPOT:
				PrefabsControl._instance.startJackpotGame = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			case ACTION_BUNDLE.START_FREE_GAME:
				PrefabsControl._instance.startFreeGame = go;
				go.transform.GetComponent<ImportToParentHelper>().enabled = false;
				break;
			// The one-based tag names map to zero-based indexes: ELEMENT_BATTLE_1..5 fill
			// elementBattle[0..4], and ELEMENT_NORMAL_1..3 below fill elementNormal[0..2]. Unlike
			// the prefab cases, these store go as-is and leave its ImportToParentHelper alone.
			case ACTION_BUNDLE.ELEMENT_BATTLE_1:
				ScreenManager.getInst().inGamePanel.backGround.elementBattle[0] = go;
				break;
			case ACTION_BUNDLE.ELEMENT_BATTLE_2:
				ScreenManager.getInst().inGamePanel.backGround.elementBattle[1] = go;
				break;
			case ACTION_BUNDLE.ELEMENT_BATTLE_3:
				ScreenManager.getInst().inGamePanel.backGround.elementBattle[2] = go;
				break;
			case ACTION_BUNDLE.ELEMENT_BATTLE_4:
				ScreenManager.getInst().inGamePanel.backGround.elementBattle[3] = go;
				break;
			case ACTION_BUNDLE.ELEMENT_BATTLE_5:
				ScreenManager.getInst().inGamePanel.backGround.elementBattle[4] = go;
				break;
			case ACTION_BUNDLE.ELEMENT_NORMAL_1:
				ScreenManager.getInst().inGamePanel.backGround.elementNormal[0] = go;
				break;
			case ACTION_BUNDLE.ELEMENT_NORMAL_2:
				ScreenManager.getInst().inGamePanel.backGround.elementNormal[1] = go;
				break;
			case ACTION_BUNDLE.ELEMENT_NORMAL_3:
				ScreenManager.getInst().inGamePanel.backGround.elementNormal[2] = go;
				break;
			// USER_INFO_1..4 store go's InfoActorView in infoActorViewArray[0..3], matching the
			// four in-game slots.
			case ACTION_BUNDLE.USER_INFO_1:
				ScreenManager.getInst().inGamePanel.infoActorViewArray[0] = go.transform.GetComponent<InfoActorView>();
				break;
			case ACTION_BUNDLE.USER_INFO_2:
				ScreenManager.getInst().inGamePanel.infoActorViewArray[1] = go.transform.GetComponent<InfoActorView>();
				break;
			case ACTION_BUNDLE.USER_INFO_3:
				ScreenManager.getInst().inGamePanel.infoActorViewArray[2] = go.transform.GetComponent<InfoActorView>();
				break;
			case ACTION_BUNDLE.USER_INFO_4:
				ScreenManager.getInst().inGamePanel.infoActorViewArray[3] = go.transform.GetComponent<InfoActorView>();
				break;
			case ACTION_BUNDLE.BUTTON_BACK_TOP:
				ScreenManager.getInst().menuPanel.btnBack = go.transform.GetComponent<ElementTopLabel>().backBtn;
				break;
			case ACTION_BUNDLE.LOAD_LIST_BUTTON:
				// All four assignments read the same ListBtnInGame component. Its auto object must
				// carry a Toggle, which becomes the panel's auto-play control.
				ScreenManager.getInst().inGamePanel.clickAutoButton = go.transform.GetComponent<ListBtnInGame>().auto.GetComponent<Toggle>();
				ScreenManager.getInst().inGamePanel.backBtn = go.transform.GetComponent<ListBtnInGame>().back;
				ScreenManager.getInst().inGamePanel.shopBtn = go.transform.GetComponent<ListBtnInGame>().shop;
				ScreenManager.getInst().inGamePanel.listBtnInGame = go.transform.GetComponent<ListBtnInGame>();
				break;
			case ACTION_BUNDLE.LOAD_JACKPOT_INGAME:
				// Both the jackpot text and the whole object are kept, so the panel can update the
				// value and also show or hide the container.
				ScreenManager.getInst().inGamePanel.jackpotValue = go.transform.GetComponent<ContentJackpotIngame>().jackpotText;
				ScreenManager.getInst().inGamePanel.jackpotNormal = go;
				break;
			case ACTION_BUNDLE.INFO_USER_OFFLINE:
				ScreenManager.getInst().offGamePanel.infoActorView = go.transform.GetComponent<InfoActorView>();
				break;
			case ACTION_BUNDLE.INFO_USER_OFFLINE_AI:
				ScreenManager.getInst().offGamePanel.infoActorViewAI = go.transform.GetComponent<InfoActorView>();
				break;
			case ACTION_BUNDLE.LOAD_LIST_BUTTON_OFFLINE:
				// Only the auto Toggle is taken from the offline button list; back and shop are
				// not wired here.
				ScreenManager.getInst().offGamePanel.clickAutoButton = go.transform.GetComponent<ListBtnInGameOffline>().auto.GetComponent<Toggle>();
				break;
			case ACTION_BUNDLE.COUNT_DOWN_OFFLINE:
				ScreenManager.getInst().offGamePanel.countDown = go.transform.GetComponent<CountDownOffline>();
				break;
			case ACTION_BUNDLE.COUNT_DOWN_INGAME:
				// The UpdateTimeForServer component becomes the battle timer, and it is then given
				// the in-game panel's syncTime.
				ScreenManager.getInst().inGamePanel.battleUI.battleTime = go.transform.GetComponent<UpdateTimeForServer>();
				go.transform.GetComponent<UpdateTimeForServer>().syncTime = ScreenManager.getInst().inGamePanel.syncTime;
				break;
			// AUDIO is accepted but has no effect. The game and challenge audio tags make their
			// sound lists run ImportSound.
			case ACTION_BUNDLE.AUDIO:
				break;
			case ACTION_BUNDLE.AUDIO_GAME:
				go.transform.GetComponent<ListSoundInGame>().ImportSound();
				break;
			case ACTION_BUNDLE.AUDIO_CHALLENGE:
				go.transform.GetComponent<ListSoundChallenge>().ImportSound();
				break;
			}
		}

		/// <summary>
		/// Only the direct children of midLobby's first child are examined, matched by exact name
		/// as spelled ("ChanllengeBtn", "NomalGameBtn", "PlayofflineBtn"). Deeper descendants are
		/// never found. Each matching child must have a Button. The lambdas call
		/// ScreenManager.getInst() at click time, not when the listener is added.
		/// </summary>
		private void AddEventToButtonMidLobby()
		{
			Transform child = midLobby.transform.GetChild(0);
			for (int i = 0; i < child.childCount; i++)
			{
				if (child.GetChild(i).name.Equals("ChanllengeBtn"))
				{
					child.GetChild(i).GetComponent<Button>().onClick.AddListener(delegate
					{
						ScreenManager.getInst().menuPanel.ClickBattleBtn();
					});
				}
				if (child.GetChild(i).name.Equals("NomalGameBtn"))
				{
					child.GetChild(i).GetComponent<Button>().onClick.AddListener(delegate
					{
						ScreenManager.getInst().menuPanel.ShowListRoom();
					});
				}
				if (child.GetChild(i).name.Equals("PlayofflineBtn"))
				{
					child.GetChild(i).GetComponent<Button>().onClick.AddListener(delegate
					{
						ScreenManager.getInst().menuPanel.StartGameOff();
					});
				}
			}
		}

		/// <summary>
		/// The first loop looks for a child named "Rim" under topLobby's first child. If none
		/// exists, the search falls back to that first child itself. The second loop then wires
		/// BackBtn to menuPanel.OnBack and SettingBtn to ShowSoundPopup.
		/// </summary>
		private void AddEventToButtonTopLobby()
		{
			Transform child = topLobby.transform.GetChild(0);
			// This local shadows the component's own transform property. Its starting value is the
			// fallback kept when no "Rim" child is found.
			Transform transform = topLobby.transform.GetChild(0);
			for (int i = 0; i < child.childCount; i++)
			{
				if (child.GetChild(i).name.Equals("Rim"))
				{
					transform = child.GetChild(i);
					break;
				}
			}
			for (int j = 0; j < transform.childCount; j++)
			{
				if (transform.GetChild(j).name.Equals("BackBtn"))
				{
					transform.GetChild(j).GetComponent<Button>().onClick.AddListener(delegate
					{
						ScreenManager.getInst().menuPanel.OnBack();
					});
				}
				if (transform.GetChild(j).name.Equals("SettingBtn"))
				{
					transform.GetChild(j).GetComponent<Button>().onClick.AddListener(delegate
					{
						ScreenManager.getInst().ShowSoundPopup();
					});
				}
			}
		}

		/// <summary>
		/// The same two-step search as the top lobby: find "AvataBox" or fall back to the first
		/// child, then attach the profile popup to the first child named "Avatar".
		/// </summary>
		private void AddEventToButtonBottomLobby()
		{
			Transform child = bottomLobby.transform.GetChild(0);
			Transform transform = bottomLobby.transform.GetChild(0);
			for (int i = 0; i < child.childCount; i++)
			{
				if (child.GetChild(i).name.Equals("AvataBox"))
				{
					transform = child.GetChild(i);
					break;
				}
			}
			for (int j = 0; j < transform.childCount; j++)
			{
				if (transform.GetChild(j).name.Equals("Avatar"))
				{
					transform.GetChild(j).GetComponent<Button>().onClick.AddListener(delegate
					{
						ScreenManager.getInst().ShowProfilePopup();
					});
					// The break stops after the first "Avatar", so later children with that name
					// get no listener.
					break;
				}
			}
		}
	}
}
