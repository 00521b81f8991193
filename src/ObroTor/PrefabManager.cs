/*
 * Gives static, lazily cached access to panel, background, actor, fish, effect and popup prefabs,
 * to sprite sheets split into name-keyed dictionaries, and to sound clips, all fetched through
 * LoadResource.Instance from fixed asset paths. Each prefab property checks its own static field
 * and, when that field tests as null, calls one of the folder-specific loaders, which build the
 * path, load the GameObject and strip "(Clone)" from its name. Sprite lookups index dictionaries
 * built once from LoadAll on one sheet, so a name missing from that sheet throws
 * KeyNotFoundException. No code here sets a cache back to null once it is filled.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ObroTor
{
	public class PrefabManager : MonoBehaviour
	{
		#region Panel
		
		/// <summary>
		/// Cache for the lobby panel prefab; it stays null until LobbyPanel is first read, so the
		/// asset is not loaded before then.
		/// </summary>
		private static GameObject lobbyPanel;

		public static GameObject LobbyPanel {
			get {
				// UnityEngine.Object overloads ==, so a destroyed object also tests as null here
				// and the getter loads again instead of returning a dead reference; every prefab
				// getter below relies on the same check.
				if (lobbyPanel == null) {
					lobbyPanel = LoadPanelPrefab ("Assets/BanCa/ObroTor/TmpResources/Lobby/LobbyPanel.prefab");
				}
				
				return lobbyPanel;
			}
		}

		private static GameObject loginPanel;
		
		/// <summary>
		/// Same lazy pattern as LobbyPanel, reading from the Login folder.
		/// </summary>
		public static GameObject LoginPanel {
			get {
				if (loginPanel == null) {
					loginPanel = LoadPanelPrefab ("Assets/BanCa/ObroTor/TmpResources/Login/LoginPanel.prefab");
				}
				
				return loginPanel;
			}
		}
		
		private static GameObject inGamePanel;
		public static GameObject InGamePanel {
			get {
				if (inGamePanel == null) {
					inGamePanel = LoadPanelPrefab ("Assets/BanCa/ObroTor/TmpResources/InGame/InGamePanel.prefab");
				}
				
				return inGamePanel;
			}
		}

		private static GameObject popupPanel;
		
		/// <summary>
		/// The popup panel comes from the Common folder rather than a screen-specific one, unlike
		/// the other three panels.
		/// </summary>
		public static GameObject PopupPanel {
			get {
				if (popupPanel == null) {
					popupPanel = LoadPanelPrefab ("Assets/BanCa/ObroTor/TmpResources/Common/PopupPanel.prefab");
				}
				
				return popupPanel;
			}
		}

		/// <summary>
		/// Takes a full asset path from the caller and does no caching itself; the caller stores
		/// the result in its field. Replace removes every "(Clone)" in the name, not just a
		/// trailing one, so "PopupPanel(Clone)" becomes "PopupPanel". The name is read straight
		/// after loading, so a null result throws NullReferenceException here and the caller's
		/// field stays null.
		/// </summary>
		private static GameObject LoadPanelPrefab(string panelPath)
		{
			GameObject prefab = LoadResource.Instance.Load<GameObject>(panelPath);
			prefab.name = prefab.name.Replace("(Clone)", string.Empty);
			
			return prefab;
		}
		
		#endregion
		
		#region Background

		/// <summary>
		/// Name-to-sprite map for the in-game background sheet, built on the first read of
		/// InGameSprites and reused afterwards.
		/// </summary>
		private static Dictionary<string, Sprite> inGameSprites;
		private static Dictionary<string, Sprite> InGameSprites
		{
			get {
				if (inGameSprites == null) {
					inGameSprites = new Dictionary<string, Sprite>();
					// Every object returned for the sheet is tried in turn, and only those that
					// pass the cast and the Add are kept.
					Object[] sprites = LoadResource.Instance.LoadAll ("Assets/BanCa/ObroTor/TmpResources/InGame/Background/BG_Game.png");
					for (int i = 0; i < sprites.Length; i++) {
						// The catch covers three cases: an entry that is not a Sprite fails the
						// cast with InvalidCastException, a null entry throws when its name is
						// read, and a second sprite under a name already present makes Add throw,
						// so the first sprite with a given name is the one kept.
						try {
							Sprite sprite = (Sprite)sprites [i];
							inGameSprites.Add (sprite.name, sprite);
						} catch {
							continue;
						}
					}
				}
				
				return inGameSprites;
			}
		}
		
		/// <summary>
		/// The key is a fixed prefix ending in "0" with i appended as text: i = 3 gives
		/// "Background_Gameplay03", while i = 12 gives "Background_Gameplay012". A key not present
		/// in the sheet throws KeyNotFoundException.
		/// </summary>
		public static Sprite BackgroundInGameSprite(int i)
		{
			string spriteName = "Background_Gameplay0" + i;
			return InGameSprites [spriteName];
		}
		
		/// <summary>
		/// Cache for the lobby background prefab, loaded on the first read of OutGameBackground.
		/// </summary>
		private static GameObject outGameBackground;
		public static GameObject OutGameBackground {
			get {
				if (outGameBackground == null) {
					outGameBackground = LoadBackgroundPrefab ("Assets/BanCa/ObroTor/TmpResources/Lobby/Background/OutGameImage.prefab");
				}
				
				return outGameBackground;
			}
		}

		/// <summary>
		/// Same steps as LoadPanelPrefab: the caller passes the full path, and the loaded object's
		/// name has every "(Clone)" removed before it is returned.
		/// </summary>
		private static GameObject LoadBackgroundPrefab(string backgroundPath)
		{
			GameObject prefab = LoadResource.Instance.Load<GameObject>(backgroundPath);
			prefab.name = prefab.name.Replace("(Clone)", string.Empty);
			
			return prefab;
		}
		
		#endregion

		#region Actor
		
		/// <summary>
		/// Cache for the first actor prefab; this and the other Player-folder caches go through
		/// LoadPlayerPrefab with only a file name.
		/// </summary>
		private static GameObject apprehendActorPrefab;
		
		public static GameObject ApprehendActorPrefab {
			get {
				if (apprehendActorPrefab == null) {
					apprehendActorPrefab = LoadPlayerPrefab ("ApprehendActor.prefab");
				}
				
				return apprehendActorPrefab;
			}
		}

		private static GameObject actorInfoPrefab;
		
		public static GameObject ActorInfoPrefab {
			get {
				if (actorInfoPrefab == null) {
					actorInfoPrefab = LoadPlayerPrefab ("ActorInfo.prefab");
				}
				
				return actorInfoPrefab;
			}
		}
		
		private static GameObject gunPrefab;
		
		public static GameObject GunPrefab {
			get {
				if (gunPrefab == null) {
					gunPrefab = LoadPlayerPrefab ("Gun.prefab");
				}
				
				return gunPrefab;
			}
		}
		
		/// <summary>
		/// Only the file name comes from the caller; it is appended to the Player objects folder,
		/// so "Gun.prefab" loads from ".../InGame/Objects/Player/Gun.prefab". Renaming and the null
		/// behaviour match LoadPanelPrefab.
		/// </summary>
		private static GameObject LoadPlayerPrefab(string prefabName)
		{
			string playerPath = "Assets/BanCa/ObroTor/TmpResources/InGame/Objects/Player/" + prefabName;
			
			GameObject prefab = LoadResource.Instance.Load<GameObject>(playerPath);
			prefab.name = prefab.name.Replace("(Clone)", string.Empty);
			
			return prefab;
		}
		
		/// <summary>
		/// The bullet prefab is read from the same Player folder as the actor and gun prefabs.
		/// </summary>
		private static GameObject bulletObject;
		public static GameObject BulletObject {

			get {
				if (bulletObject == null) {
					bulletObject = LoadPlayerPrefab ("Bullet.prefab");
				}
				
				return bulletObject;
			}
		}
		
		#endregion
		
		#region Fish

		#region Fish0 - Fish9
		
		/// <summary>
		/// Twenty fish prefabs follow, Fish0 to Fish19, each with its own cache field and getter
		/// passing its matching file name to LoadFishPrefab; a new fish needs both a field and a
		/// property.
		/// </summary>
		private static GameObject fishPrefab0;
		public static GameObject FishPrefab0 {
			get {
				if (fishPrefab0 == null) {
					fishPrefab0 = LoadFishPrefab ("Fish0.prefab");
				}
				
				return fishPrefab0;
			}
		}
		
		private static GameObject fishPrefab1;
		public static GameObject FishPrefab1 {
			get {
				if (fishPrefab1 == null) {
					fishPrefab1 = LoadFishPrefab ("Fish1.prefab");
				}
				
				return fishPrefab1;
			}
		}
		
		private static GameObject fishPrefab2;
		public static GameObject FishPrefab2 {
			get {
				if (fishPrefab2 == null) {
					fishPrefab2 = LoadFishPrefab ("Fish2.prefab");
				}
				
				return fishPrefab2;
			}
		}
		
		private static GameObject fishPrefab3;
		public static GameObject FishPrefab3 {
			get {
				if (fishPrefab3 == null) {
					fishPrefab3 = LoadFishPrefab ("Fish3.prefab");
				}
				
				return fishPrefab3;
			}
		}
		
		private static GameObject fishPrefab4;
		public static GameObject FishPrefab4 {
			get {
				if (fishPrefab4 == null) {
					fishPrefab4 = LoadFishPrefab ("Fish4.prefab");
				}
				return fishPrefab4;
			}
		}
		
		private static GameObject fishPrefab5;
		public static GameObject FishPrefab5 {
			get {
				if (fishPrefab5 == null) {
					fishPrefab5 = LoadFishPrefab ("Fish5.prefab");
				}
				
				return fishPrefab5;
			}
		}
		
		private static GameObject fishPrefab6;
		public static GameObject FishPrefab6 {
			get {
				if (fishPrefab6 == null) {
					fishPrefab6 = LoadFishPrefab ("Fish6.prefab");
				}
				
				return fishPrefab6;
			}
		}
		
		private static GameObject fishPrefab7;
		public static GameObject FishPrefab7 {
			get {
				if (fishPrefab7 == null) {
					fishPrefab7 = LoadFishPrefab ("Fish7.prefab");
				}
				
				return fishPrefab7;
			}
		}
		
		private static GameObject fishPrefab8;
		public static GameObject FishPrefab8 {
			get {
				if (fishPrefab8 == null) {
					fishPrefab8 = LoadFishPrefab ("Fish8.prefab");
				}
				
				return fishPrefab8;
			}
		}
		
		private static GameObject fishPrefab9;
		public static GameObject FishPrefab9 {
			get {
				if (fishPrefab9 == null) {
					fishPrefab9 = LoadFishPrefab ("Fish9.prefab");
				}
				
				return fishPrefab9;
			}
		}

		#endregion

		#region Fish10 - Fish19

		/// <summary>
		/// The numbering carries on unchanged: the digits in each property name match the file it
		/// loads, e.g. FishPrefab14 reads "Fish14.prefab".
		/// </summary>
		private static GameObject fishPrefab10;
		public static GameObject FishPrefab10 {
			get {
				if (fishPrefab10 == null) {
					fishPrefab10 = LoadFishPrefab ("Fish10.prefab");
				}
				
				return fishPrefab10;
			}
		}
		
		private static GameObject fishPrefab11;
		public static GameObject FishPrefab11 {
			get {
				if (fishPrefab11 == null) {
					fishPrefab11 = LoadFishPrefab ("Fish11.prefab");
				}
				
				return fishPrefab11;
			}
		}
		
		private static GameObject fishPrefab12;
		public static GameObject FishPrefab12 {
			get {
				if (fishPrefab12 == null) {
					fishPrefab12 = LoadFishPrefab ("Fish12.prefab");
				}
				
				return fishPrefab12;
			}
		}
		
		private static GameObject fishPrefab13;
		public static GameObject FishPrefab13 {
			get {
				if (fishPrefab13 == null) {
					fishPrefab13 = LoadFishPrefab ("Fish13.prefab");
				}
				
				return fishPrefab13;
			}
		}
		
		private static GameObject fishPrefab14;
		public static GameObject FishPrefab14 {
			get {
				if (fishPrefab14 == null) {
					fishPrefab14 = LoadFishPrefab ("Fish14.prefab");
				}
				return fishPrefab14;
			}
		}
		
		private static GameObject fishPrefab15;
		public static GameObject FishPrefab15 {
			get {
				if (fishPrefab15 == null) {
					fishPrefab15 = LoadFishPrefab ("Fish15.prefab");
				}
				
				return fishPrefab15;
			}
		}
		
		private static GameObject fishPrefab16;
		public static GameObject FishPrefab16 {
			get {
				if (fishPrefab16 == null) {
					fishPrefab16 = LoadFishPrefab ("Fish16.prefab");
				}
				
				return fishPrefab16;
			}
		}
		
		private static GameObject fishPrefab17;
		public static GameObject FishPrefab17 {
			get {
				if (fishPrefab17 == null) {
					fishPrefab17 = LoadFishPrefab ("Fish17.prefab");
				}
				
				return fishPrefab17;
			}
		}
		
		private static GameObject fishPrefab18;
		public static GameObject FishPrefab18 {
			get {
				if (fishPrefab18 == null) {
					fishPrefab18 = LoadFishPrefab ("Fish18.prefab");
				}
				
				return fishPrefab18;
			}
		}
		
		private static GameObject fishPrefab19;
		public static GameObject FishPrefab19 {
			get {
				if (fishPrefab19 == null) {
					fishPrefab19 = LoadFishPrefab ("Fish19.prefab");
				}
				
				return fishPrefab19;
			}
		}

		#endregion

		/// <summary>
		/// Appends the file name to the Fish objects folder, so "Fish7.prefab" loads from
		/// ".../InGame/Objects/Fish/Fish7.prefab", then removes "(Clone)" from the name as the
		/// other loaders do.
		/// </summary>
		private static GameObject LoadFishPrefab(string prefabName)
		{
			string fishPath = "Assets/BanCa/ObroTor/TmpResources/InGame/Objects/Fish/" + prefabName;
			
			GameObject prefab = LoadResource.Instance.Load<GameObject>(fishPath);
			prefab.name = prefab.name.Replace("(Clone)", string.Empty);
			
			return prefab;
		}
		
		#endregion

		#region Popup Sprites

		/// <summary>
		/// Filled from Popup.png by the PopupSprites property, which LoadPopupSprite reads so the
		/// first lookup builds the map.
		/// </summary>
		static Dictionary<string, Sprite> popupSprites;
		
		/// <summary>
		/// Throws KeyNotFoundException when spriteName is not a sprite name in Popup.png.
		/// </summary>
		public static Sprite LoadPopupSprite(string spriteName)
		{
			return PopupSprites [spriteName];
		}
		
		/// <summary>
		/// Separate map built from Popup_New.png, so one name can exist in both popup sheets
		/// without clashing.
		/// </summary>
		static Dictionary<string, Sprite> popup2Sprites;
		
		public static Sprite LoadPopup2Sprite(string spriteName)
		{
			return Popup2Sprites [spriteName];
		}

		#endregion

		#region Gun Sprites

		/// <summary>
		/// Map built from Gun.png through the GunSprites property on first lookup.
		/// </summary>
		static Dictionary<string, Sprite> gunSprites;

		public static Sprite GunSprite(string spriteName)
		{
			return GunSprites [spriteName];
		}
		
		/// <summary>
		/// Returns four frames in order from the GunEff sheet: for gunNum "X" the keys are
		/// "X_Fire_1" to "X_Fire_4". The first missing key throws, so no partly filled array is
		/// ever returned.
		/// </summary>
		public static Sprite[] EffectGunSprite(string gunNum)
		{
			Sprite[] sprites = new Sprite[4];
			for (int i = 0; i < sprites.Length; i ++) {
				sprites [i] = EffectGun [gunNum + "_Fire_" + (i + 1)];
			}
			
			return sprites;
		}
		
		#endregion

		#region Effect

		#region Gameplay Effect Prefab

		/// <summary>
		/// Cache for the first effect prefab; every effect getter in this region passes a file name
		/// to LoadEffectPrefab.
		/// </summary>
		private static GameObject snarePrefab;
		public static GameObject SnarePrefab {
			get {
				if (snarePrefab == null) {
					snarePrefab = LoadEffectPrefab ("Snare.prefab");
				}
				
				return snarePrefab;
			}
		}

		private static GameObject coinPrefab;
		public static GameObject CoinPrefab {
			get {
				if (coinPrefab == null) {
					coinPrefab = LoadEffectPrefab ("Coin.prefab");
				}
				
				return coinPrefab;
			}
		}

		private static GameObject startJackpotPrefab;
		public static GameObject StartJackpotPrefab {
			get {
				if (startJackpotPrefab == null) {
					startJackpotPrefab = LoadEffectPrefab ("StartJackpotGame.prefab");
				}

				return startJackpotPrefab;
			}
		}

		private static GameObject killJackpotPrefab;
		public static GameObject KillJackpotPrefab {
			get {
				if (killJackpotPrefab == null) {
					killJackpotPrefab = LoadEffectPrefab ("EffectKillJackpot.prefab");
				}

				return killJackpotPrefab;
			}
		}

		private static GameObject lightingBallPrefab;
		public static GameObject LightingBallPrefab {
			get {
				if (lightingBallPrefab == null) {
					lightingBallPrefab = LoadEffectPrefab ("LightingBall.prefab");
				}
				
				return lightingBallPrefab;
			}
		}

		private static GameObject lightingLinePrefab;
		public static GameObject LightingLinePrefab {
			get {
				if (lightingLinePrefab == null) {
					lightingLinePrefab = LoadEffectPrefab ("LightingLine.prefab");
				}
				
				return lightingLinePrefab;
			}
		}
		
		private static GameObject itemLockFishPrefab;
		public static GameObject ItemLockFishPrefab {
			get {
				if (itemLockFishPrefab == null) {
					itemLockFishPrefab = LoadEffectPrefab ("ImgItemLockFish.prefab");
				}
				
				return itemLockFishPrefab;
			}
		}

		private static GameObject boomNormalEffectPrefab;
		public static GameObject BoomNormalEffectPrefab {
			get {
				if (boomNormalEffectPrefab == null) {
					boomNormalEffectPrefab = LoadEffectPrefab ("EffectBoomNormal.prefab");
				}

				return boomNormalEffectPrefab;
			}
		}

		private static GameObject boomEffect15Prefab;
		public static GameObject BoomEffect15Prefab {
			get {
				if (boomEffect15Prefab == null) {
					boomEffect15Prefab = LoadEffectPrefab ("BoomEffect15.prefab");
				}
				
				return boomEffect15Prefab;
			}
		}
		
		private static GameObject boomEffect17Prefab;
		public static GameObject BoomEffect17Prefab {
			get {
				if (boomEffect17Prefab == null) {
					boomEffect17Prefab = LoadEffectPrefab ("BoomEffect17.prefab");
				}
				
				return boomEffect17Prefab;
			}
		}

		private static GameObject itemLuckyEnergyPrefab;
		public static GameObject ItemLuckyEnergyPrefab {
			get {
				if (itemLuckyEnergyPrefab == null) {
					itemLuckyEnergyPrefab = LoadEffectPrefab ("ItemLuckuEnergy.prefab");
				}
				
				return itemLuckyEnergyPrefab;
			}
		}

		private static GameObject scorePrefab;
		public static GameObject ScorePrefab {
			get {
				if (scorePrefab == null) {
					scorePrefab = LoadEffectPrefab ("Score.prefab");
				}

				return scorePrefab;
			}
		}

		/// <summary>
		/// Appends the file name to the Effect objects folder, e.g. "Coin.prefab" becomes
		/// ".../InGame/Objects/Effect/Coin.prefab", then loads and renames as the other loaders do.
		/// </summary>
		private static GameObject LoadEffectPrefab(string prefabName)
		{
			string effectPath = "Assets/BanCa/ObroTor/TmpResources/InGame/Objects/Effect/" + prefabName;
			
			GameObject prefab = LoadResource.Instance.Load<GameObject>(effectPath);
			prefab.name = prefab.name.Replace("(Clone)", string.Empty);
			
			return prefab;
		}
		
		#endregion

		#region Gameplay Sprite

		/// <summary>
		/// Built from Coin.png and shared by CoinSprite and SilverSprite, so both read one map.
		/// </summary>
		static Dictionary<string, Sprite> coinImage;

		/// <summary>
		/// Thirteen frames keyed from zero: "Coin_0" to "Coin_12".
		/// </summary>
		public static Sprite[] CoinSprite()
		{
			Sprite[] sprites = new Sprite[13];
			for (int i = 0; i < sprites.Length; i ++) {
				sprites [i] = CoinImage ["Coin_" + i];
			}
			
			return sprites;
		}
		
		/// <summary>
		/// Also thirteen frames from the same Coin sheet, but keyed from one: "Coin02_1" to
		/// "Coin02_13".
		/// </summary>
		public static Sprite[] SilverSprite()
		{
			Sprite[] sprites = new Sprite[13];
			for (int i = 0; i < sprites.Length; i ++) {
				sprites [i] = CoinImage ["Coin02_" + (i + 1)];
			}
			
			return sprites;
		}

		/// <summary>
		/// effectInGame is built from UI_Ingame.png; effectGun from GunEff.png, which holds the
		/// fire frames and the snare frames alike.
		/// </summary>
		static Dictionary<string, Sprite> effectInGame;
		static Dictionary<string, Sprite> effectGun;

		/// <summary>
		/// Four frames in order: for gunId "X" the keys are "X_Explore_1" to "X_Explore_4"; any
		/// missing key throws KeyNotFoundException.
		/// </summary>
		public static Sprite[] EffectSnareSprite(string gunId)
		{
			Sprite[] sprites = new Sprite[4];
			for (int i = 0; i < sprites.Length; i ++) {
				sprites [i] = EffectGun [gunId + "_Explore_" + (i + 1)];
			}

			return sprites;
		}

		/// <summary>
		/// Reads a single key with no frame number, so "X_Explore" must exist in GunEff.png apart
		/// from the numbered frames.
		/// </summary>
		public static Sprite EffectSnareNetSprite(string gunId)
		{
			return EffectGun [gunId + "_Explore"];
		}
		
		/// <summary>
		/// Map built from Item_Lightning.png on first read of ItemSprites.
		/// </summary>
		static Dictionary<string, Sprite> itemSprites;
		private static Dictionary<string, Sprite> ItemSprites
		{
			get {
				if (itemSprites == null) {
					itemSprites = new Dictionary<string, Sprite>();
					Object[] sprites = LoadResource.Instance.LoadAll("Assets/BanCa/ObroTor/TmpResources/InGame/Sprites/Item_Lightning.png");
					for (int i = 0; i < sprites.Length; i++) {
						try {
							Sprite sprite = (Sprite)sprites [i];
							itemSprites.Add (sprite.name, sprite);
						} catch {
							continue;
						}
					}
				}
				
				return itemSprites;
			}
		}
		
		/// <summary>
		/// The item string is used as the sprite name as given; a name absent from the sheet throws
		/// KeyNotFoundException.
		/// </summary>
		public static Sprite ItemInGameSprite(string item)
		{
			return ItemSprites [item];
		}

		/// <summary>
		/// Same build-once pattern as InGameSprites, reading Coin.png from the Common folder.
		/// </summary>
		private static Dictionary<string, Sprite> CoinImage
		{
			get {
				if (coinImage == null) {
					coinImage = new Dictionary<string, Sprite>();
					Object[] sprites = LoadResource.Instance.LoadAll("Assets/BanCa/ObroTor/TmpResources/Common/Sprites/Coin.png");
					for (int i = 0; i < sprites.Length; i++) {
						try {
							Sprite sprite = (Sprite)sprites [i];
							coinImage.Add (sprite.name, sprite);
						} catch {
							continue;
						}
					}
				}
				
				return coinImage;
			}
		}
		
		/// <summary>
		/// Builds the UI_Ingame.png map with the same cast-and-skip loop as the other sheets.
		/// </summary>
		private static Dictionary<string, Sprite> EffectInGame {
			get {
				if (effectInGame == null) {
					effectInGame = new Dictionary<string, Sprite>();
					Object[] sprites = LoadResource.Instance.LoadAll("Assets/BanCa/ObroTor/TmpResources/InGame/Sprites/UI_Ingame.png");
					for (int i = 0; i < sprites.Length; i++) {
						try {
							Sprite sprite = (Sprite)sprites [i];
							effectInGame.Add (sprite.name, sprite);
						} catch {
							continue;
						}
					}
				}
				
				return effectInGame;
			}
		}
		
		/// <summary>
		/// Builds the GunEff.png map used by EffectGunSprite, EffectSnareSprite and
		/// EffectSnareNetSprite.
		/// </summary>
		private static Dictionary<string, Sprite> EffectGun {
			get {
				if (effectGun == null) {
					effectGun = new Dictionary<string, Sprite>();
					Object[] sprites = LoadResource.Instance.LoadAll("Assets/BanCa/ObroTor/TmpResources/InGame/Sprites/GunEff.png");
					for (int i = 0; i < sprites.Length; i++) {
						try {
							Sprite sprite = (Sprite)sprites [i];
							effectGun.Add (sprite.name, sprite);
						} catch {
							continue;
						}
					}
				}
				
				return effectGun;
			}
		}
		
		/// <summary>
		/// Builds the Gun.png map read by GunSprite.
		/// </summary>
		private static Dictionary<string, Sprite> GunSprites {
			get {
				if (gunSprites == null) {
					gunSprites = new Dictionary<string, Sprite>();
					Object[] sprites = LoadResource.Instance.LoadAll("Assets/BanCa/ObroTor/TmpResources/InGame/Sprites/Gun.png");
					for (int i = 0; i < sprites.Length; i++) {
						try {
							Sprite sprite = (Sprite)sprites [i];
							gunSprites.Add (sprite.name, sprite);
						} catch {
							continue;
						}
					}
				}
				
				return gunSprites;
			}
		}
		
		/// <summary>
		/// Builds the Popup.png map read by LoadPopupSprite.
		/// </summary>
		private static Dictionary<string, Sprite> PopupSprites {
			get {
				if (popupSprites == null) {
					popupSprites = new Dictionary<string, Sprite>();
					Object[] sprites = LoadResource.Instance.LoadAll("Assets/BanCa/ObroTor/TmpResources/Common/Sprites/Popup.png");
					for (int i = 0; i < sprites.Length; i++) {
						try {
							Sprite sprite = (Sprite)sprites [i];
							popupSprites.Add (sprite.name, sprite);
						} catch {
							continue;
						}
					}
				}
				
				return popupSprites;
			}
		}
		
		/// <summary>
		/// Builds the Popup_New.png map read by LoadPopup2Sprite.
		/// </summary>
		private static Dictionary<string, Sprite> Popup2Sprites {
			get {
				if (popup2Sprites == null) {
					popup2Sprites = new Dictionary<string, Sprite>();
					Object[] sprites = LoadResource.Instance.LoadAll("Assets/BanCa/ObroTor/TmpResources/Common/Sprites/Popup_New.png");
					for (int i = 0; i < sprites.Length; i++) {
						try {
							Sprite sprite = (Sprite)sprites [i];
							popup2Sprites.Add (sprite.name, sprite);
						} catch {
							continue;
						}
					}
				}
				
				return popup2Sprites;
			}
		}
		#endregion 
		#endregion

		#region Popup
		
		/// <summary>
		/// Cache for the first popup prefab; all popup getters here pass a file name to
		/// LoadPopupPrefab.
		/// </summary>
		private static GameObject loadingPopupPrefab;

		public static GameObject LoadingPopupPrefab {
			get {
				if (loadingPopupPrefab == null) {
					loadingPopupPrefab = LoadPopupPrefab ("LoadingPopup.prefab");
				}
				
				return loadingPopupPrefab;
			}
		}
		
		private static GameObject commandPopupPrefab;

		public static GameObject CommandPopupPrefab {
			get {
				if (commandPopupPrefab == null) {
					commandPopupPrefab = LoadPopupPrefab ("CommandPopup.prefab");
				}
				
				return commandPopupPrefab;
			}
		}

		private static GameObject confirmPopupPrefab;
		
		public static GameObject ConfirmPopupPrefab {
			get {
				if (confirmPopupPrefab == null) {
					confirmPopupPrefab = LoadPopupPrefab ("ConfirmPopup.prefab");
				}
				
				return confirmPopupPrefab;
			}
		}

		private static GameObject countDownPopupPrefab;
		
		public static GameObject CountDownPopupPrefab {
			get {
				if (countDownPopupPrefab == null) {
					countDownPopupPrefab = LoadPopupPrefab ("CountDownPopup.prefab");
				}
				
				return countDownPopupPrefab;
			}
		}
		
		private static GameObject shopPopupPrefab;

		public static GameObject ShopPopupPrefab {
			get {
				if (shopPopupPrefab == null) {
					shopPopupPrefab = LoadPopupPrefab ("ShopPopup.prefab");
				}
				
				return shopPopupPrefab;
			}
		}
		
		private static GameObject profilePopupPrefab;
		
		public static GameObject ProfilePopupPrefab {
			get {
				if (profilePopupPrefab == null) {
					profilePopupPrefab = LoadPopupPrefab ("ProfilePopup.prefab");
				}
				
				return profilePopupPrefab;
			}
		}

		private static GameObject helpPopupPrefab;

		public static GameObject HelpPopupPrefab {
			get {
				if (helpPopupPrefab == null) {
					helpPopupPrefab = LoadPopupPrefab ("HelpPopup.prefab");
				}
				
				return helpPopupPrefab;
			}
		}

		private static GameObject doubleRewardPopupPrefab;
		
		public static GameObject DoubleRewardPopupPrefab {
			get {
				if (doubleRewardPopupPrefab == null) {
					doubleRewardPopupPrefab = LoadPopupPrefab ("DoubleRewardPopup.prefab");
				}
				
				return doubleRewardPopupPrefab;
			}
		}
		
		private static GameObject historyPopupPrefab;
		
		public static GameObject HistoryPopupPrefab {
			get {
				if (historyPopupPrefab == null) {
					historyPopupPrefab = LoadPopupPrefab ("HistoryPopup.prefab");
				}
				
				return historyPopupPrefab;
			}
		}
		
		private static GameObject rankPopupPrefab;
		
		public static GameObject RankPopupPrefab {
			get {
				if (rankPopupPrefab == null) {
					rankPopupPrefab = LoadPopupPrefab ("RankPopup.prefab");
				}
				
				return rankPopupPrefab;
			}
		}
		
		private static GameObject settingPopupPrefab;
		
		public static GameObject SettingPopupPrefab {
			get {
				if (settingPopupPrefab == null) {
					settingPopupPrefab = LoadPopupPrefab ("SettingPopup.prefab");
				}
				
				return settingPopupPrefab;
			}
		}
		
		/// <summary>
		/// Appends the file name to the Common Popup folder, e.g. "ShopPopup.prefab" becomes
		/// ".../Common/Popup/ShopPopup.prefab", then loads and removes "(Clone)" from the name like
		/// the other loaders.
		/// </summary>
		private static GameObject LoadPopupPrefab(string prefabName)
		{
			string popupPath = "Assets/BanCa/ObroTor/TmpResources/Common/Popup/" + prefabName;
			
			GameObject prefab = LoadResource.Instance.Load<GameObject>(popupPath);
			prefab.name = prefab.name.Replace("(Clone)", string.Empty);
			
			return prefab;
		}
		#endregion

		#region Sound

		/// <summary>
		/// Name-to-clip map for every sound in the Sounds folder, built on the first read of Sound.
		/// </summary>
		private static Dictionary<string, AudioClip> sounds;
		private static Dictionary<string, AudioClip> Sound {
			get {
				if (sounds == null) {
					sounds = new Dictionary<string, AudioClip> ();

					// The load returns AudioClip[] directly, so unlike the sprite sheets no cast
					// is needed on each entry.
					AudioClip[] allSound = LoadResource.Instance.LoadAllAssetsAtPath ("Assets/BanCa/ObroTor/TmpResources/Common/Sounds/");
					foreach (AudioClip sound in allSound) {
						// No catch is used here: two clips with the same name make Add throw
						// ArgumentException out of this getter.
						sounds.Add (sound.name, sound);
					}
				}
					
				return sounds;
			}
		}

		/// <summary>
		/// A name not present in the map throws KeyNotFoundException; the first call also builds
		/// the whole map.
		/// </summary>
		public static AudioClip LoadSound(string soundName)
		{
			return Sound [soundName];
		}

		#endregion
	}
}
