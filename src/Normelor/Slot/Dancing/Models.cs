namespace Normelor.Slot.Dancing
{
    /// <summary>
    /// The player's state in the game, as joinGame and resultSpin carry it; Dancing's other models are
    /// Olympia's (the games are twins) under Dancing's names.
    /// </summary>
    public class GamePlayer
    {
        public AccountModel Account;
        public SpinData SpinData;
        public SlotAccountInfo SlotInfo;
        public BonusGameData BonusGame;
        public bool AutoSpin;
        public bool IsAutoSpinServer;
        public int TotalLine;
        public long BetValue;
        public int TotalAutoSpin;
    }

    public class SpinData : Olympia.SpinData
    {
    }

    public class SlotAccountInfo : Olympia.SlotAccountInfo
    {
    }

    public class BonusGameData : Olympia.BonusGameData
    {
    }

    public class JackpotData : Olympia.JackpotData
    {
    }

    public class AccumulateGame : Olympia.AccumulateGameData
    {
    }

    public class ClientConditionConfig : Olympia.ClientConditionConfig
    {
    }

    public class AccountTicket : Olympia.AccountTicket
    {
    }

    public class HistoryModel : Olympia.HistoryModel
    {
    }

    public class StatisticModel : Olympia.StatisticModel
    {
    }
}
