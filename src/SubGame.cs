/// <summary>
/// A round of a slot game that SlotManager stacks: normal spin, free spins, auto spin, bonus, x2, crazy.
/// </summary>
public interface ISubGame
{
    void PlayStart();
    void PlayPause();
    void PlayResume();
    void PlayOne();
    void PlayFast();
    void PlayReset();
    void PlayLostConnect();
    bool IsPlaying();
    void SetLastGame(ISubGame subGame);
    ISubGame GetLastGame();
}

/// <summary>
/// A part of a slot screen that its view manager shows and hides.
/// </summary>
public interface IView
{
    void Show();
    void Hide();
}

/// <summary>
/// Where a slot game shows its messages (SlotManager.SetShowMessage).
/// </summary>
public interface IShowMessage
{
    void ShowMessage(string message, float time = 3f);
    void HideMessage();
    void ClearMessage();
}

/// <summary>
/// A sub-game of a slot screen: keeps its playing state and parent for SlotManager's stack and hands
/// each call on to the action its view manager gives it.
/// </summary>
public class SubGameView : ISubGame, IView
{
    public System.Action OnShow;
    public System.Action OnHide;
    public System.Action OnStart;
    public System.Action OnPause;
    public System.Action OnResume;
    public System.Action OnOne;
    public System.Action OnReset;
    public System.Action OnLostConnect;

    private bool _isPlaying;
    private ISubGame _lastGame;

    public void Show() { Do(OnShow); }
    public void Hide() { Do(OnHide); }

    public void PlayStart()
    {
        _isPlaying = true;
        Do(OnStart);
    }

    public void PlayPause()
    {
        _isPlaying = false;
        Do(OnPause);
    }

    public void PlayResume()
    {
        _isPlaying = true;
        Do(OnResume);
    }

    public void PlayOne() { Do(OnOne); }
    public void PlayFast() { Do(OnOne); }

    public void PlayReset()
    {
        _isPlaying = false;
        Do(OnReset);
    }

    public void PlayLostConnect() { Do(OnLostConnect); }
    public bool IsPlaying() { return _isPlaying; }
    public void SetLastGame(ISubGame subGame) { _lastGame = subGame; }
    public ISubGame GetLastGame() { return _lastGame; }

    private static void Do(System.Action action)
    {
        if (action != null)
        {
            action();
        }
    }
}
