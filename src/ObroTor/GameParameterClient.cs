namespace ObroTor
{
    /// <summary>
    /// Game timings from the game data: delays in milliseconds, bullet speed in units a second.
    /// </summary>
    public class GameParameterClient
    {
        public int ChangeGunDelayTime { get; set; }
        public float BulletVelocity { get; set; }
        public int NormalShootingVelocity { get; set; }
        public int AutoShootingVelocity { get; set; }
    }

    /// <summary>
    /// Which features the server opens, closes or marks as coming.
    /// </summary>
    public class GameFeatureClient
    {
        public EGameFeatureClient PlaygameStatus { get; set; }
        public EGameFeatureClient UserProfileStatus { get; set; }
        public EGameFeatureClient HistoryPlayStatus { get; set; }
        public EGameFeatureClient RankStatus { get; set; }
        public EGameFeatureClient HelpStatus { get; set; }
        public EGameFeatureClient LobbyShopStatus { get; set; }
        public EGameFeatureClient InGameShopStatus { get; set; }
    }
}
