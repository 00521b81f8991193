namespace Assets.Scripts.Model.Tournament
{
    /// <summary>
    /// One entry of a running session's ranking; Retry tells a player's entries apart.
    /// </summary>
    public class GameViewModel
    {
        public int Position { get; set; }
        public string Nickname { get; set; }
        public int Retry { get; set; }
        public long TotalScore { get; set; }
    }
}
