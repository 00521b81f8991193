using CytaLor;

public partial class MenuManager
{
    /// <summary>The lobby's entry to the fish game CytaLor: leaves the lobby and loads the game's scene for this build.</summary>
    public void ChooseCytaLor()
    {
        var manager = GameManager.Instance;
        manager.UserState = GameManager.EUserState.NotChooseRoom;
        manager.IsInLobby = false;
        SceneControl._instance.LoadScene(SCENE_TYPE.GAME_SCENE);
    }
}
