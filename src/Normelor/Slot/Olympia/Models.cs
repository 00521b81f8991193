using System;
using System.Collections.Generic;

namespace Normelor.Slot.Olympia
{
    /// <summary>
    /// The player's state in the game, as joinGame and resultSpin carry it (Olympia; Dancing's models extend these).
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

    /// <summary>
    /// One spin: the 15 item ids (SlotsData, "1,2,..."), the winning lines and the prize of the paid lines.
    /// </summary>
    public class SpinData
    {
        public long SpinID;
        public string SlotsData;
        public List<PrizeLine> PrizeLines;
        public long PayLinePrizeValue;
        public long TotalBetValue;
        public int TotalLine;

        /// <summary>A winning line: its id, the prize kind (jackpot 4 in Olympia, 1 in Dancing) and the cells (1..15) it won on.</summary>
        public class PrizeLine
        {
            public int LineID;
            public int PrizeID;
            public long PrizeValue;
            public List<Item> Items;
        }

        public class Item
        {
            public int Value;
        }
    }

    public class SlotAccountInfo
    {
        public int GameStatus;
        public int FreeSpins;
        public int TotalFreeSpins;
        public bool CanPlayBonusGame;
        public int TicketBalance;
        public long FreeSpinPrizeValue;
        public long TotalFreeSpinPrizeValue;
        public long X2StartValue;
        public bool CanPlayX2Game;
    }

    /// <summary>
    /// The bonus game: its items (opened or not), the turn and what it paid.
    /// </summary>
    public class BonusGameData
    {
        public List<BonusItem> BonusItemsData;
        public int CurrentTurn;
        public int TotalTurn;
        public int BonusPrizeID;
        public int PrizeValue;
        public long AwardedPrizeValue;

        public class BonusItem
        {
            public int Id;
            public bool IsOpen;
            public long PrizeValue;
            public int Multiplier;
        }
    }

    public class JackpotData
    {
        public int RoomID;
        public long Jackpot;
    }

    /// <summary>
    /// The accumulate game: items gathered (nine pay out), the revenue and its rate.
    /// </summary>
    public class AccumulateGameData
    {
        public int Items;
        public long Revenue;
        public int AccumulateRate;
        public long TotalPrizeValue;
    }

    /// <summary>
    /// The x2 game after a win: the stake, the pick's result and the prize.
    /// </summary>
    public class X2GameData
    {
        public long PrizeValue;
        public int Result;
        public int Turn;
    }

    /// <summary>
    /// The auto-spin conditions sent to RegisterAutoSpin.
    /// </summary>
    public class ClientConditionConfig
    {
        public ECondition Condition;
        public long Value;
        public int Lines;
        public long BetValue;
    }

    public class MessageModel
    {
        public int Id;
        public string Content;
    }

    public class AccountTicket
    {
        public int RoomID;
        public int Balance;
    }

    /// <summary>
    /// A page of the player's spins (OLP_GetAccountHistory).
    /// </summary>
    public class HistoryModel
    {
        public int totalPage;
        public List<ListData> lst;

        public class ListData
        {
            public long spinID;
            public DateTime createdDate;
            public long betValue;
            public int totalLine;
            public long prizeValue;
        }
    }

    /// <summary>
    /// A page of the game's wins of one kind (jackpot, or the type asked for).
    /// </summary>
    public class StatisticModel
    {
        public int totalPage;
        public List<ListData> lst;

        public class ListData
        {
            public DateTime createdTime;
            public string username;
            public long betValue;
            public long prizeValue;
        }
    }

    /// <summary>
    /// A line of the honours board (big wins, jackpots).
    /// </summary>
    public class VinhdanhModel
    {
        public string UserName;
        public long PrizeValue;
        public DateTime CreatedTime;
    }
}
