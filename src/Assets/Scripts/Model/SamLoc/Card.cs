namespace Assets.Scripts.Model.SamLoc
{
    public class Card
    {
        public int CardNumber { get; set; }
        public Suite CardSuite { get; set; }
        public int OrdinalValue { get; set; }
    }

    /// <summary>The table as its seats read it: the money it is played for.</summary>
    public class GameSession
    {
        public MoneyType MoneyType { get; set; }
    }
}
