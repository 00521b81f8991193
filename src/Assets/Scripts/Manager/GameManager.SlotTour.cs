using Assets.Scripts.Manager.Tournament;
using Assets.Scripts.Server;

/// <summary>
/// GameManager's part for the slot tournaments: the St and Vqr hubs, the one in play and its game.
/// </summary>
public partial class GameManager
{
    public TourStHub TourStHub;
    public TourVqrHub TourVqrHub;
    public SlotHub CurSlotHub;
    public ETourGame CurTourGame;
}
