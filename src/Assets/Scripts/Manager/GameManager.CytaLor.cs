using System;

public partial class GameManager
{
    /// <summary>
    /// The fish game CytaLor's config address: the game server's "FishConfigUrl" slot, filled as
    /// DomainConfig fills its slots (the GAME_SERVER_URL setting followed by the slot's name).
    /// </summary>
    public string FishConfigUrl
    {
        get { return (Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? string.Empty).TrimEnd('/') + "/FishConfigUrl"; }
    }
}
