namespace Assets.Scripts.Model.CardGameJackpot
{
    /// <summary>The table the player chose last: its bet and money.</summary>
    public class CardGameMinBet
    {
        public CardGameMinBet(int minBet, byte moneyType)
        {
            MinBet = minBet;
            MoneyType = moneyType;
        }

        public int MinBet { get; set; }
        public byte MoneyType { get; set; }
    }

    /// <summary>A jackpot win: who and how much.</summary>
    public class Jackpot
    {
        public long AccountId { get; set; }
        public string Username { get; set; }
        public long JackpotValue { get; set; }
    }
}
