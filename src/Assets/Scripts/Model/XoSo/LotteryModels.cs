namespace Assets.Scripts.Model.XoSo
{
    /// <summary>
    /// A lottery bet as Connector.SetBet sends it.
    /// </summary>
    public class Data
    {
        public int BetType;
        public string BetData;
        public long BetValue;
        public int LocationID;
    }

    /// <summary>The lottery answers of Connector.Slots; no built file reads their fields yet.</summary>
    public class LotteryBetData
    {
    }

    public class LotteryLocation
    {
    }

    public class LotteryCurrentData
    {
    }

    public class LotteryResult
    {
    }

    public class LotteryTopProfit
    {
    }
}
