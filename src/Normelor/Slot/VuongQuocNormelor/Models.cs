using System;
using System.Collections.Generic;

namespace Normelor.Slot.VuongQuocNormelor
{
    /// <summary>
    /// The player's state in a room, as joinGame and resultSpin carry it (VQR, VQR New).
    /// </summary>
    public class GamePlayer
    {
        public AccountModel Account;
        public SpinData SpinData;
        public SlotAccountInfo SlotInfo;
        public bool AutoSpin;
        public int Status;
        public int RoomID;
        public long BetValue;
        public string Lines;
    }

    /// <summary>
    /// One spin: the 15 item ids (SlotsData, "1,2,..."), the winning lines and the prize.
    /// </summary>
    public class SpinData
    {
        public long SpinID;
        public string SlotsData;
        public List<PrizeLine> PrizeLines;
        public long PayLinePrizeValue;
        public long TotalPrizeValue;
        public bool IsJackpot;
        public int TotalFreeSpin;
        public int StartBonus;
        public string GoldMinerData;
    }

    public class PrizeLine
    {
        public int LineID;
        public int PrizeID;
        public long PrizeValue;
    }

    public class SlotAccountInfo
    {
        public int GameStatus;
        public int FreeSpins;
        public bool CanPlayBonusGame;
        public int TicketBalance;
        public long TotalFreeSpinPrizeValue;
    }

    /// <summary>
    /// A bonus pick: step, prize id (above 210 a win, below a mini game, 210 the key), multiplier and value.
    /// </summary>
    public class BonusGameData
    {
        public int Step;
        public int PrizeID;
        public int Multiplier;
        public long PrizeValue;
    }

    public class JackpotData
    {
        public int RoomID;
        public long Jackpot;
    }

    public class MessageModel
    {
        public int Id;
        public string Content;
        public int[] param;
    }

    /// <summary>
    /// The auto-spin conditions sent to RegisterAutoSpin.
    /// </summary>
    public class ClientConditionConfig
    {
        public ECondition Condition;
        public long Value;
        public string Lines;
        public int RoomId;
    }

    /// <summary>
    /// A line of the honours board (big wins) of VQR, VQR New and Ocean.
    /// </summary>
    public class VQRVinhdanhModel
    {
        public string UserName;
        public long PrizeValue;
        public int RoomID;
    }

    /// <summary>
    /// A page of jackpot wins (VQRNew_GetHistoryJacPot).
    /// </summary>
    public class StatisticModel
    {
        public int totalPage;
        public List<ListData> lst;

        public class ListData
        {
            public int roomID;
            public long spinID;
            public DateTime createdTime;
            public string username;
            public int jackNum;
            public long prizeValue;
            public string prizeData;
            public string lineData;
            public string slotData;
        }
    }

    /// <summary>
    /// A page of the player's spins (VQRNew_GetHistoryBigWin).
    /// </summary>
    public class HistoryModel
    {
        public int totalPage;
        public List<ListData> lst;

        public class ListData
        {
            public DateTime createdDate;
            public int roomID;
            public long betValue;
            public ResultData result;
            public string bonusGameData;
        }

        public class ResultData
        {
            public int[] payLines;
            public long winChips;
        }
    }
}
