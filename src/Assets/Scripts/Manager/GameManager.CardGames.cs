using Assets.Scripts.Model.CardGameJackpot;
using Assets.Scripts.Server;

public partial class GameManager
{
    /// <summary>The table chosen last in a room list.</summary>
    public CardGameMinBet CurCardGameMinBet;

    /// <summary>The cash Poker hub (the current game's hub while Poker is played).</summary>
    public PokerHub PokerHub;
}
