/*
 * Describes a Tala table. A TalaGameSession holds its rule, money type, minimum bet, its players
 * under a long key and a TalaGameLoop that carries the session result. Each TalaPlayerModel keeps
 * four card groups: HandCards and BaiRac as TalaCard lists, BaiHa as melds and BaiGui as plain
 * ints.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tala
{
    public class TalaCard
    {
        public int CardNumber { get; set; }
        public Suite CardSuite { get; set; }
        public int OrdinalValue { get; set; }
        public bool IsBaiAn { get; set; }
    }

    /// <summary>A meld (phom) laid down: its cards.</summary>
    public class TalaModel
    {
        public List<TalaCard> Cards { get; set; }
    }

    public class TalaGameSession
    {
        public long SessionId { get; set; }
        public long CurrentGameLoopId { get; set; }
        public string Name { get; set; }
        public bool IsPlaying { get; set; }
        public long OwnerId { get; set; }
        public GameRule Rule { get; set; }
        public MoneyType MoneyType { get; set; }
        public int MinBet { get; set; }
        public int CountActivePlayer { get; set; }
        public int CountPlayers { get; set; }
        /// <summary>
        /// The property has no initializer, so it stays null until it is set.
        /// </summary>
        public Dictionary<long, TalaPlayerModel> Players { get; set; }
        public TalaGameLoop GameLoop { get; set; }
    }

    public class TalaGameLoop
    {
        public TalaSessionResult SessionResult { get; set; }
    }

    public class TalaPlayerModel
    {
        public long AccountId { get; set; }
        public AccountModel Account { get; set; }
        public PlayerStatus Status { get; set; }
        public int Position { get; set; }
        /// <summary>
        /// HandCards and BaiRac hold whole TalaCard objects, each with its own IsBaiAn flag.
        /// </summary>
        public List<TalaCard> HandCards { get; set; }
        public List<TalaCard> BaiRac { get; set; }
        /// <summary>The melds laid down.</summary>
        public List<TalaModel> BaiHa { get; set; }
        /// <summary>The cards laid off on others' melds, in order.</summary>
        public List<int> BaiGui { get; set; }
    }
}
