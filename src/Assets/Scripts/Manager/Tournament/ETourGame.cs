namespace Assets.Scripts.Manager.Tournament
{
    /// <summary>
    /// The tournament games, by the game id the server uses (Poker's lobby asks for game 3).
    /// </summary>
    public enum ETourGame
    {
        Vqr = 1,
        St = 2,
        Poker = 3
    }
}
