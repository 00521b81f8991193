namespace Assets.Scripts.Manager.Poker
{
    /// <summary>The two cash Poker hubs: the Normelor tables of 100, 1000 and 10000, and the others.</summary>
    public enum EPokerType
    {
        PokerNormal,
        Poker10K
    }
}
