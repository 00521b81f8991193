using System.Collections.Generic;

namespace Assets.Scripts.Model.CardGameJackpot
{
    /// <summary>
    /// The jackpot hours of the games (JackpotInfoUrl): per game, whether its jackpot hour runs, the
    /// seconds left in it and the seconds until the next one.
    /// </summary>
    public class JackpotInfo
    {
        public List<JackpotConfig> Config;
    }

    public class JackpotConfig
    {
        public int GameTypeID;
        public int Status;
        public long RemainTime;
        public long WaitingTime;
    }
}
