using System;
using System.Collections.Generic;

namespace Assets.Scripts.Model.Roulette
{
    /// <summary>A settled spin: slotID 1-36, 37 the zero.</summary>
    public class RouletteBetResponseModel
    {
        public int responseStatus;
        public long balance;
        public int slotID;
        public long totalPrizeValue;
    }

    public class RouletteGameStatisticModel
    {
        public int slotID;
    }

    public class RouletteAccountHistoryModel
    {
        public int totalCount;
        public List<RouletteAccountHistory> list;
    }

    /// <summary>One of the account's spins; bettingData is "gate,amount;...".</summary>
    public class RouletteAccountHistory
    {
        public long spinID;
        public DateTime createdDate;
        public int slotID;
        public long totalBetValue;
        public long totalPrizeValue;
        public string bettingData;
        public List<RoulettePrizeModel> locationList;
    }

    public class RoulettePrizeModel
    {
        public int locationID;
        public long multiple;
        public long betValue;
    }

    public class RouletteRankModel
    {
        public string nickname;
        public long totalAmount;
    }

    /// <summary>A bet gate: the numbers it covers (groups) and its payout multi to 1.</summary>
    public class RouletteBetGateInfoModel
    {
        public int id;
        public string name;
        public long min;
        public long max;
        public int multi;
        public List<int> groups;
    }
}
