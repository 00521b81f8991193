namespace Assets.Scripts.Model.Tournament
{
    /// <summary>A tournament player's session state as the server sends it in Status; 3 is the end of play.</summary>
    public enum GameServiceStatus
    {
        End = 3
    }
}
