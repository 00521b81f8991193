/*
 * Assembles the full client configuration. GetConfigAlpha and GetConfigPublic each create a
 * GameConfig and fill it from the static factories of the other config classes. They build
 * DomainConfig first and then append the app version to its AssetBundleUrl. In-app purchase
 * products come from an embedded JSON array that Newtonsoft.Json parses into IapProductConfig
 * objects. The two factories differ in DomainType and in that only GetConfigAlpha assigns
 * NapConfig; any member left unassigned stays null.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Config;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Assets.Scripts.Config
{
	public class GameConfig
	{
        /// <summary>
        /// Members with initializers (LogClientLevel, SpinTimeout, InReview and the two cookie
        /// values) keep these values in both factories, since neither one overwrites them.
        /// </summary>
        public byte LogClientLevel = 5;
        /// <summary>
        /// Status =1: running, 0 = maintain
        /// </summary>
        public int Status;
        public string ServerMessage;
        public string UpdateURL;
        public int IapVersion;
        public int SpinTimeout = 10;
        public int InReview = 11;
        /// <summary>
        /// This cookie name is separate from DomainConfig.AuthenCookieName, which stays null after
        /// construction; the two are not linked.
        /// </summary>
        public string AuthenCookieName = ".localhost";
        public string AuthenCookieDomain = ".portal.example";

        public DomainConfig DomainConfig;
        public List<GameAvaiableConfig> GamesAvaiable;
        public EventConfig EventConfig;
        public Dictionary<int, List<RoomConfig>> ListRoomVip;
        public Dictionary<int, List<RoomConfig>> ListRoomNormal;
        public NapConfig NapConfig;
        public ChatConfig ChatConfig;
        public ConditionConfig ConditionConfig;
        public ButtonConfig ButtonConfig;
        public JackpotConfigs JackpotConfigs;

        public List<IapProductConfig> IapConfig;
        public Dictionary<long, List<XocXocConfig>> XocXocNormalConfig;
        public Dictionary<long, List<XocXocConfig>> XocXocVipConfig;
        public Dictionary<long, TournamentConfig> TournamentConfigs;
        public Dictionary<int, VQMMConfig> VqmmCoinResultConfig;
        public Dictionary<int, VQMMConfig> VqmmFreeResultConfig;
        public Dictionary<int, VQMMConfig> VqmmPrizeResultConfig;
        /// <summary>
        /// Get Config
        /// </summary>
        /// <returns></returns>
	    public static GameConfig GetConfigAlpha()
	    {
	        var gameConfig = new GameConfig();
			gameConfig.DomainConfig = new DomainConfig(DomainConfig.DomainType.ALPHA);
            gameConfig.DomainConfig.AssetBundleUrl += Application.version.Substring(0, Math.Min(6, Application.version.Length)) + "/";
	        gameConfig.ListRoomVip = RoomConfig.GetListGameRoomVip();
	        gameConfig.ListRoomNormal = RoomConfig.GetListGameRoomNormal();
	        gameConfig.GamesAvaiable = GameAvaiableConfig.GetAvaiableGame();
			gameConfig.ConditionConfig = ConditionConfig.GetDefault();
            gameConfig.JackpotConfigs = JackpotConfigs.GetConfig();
	        gameConfig.EventConfig = Scripts.Config.EventConfig.GetDefault();
	        gameConfig.ButtonConfig = Scripts.Config.ButtonConfig.GetDefault();
	        gameConfig.ChatConfig = Scripts.Config.ChatConfig.GetDefault();
            gameConfig.NapConfig = Scripts.Config.NapConfig.GetDefault();
			// Status is set here rather than by an initializer, so a bare new GameConfig() has
			// Status 0, the maintenance value.
			gameConfig.Status = 1;//default unlocked
	        
	        gameConfig.XocXocNormalConfig = XocXocConfig.GetNormalConfig();
	        gameConfig.XocXocVipConfig = XocXocConfig.GetVipConfig();
	        gameConfig.TournamentConfigs = TournamentConfig.GetTourConfigs();

	        gameConfig.VqmmCoinResultConfig = VQMMConfig.GetResultCoin();
	        gameConfig.VqmmFreeResultConfig = VQMMConfig.GetResultFree();
	        gameConfig.VqmmPrizeResultConfig = VQMMConfig.GetResultPrize();
	        // The array uses single quotes, which Newtonsoft.Json accepts. Its keys bind by name
	        // to the public fields of IapProductConfig, and values like 21000.0 fill the float
	        // fields. A malformed edit to this text throws when the factory runs.
	        gameConfig.IapConfig = JsonConvert.DeserializeObject<List<IapProductConfig>>(@"[
            {
              'name': 'Nạp 100 Normelor',
              'description': 'Nạp 100 Normelor',
              'itemId': 'com.melvario.iap.pack100rik',
              'payValue': 21000.0,
              'normelorValue': 100.0,
              'coinValue': 0.0,
              'isEnable': true
            },
            {
              'name': 'Nạp 1000 Xu',
              'description': 'Nạp 1000 Xu',
              'itemId': 'com.melvario.iap.pack1000coin',
              'payValue': 21000.0,
              'normelorValue': 0.0,
              'coinValue': 200.0,
              'isEnable': true
            }
            ]");
	        return gameConfig;
	    }

	    /// <summary>
	    /// Get Config
	    /// </summary>
	    /// <returns></returns>
	    public static GameConfig GetConfigPublic()
	    {
	        var gameConfig = new GameConfig();
	        
            // Follows the same steps as GetConfigAlpha but with DomainType.PUBLIC. NapConfig is
            // never assigned here, so it remains null in the result.
            gameConfig.DomainConfig = new DomainConfig(DomainConfig.DomainType.PUBLIC);
	        gameConfig.DomainConfig.AssetBundleUrl += Application.version.Substring(0, Math.Min(6, Application.version.Length)) + "/";
	        gameConfig.ListRoomVip = RoomConfig.GetListGameRoomVip();
	        gameConfig.ListRoomNormal = RoomConfig.GetListGameRoomNormal();
	        gameConfig.ButtonConfig = Scripts.Config.ButtonConfig.GetDefault();
	        gameConfig.ConditionConfig = ConditionConfig.GetDefault();
            gameConfig.JackpotConfigs = JackpotConfigs.GetConfig();
	        gameConfig.GamesAvaiable = GameAvaiableConfig.GetAvaiableGame();
	        gameConfig.EventConfig = Scripts.Config.EventConfig.GetDefault();
            gameConfig.ChatConfig = Scripts.Config.ChatConfig.GetDefault();
			gameConfig.Status = 1;
	        
	        gameConfig.XocXocNormalConfig = XocXocConfig.GetNormalConfig();
	        gameConfig.XocXocVipConfig = XocXocConfig.GetVipConfig();
	        gameConfig.TournamentConfigs = TournamentConfig.GetTourConfigs();

	        gameConfig.VqmmCoinResultConfig = VQMMConfig.GetResultCoin();
	        gameConfig.VqmmFreeResultConfig = VQMMConfig.GetResultFree();
	        gameConfig.VqmmPrizeResultConfig = VQMMConfig.GetResultPrize();

	        // Holds the same two products as GetConfigAlpha, so a product change has to be made in
	        // both literals to keep the factories in step.
	        gameConfig.IapConfig = JsonConvert.DeserializeObject<List<IapProductConfig>>(@"[
            {
              'name': 'Nạp 100 Normelor',
              'description': 'Nạp 100 Normelor',
              'itemId': 'com.melvario.iap.pack100rik',
              'payValue': 21000.0,
              'normelorValue': 100.0,
              'coinValue': 0.0,
              'isEnable': true
            },
            {
              'name': 'Nạp 1000 Xu',
              'description': 'Nạp 1000 Xu',
              'itemId': 'com.melvario.iap.pack1000coin',
              'payValue': 21000.0,
              'normelorValue': 0.0,
              'coinValue': 200.0,
              'isEnable': true
            }
            ]");
	        return gameConfig;
	    }
	}

    /// <summary>
    /// Plain data object for one store product. The JSON keys bind to these fields by name, so
    /// renaming a field stops its key from filling it.
    /// </summary>
    public class IapProductConfig
    {
        public string name;
        public string description;
        public string itemId;
        public float payValue;
        public float normelorValue;
        public float coinValue;
        public bool isEnable;
    }
}
