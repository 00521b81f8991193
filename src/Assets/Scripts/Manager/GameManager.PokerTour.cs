using Assets.Scripts.Server.Tournament;

public partial class GameManager
{
    private PokerTourHub _pokerTourHub;

    /// <summary>The poker tournament hub, on this object; made the first time the lobby or the table asks for it.</summary>
    public PokerTourHub PokerTourHub
    {
        get
        {
            if (_pokerTourHub == null)
            {
                _pokerTourHub = gameObject.AddComponent<PokerTourHub>();
            }
            return _pokerTourHub;
        }
    }
}
