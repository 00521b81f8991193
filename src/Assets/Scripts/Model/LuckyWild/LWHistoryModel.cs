namespace Assets.Scripts.Model.LuckyWild
{
    public class LWHistoryModel
    {
        public long SpinID;
        public string DateFormat;
        public int RoomID;
        public long PrizeValue;
        public int WildMultiplier;
    }

    /// <summary>A Lucky Wild spin: its items (a comma list), the win, the wild spins and the balance after.</summary>
    public class LWSpinData
    {
        public int ResponseStatus;
        public long SpinID;
        public string SlotData;
        public long BetValue;
        public long PrizeValue;
        public int IsJackPot;
        public string WildData;
        public int WildMultiplier;
        public long Balance;
    }

    public class LWJackpotData
    {
        public long JackpotFund;
    }
}
