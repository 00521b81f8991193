using System.Collections;
using UnityEngine;

/// <summary>
/// The lobby menu of the portal's first scene; GameManager.MenuManager points at it. Choosing a game here
/// sets the current game, its hub and chat channel, and loads the game's scene.
/// </summary>
public partial class MenuManager : MonoBehaviour
{
    public GameObject PanelRegister;
    public GameObject PanelLogin;

    public bool CheckIsLogin()
    {
        if (GameManager.Instance.Connector.IsLogin) return true;
        if (PanelLogin != null) PanelLogin.SetActive(true);
        return false;
    }

    public void ChooseGame(GameManager.EGame game)
    {
        var manager = GameManager.Instance;
        manager.CurGame = game;
        CreateGameHub(game);
        manager.ChatChannelCurGame = game.ToString();
        manager.UserState = GameManager.EUserState.NotChooseRoom;
        manager.IsInLobby = false;
        manager.LoadScene(game + "Scene");
    }

    /// <summary>Each game's part sets the chosen game's hub as GameManager.CurGameHub.</summary>
    partial void CreateGameHub(GameManager.EGame game);

    /// <summary>Back to the login: the menu shows the login screen again.</summary>
    public void ShowLogOut()
    {
        GameManager.Instance.UserState = GameManager.EUserState.NotLogin;
        if (PanelLogin != null) PanelLogin.SetActive(true);
    }

    /// <summary>Closes the mini games open in the quick-link panel.</summary>
    public void CloseAllMinigame()
    {
        if (QuickLinkManager.Instance == null) return;
        foreach (var miniGame in QuickLinkManager.Instance.MiniGames.Values) miniGame.SetActive(false);
    }

    /// <summary>Waits for the game's bundle, then chooses the game.</summary>
    public IEnumerator ShowChooseRoom(IEnumerator loadAsset, GameAssetBundle button)
    {
        yield return loadAsset;
        ChooseGame((GameManager.EGame)button.GameId);
    }
}
