using Assets.Scripts.Server;

public partial class GameManager
{
    public ChatHub ChatHub;
    public MiniGameHub MiniGameHub;
    public OttHub OttHub;
    public BauCuaHub BauCuaHub;

    partial void CreateHubs()
    {
        ChatHub = gameObject.AddComponent<ChatHub>();
        MiniGameHub = gameObject.AddComponent<MiniGameHub>();
        OttHub = gameObject.AddComponent<OttHub>();
        BauCuaHub = gameObject.AddComponent<BauCuaHub>();
    }

    /// <summary>The chat connects with the session cookie once the player is in.</summary>
    partial void OnLogin()
    {
        ChatHub.Init();
    }
}
