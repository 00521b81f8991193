/// <summary>
/// The members the mini games call on GameManager.
/// </summary>
public partial class GameManager
{
    /// <summary>The game being played; Sicbo and Roulette set None when they leave for the lobby.</summary>
    public void SetCurGame(EGame game)
    {
        CurGame = game;
    }
}
