using Assets.Scripts.Manager.Tournament;

/// <summary>
/// The lobby menu's part for the slot tournaments: opens their lobby.
/// </summary>
public partial class MenuManager
{
    public LobbyTournamentManager LobbyTournament;

    public void ShowSlotTour()
    {
        GameManager.Instance.IsInLobby = false;
        LobbyTournament.gameObject.SetActive(true);
    }
}
