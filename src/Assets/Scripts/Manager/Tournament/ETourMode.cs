namespace Assets.Scripts.Manager.Tournament
{
    /// <summary>
    /// A slot tournament's mode: rooms of ten players, or one session open to many players.
    /// </summary>
    public enum ETourMode
    {
        Player10,
        MultiPlayer
    }
}
