/*
 * Describes a Ba Cay table. A GameSession holds its rule, money type, bet limits, its players
 * under a long key and the current BaCayGameLoop, which keeps a list of longs in FedChickenLogs.
 * Each PlayerModel carries its account, status, seat, chicken flag and ThreeCardsHand. ResultPrize
 * and BetOtherLog record the outcome per player and per side bet.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.BaCay
{
    public enum MoneyType
    {
        /// <summary>
        /// The explicit numbers keep COIN at 0 and NORMELOR at 1 even if the members are reordered.
        /// </summary>
        COIN = 0,
        NORMELOR = 1
    }

    public enum PlayerStatus
    {
        /// <summary>
        /// An unset Status defaults to 0, which is VIEWER, not NOT_IN_GAME, which is -1.
        /// </summary>
        NOT_IN_GAME = -1,
        VIEWER = 0,
        PLAYING = 1,
        WAITING = 2
    }

    /// <summary>A hand's special rank; 0 is none.</summary>
    public enum BaCayRank
    {
        MUOI_AT_RO = 1
    }

    /// <summary>The table rules of Ba Cay: the ways a player may bet against the others.</summary>
    public enum GameRule
    {
        /// <summary>
        /// Without explicit values these take 0 to 3 in order, so reordering them changes the
        /// number each one maps to.
        /// </summary>
        FREE,
        ROW,
        LINE,
        ROWNLINE
    }

    public class Card
    {
        public int CardNumber { get; set; }
        public int OrdinalValue { get; set; }
    }

    public class GameSession
    {
        public long SessionId { get; set; }
        public long CurrentGameLoopId { get; set; }
        public string Name { get; set; }
        public bool IsPlaying { get; set; }
        public long OwnerId { get; set; }
        public GameRule Rule { get; set; }
        public MoneyType MoneyType { get; set; }
        public int MinBet { get; set; }
        public int MaxBet { get; set; }
        public int CountActivePlayer { get; set; }
        public int CountPlayers { get; set; }
        /// <summary>
        /// The property has no initializer, so it stays null until it is set.
        /// </summary>
        public Dictionary<long, PlayerModel> Players { get; set; }
        public BaCayGameLoop GameLoop { get; set; }
    }

    public class BaCayGameLoop
    {
        public List<long> FedChickenLogs { get; set; }
    }

    public class PlayerModel
    {
        public long AccountId { get; set; }
        public AccountModel Account { get; set; }
        public PlayerStatus Status { get; set; }
        public int Position { get; set; }
        public bool FedChicken { get; set; }
        public ThreeCardsHand Hand { get; set; }
    }

    /// <summary>One player's line of a Ba Cay result: the score and rank of the hand and the money won or lost.</summary>
    public class ResultPrize
    {
        public long AccountID { get; set; }
        public int Sum { get; set; }
        public BaCayRank Rank { get; set; }
        public long Change { get; set; }
        public bool IsChickenKiller { get; set; }
        public string OwnerText { get; set; }
    }

    /// <summary>A bet between two players and how it ended.</summary>
    public class BetOtherLog
    {
        /// <summary>
        /// Leaves From, To and Money at zero and both flags false.
        /// </summary>
        public BetOtherLog()
        {
        }

        /// <summary>
        /// Sets the two sides and the stake; Accepted and IsWinner stay false until they are set.
        /// </summary>
        public BetOtherLog(long from, long to, int money)
        {
            From = from;
            To = to;
            Money = money;
        }

        public long From { get; set; }
        public long To { get; set; }
        public int Money { get; set; }
        public bool Accepted { get; set; }
        public bool IsWinner { get; set; }
    }

    public class ThreeCardsHand
    {
        public List<Card> HandCards { get; set; }
    }
}
