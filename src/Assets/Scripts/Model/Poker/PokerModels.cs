/*
 * Describes a poker table. A GameSession holds its rule, money type, minimum bet, its players
 * under a long key and a PokerGameLoop. The loop holds the phrase, the pot, the community cards,
 * the winners and a CurrentState listing the actions now open, each bounded by Min and Max. Each
 * PlayerModel tracks its chips, its bet in the round, dealer and fold flags, its cards and its
 * automatic-action choices.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Poker
{
    public class Card
    {
        public int CardNumber { get; set; }
        public Suite CardSuite { get; set; }
        public int OrdinalValue { get; set; }
    }

    public class GameSession
    {
        public long SessionId { get; set; }
        public long CurrentGameLoopId { get; set; }
        public string Name { get; set; }
        public bool IsPlaying { get; set; }
        public long OwnerId { get; set; }
        public PokerRules Rule { get; set; }
        public MoneyType MoneyType { get; set; }
        public int MinBet { get; set; }
        public int CountPlayers { get; set; }
        public int ClientElapsed { get; set; }
        /// <summary>
        /// The property has no initializer, so it stays null until it is set.
        /// </summary>
        public Dictionary<long, PlayerModel> Players { get; set; }
        public PokerGameLoop GameLoop { get; set; }
    }

    public class PokerGameLoop
    {
        public PokerPhrases Phrase { get; set; }
        public long TempPot { get; set; }
        public List<Card> CommunityCards { get; set; }
        public PokerState CurrentState { get; set; }
        public List<long> ListWinnerIDs { get; set; }
    }

    public class PlayerModel
    {
        public long AccountId { get; set; }
        public AccountModel Account { get; set; }
        public PlayerStatus Status { get; set; }
        public int Position { get; set; }
        public long Chips { get; set; }
        /// <summary>
        /// BetInRound is kept per player, and PokerRoundDetail uses the same name for the round's
        /// chips up to one action.
        /// </summary>
        public long BetInRound { get; set; }
        public bool IsDealer { get; set; }
        public bool IsFold { get; set; }
        public List<Card> Cards { get; set; }
        public PokerAuto Auto { get; set; }
        /// <summary>
        /// Auto holds one PokerAuto value, while AutoList pairs each PokerAuto with whether it is
        /// valid now and a chip Value.
        /// </summary>
        public PokerAutoDetail[] AutoList { get; set; }
    }

    /// <summary>Whose turn it is and the actions open to that player.</summary>
    public class PokerState
    {
        public long Account { get; set; }
        public List<PokerActionDetail> Actions { get; set; }
    }

    /// <summary>A player's action in a round: what, the chips it put in, and the chips of the round so far.</summary>
    public class PokerRoundDetail
    {
        public PokerActions Action { get; set; }
        public long Amount { get; set; }
        public long BetInRound { get; set; }
    }

    public class PokerActionDetail
    {
        public PokerActions Action { get; set; }
        public long Min { get; set; }
        public long Max { get; set; }
    }

    public class PokerAutoDetail
    {
        public PokerAuto Action { get; set; }
        public bool Valid { get; set; }
        public long Value { get; set; }
    }

    /// <summary>A turn's timer: its length and the time gone, in seconds.</summary>
    public class TimerPoker
    {
        /// <summary>
        /// The seconds left are TotalTime minus Time: with 15 and 5, 10 remain.
        /// </summary>
        public int TotalTime { get; set; }
        public int Time { get; set; }
    }
}
