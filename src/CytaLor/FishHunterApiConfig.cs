namespace CytaLor
{
    /// <summary>The fish game's web addresses (from the config call) and its game data (from the game-data call).</summary>
    public class FishHunterApiConfig
    {
        private static FishHunterApiConfig instance;

        public APIUrlConfig apiUrlConfig;
        public GameData gameData;

        public static FishHunterApiConfig Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FishHunterApiConfig();
                }
                return instance;
            }
        }
    }
}
