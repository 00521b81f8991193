/*
 * Data shapes for configuration: a set of API address strings, client exchange limits and shop
 * values, and a game data bundle that nests the client config alongside gun money lists, fish
 * multipliers and the fish path text. Every member is a public settable property, and every type
 * has a parameterless constructor, a shape that Json.NET can populate.
 */
using Newtonsoft.Json;

namespace ObroTor
{
    public class APIUrlConfig
    {
        public APIUrlConfig()
        {

        }
        public string GetGameDataUrl { get; set; }
        public string GetServerLogicIp { get; set; }
        public string UpdateAvatarUrl { get; set; }
        public string GetUserPlayHistory { get; set; }
        public string GetUserCashIn { get; set; }
        public string GetUserCashOut { get; set; }
        public string GetCaptCha { get; set; }
        public string GetTopRankingUrl { get; set; }
        public string GetTopInterestRanking { get; set; }
        public string GetJackpotValue { get; set; }

		public string ValidateCaptCha { get; set; }
	}

    public class ClientGameConfig
    {
        public ClientGameConfig()
        {
        }
        public int GemMinToShot { get; set; }
        public long GemMinToExchangeToNormelor { get; set; }
        public long NormelorMinToExchangeToGem { get; set; }
        public int[] ListShopValueGemtorik { get; set; }
        public int[] ListShopValueRiktoGem { get; set; }
        public long TimeExistLobby { get; set; }

    }

    public class GameDataConfig
    {
        public GameDataConfig()
        {
        }
        public long[] ListGunMoney { get; set; }
        /// <summary>
        /// Holds JSON text, not a file location. PathStore removes every backslash from it and
        /// deserialises the result into the path config.
        /// </summary>
        public string FishPath { get; set; }
        public int[] FishMultiMoney { get; set; }
        public GameParameterClient GameParameter { get; set; }
        public GameFeatureClient GameFeature { get; set; }
        public ClientGameConfig ClientGameConfig { get; set; }
        public int[] JackpotTakeRatePerGun { get; set; }
        public int[] TargetObjectItemInfo { get; set; }
        public long[] ListDoubleFishAmount { get; set; }
        /// <summary>
        /// A second TimeExistLobby also exists on ClientGameConfig; the two are separate
        /// properties.
        /// </summary>
        public long TimeExistLobby { get; set; }
    }

}
