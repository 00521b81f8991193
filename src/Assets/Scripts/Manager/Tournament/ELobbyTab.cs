/// <summary>The lobby's tabs; a game screen names its tab when it sets up the quick links.</summary>
public enum ELobbyTab
{
    Tournament
}
