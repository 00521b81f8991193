using Assets.Scripts.Manager.Tournament;
using Assets.Scripts.Server;

/// <summary>
/// GameManager's part for the slot tournaments: the St and Vqr hubs, the one in play and its game.
/// </summary>
public partial class GameManager
{
    private TourStHub _tourStHub;
    private TourVqrHub _tourVqrHub;
    public SlotHub CurSlotHub;
    public ETourGame CurTourGame;

    /// <summary>The St tournament hub, on this persistent object.</summary>
    public TourStHub TourStHub
    {
        get { return _tourStHub ?? (_tourStHub = gameObject.AddComponent<TourStHub>()); }
    }

    /// <summary>The Vqr tournament hub, on this persistent object.</summary>
    public TourVqrHub TourVqrHub
    {
        get { return _tourVqrHub ?? (_tourVqrHub = gameObject.AddComponent<TourVqrHub>()); }
    }
}
