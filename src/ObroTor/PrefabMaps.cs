/*
 * Central table of asset path strings used to locate prefabs, images, sprites, a text data file
 * and a sound folder. Some entries are complete paths. Others are folder prefixes ending in "/",
 * which are joined with the bare file-name constants in the same region. Because every entry is a
 * const, its value is copied into each calling assembly at compile time, so editing one requires
 * rebuilding the code that reads it.
 */
namespace ObroTor {
    /// <summary>
    /// The class is static, so it holds only these constants and is never instantiated.
    /// </summary>
    public static class PrefabMaps
    {
        //--- CONSTRAINT STRINGS .
        #region PREFAB_NAMES

        #region UI
        //--- Playing OutGame.
        public const string LobbyPanelName = "Assets/BanCa/ObroTor/TmpResources/Lobby/LobbyPanel.prefab";
        //--- LOGIN PANEL .
        public const string LoginPanelName = "Assets/BanCa/ObroTor/TmpResources/Login/LoginPanel.prefab";
        //--- Playing In game.
        public const string InGamePanelName = "Assets/BanCa/ObroTor/TmpResources/InGame/InGamePanel.prefab";
        /// <summary>
        /// This is a complete path like the other panel entries, so it needs no prefix.
        /// </summary>
        public const string PopupPanelName = "Assets/BanCa/ObroTor/TmpResources/Common/PopupPanel.prefab";
        #endregion

        #region BACKGROUND_IMAGE
        //--- OutGame Background .
        public const string OutGameBackgroudName = "Assets/BanCa/ObroTor/TmpResources/Lobby/Background/OutGameImage.prefab";

        //--- InGameBackgourndImageName
        public const string InGameBackgroundImageName = "Assets/BanCa/ObroTor/TmpResources/InGame/Background/BG_Game.png";
        #endregion

        #region PLAYER.
        /// <summary>
        /// PlayerPrefabPath + ActorInfoName gives
        /// "Assets/BanCa/ObroTor/TmpResources/InGame/Objects/Player/ActorInfo.prefab".
        /// </summary>
        public const string PlayerPrefabPath = "Assets/BanCa/ObroTor/TmpResources/InGame/Objects/Player/";
        public const string ActorInfoName = "ActorInfo.prefab";
        /// <summary>
        /// This is a bare file name; prefix it with PlayerPrefabPath, as with ActorInfoName.
        /// </summary>
        public const string GunName = "Gun.prefab";
        public const string BulletName = "Bullet.prefab";
        /// <summary>
        /// This is also relative to PlayerPrefabPath, even though its name lacks the "Name" suffix
        /// of its neighbours.
        /// </summary>
        public const string ApprehendActor = "ApprehendActor.prefab";
        #endregion

        #region FISH.
        /// <summary>
        /// The folder ends in "/", so plain concatenation with a FishName constant yields a valid
        /// path.
        /// </summary>
        public const string FishPrefabPath = "Assets/BanCa/ObroTor/TmpResources/InGame/Objects/Fish/";
        /// <summary>
        /// The twenty fish names follow "Fish" + n + ".prefab" for n from 0 to 19. For example,
        /// FishPrefabPath + FishName7 ends in "Fish/Fish7.prefab".
        /// </summary>
        public const string FishName0 = "Fish0.prefab";
        public const string FishName1 = "Fish1.prefab";
        public const string FishName2 = "Fish2.prefab";
        public const string FishName3 = "Fish3.prefab";
        public const string FishName4 = "Fish4.prefab";
        public const string FishName5 = "Fish5.prefab";
        public const string FishName6 = "Fish6.prefab";
        public const string FishName7 = "Fish7.prefab";
        public const string FishName8 = "Fish8.prefab";
        public const string FishName9 = "Fish9.prefab";
        public const string FishName10 = "Fish10.prefab";
        public const string FishName11 = "Fish11.prefab";
        public const string FishName12 = "Fish12.prefab";
        public const string FishName13 = "Fish13.prefab";
        public const string FishName14 = "Fish14.prefab";
        public const string FishName15 = "Fish15.prefab";
        public const string FishName16 = "Fish16.prefab";
        public const string FishName17 = "Fish17.prefab";
        public const string FishName18 = "Fish18.prefab";
        /// <summary>
        /// FishName19 is the last numbered fish; no constant covers 20 or above.
        /// </summary>
        public const string FishName19 = "Fish19.prefab";
        #endregion


        #region EFFECTS.
        /// <summary>
        /// Every effect file name from snareName down to itemLuckyEnergy is joined to this folder.
        /// </summary>
        public const string EffectPrefabPath = "Assets/BanCa/ObroTor/TmpResources/InGame/Objects/Effect/";
        public const string snareName = "Snare.prefab" ;
        public const string coinName = "Coin.prefab";
        public const string startJackpotName = "StartJackpotGame.prefab";
        public const string killJackpotName = "EffectKillJackpot.prefab";
        public const string lightingBall = "LightingBall.prefab";
        public const string lightingLine = "LightingLine.prefab";

        /// <summary>
        /// This is relative to EffectPrefabPath, like the other effect entries.
        /// </summary>
        public const string itemLockFish = "ImgItemLockFish.prefab";

		/// <summary>
		/// The boom effects mix naming styles ("EffectBoomNormal" and "BoomEffect15"), so copy each
		/// value exactly rather than deriving it.
		/// </summary>
		public const string boomEffectNormal = "EffectBoomNormal.prefab";
		public const string boomEffect15 = "BoomEffect15.prefab";
		public const string boomEffect16 = "BoomEffect16.prefab";
		public const string boomEffect17 = "BoomEffect17.prefab";

        /// <summary>
        /// The string is used as written, and it must match the file name exactly.
        /// </summary>
        public const string itemLuckyEnergy = "ItemLuckuEnergy.prefab";
        




        #endregion

        #region TEXTS

        /// <summary>
        /// No folder constant is declared in this region, so this name has no paired prefix here.
        /// </summary>
        public const string ScorePrefab = "Score.prefab";
        #endregion


        #region POPUP.
        /// <summary>
        /// Each popup file name from LoadingPopup to DoubleRewardPopup is joined to this folder.
        /// </summary>
        public const string PopupPrefabPath = "Assets/BanCa/ObroTor/TmpResources/Common/Popup/";
        public const string LoadingPopup = "LoadingPopup.prefab";
        public const string CommandPopup = "CommandPopup.prefab";
        public const string ConfirmPopup = "ConfirmPopup.prefab";
        public const string CountDownPopup = "CountDownPopup.prefab";
        public const string ShopPopup = "ShopPopup.prefab";
        public const string ProfilePopup = "ProfilePopup.prefab";
        public const string HistoryPopup = "HistoryPopup.prefab";
        public const string RankPopup = "RankPopup.prefab";
        public const string SettingPopup = "SettingPopup.prefab";
        public const string HelpPopup = "HelpPopup.prefab";
        public const string DoubleRewardPopup = "DoubleRewardPopup.prefab";
        #endregion


        #region PATH_STORE
        /// <summary>
        /// This is a complete path to a text asset, not a prefab.
        /// </summary>
        public const string PathData = "Assets/BanCa/ObroTor/TmpResources/InGame/PathStore/Path.txt";
        #endregion

        #region SOUND
        /// <summary>
        /// This is only a folder ending in "/"; no sound file names are declared in this class.
        /// </summary>
        public const string SoundContainer = "Assets/BanCa/ObroTor/TmpResources/Common/Sounds/";
        #endregion


        #region SPRITE_CONTAINER
        /// <summary>
        /// The sprite entries are complete paths to .png files and need no prefix.
        /// </summary>
        public const string LightingSprites = "Assets/BanCa/ObroTor/TmpResources/InGame/Sprites/Item_Lightning.png";

        public const string CoinSprites = "Assets/BanCa/ObroTor/TmpResources/Common/Sprites/Coin.png";

		public const string InGameUISprites = "Assets/BanCa/ObroTor/TmpResources/InGame/Sprites/UI_Ingame.png";

		public const string GunEffectSprites = "Assets/BanCa/ObroTor/TmpResources/InGame/Sprites/GunEff.png";
		public const string GunSprites = "Assets/BanCa/ObroTor/TmpResources/InGame/Sprites/Gun.png";

        public const string PopupSprites = "Assets/BanCa/ObroTor/TmpResources/Common/Sprites/Popup.png";
        public const string Popup2Sprites = "Assets/BanCa/ObroTor/TmpResources/Common/Sprites/Popup_New.png";
        /// <summary>
        /// This is a complete path, kept with the sprite paths, for the cursor image.
        /// </summary>
        public const string CursorTexture = "Assets/BanCa/ObroTor/TmpResources/Common/Sprites/cur.png";
        #endregion

        #endregion
    }
}
