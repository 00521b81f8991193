using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Server.CardGame;
using UnityEngine;

/// <summary>
/// The Xi To table: its hub (created when the game is chosen), its room list, the card images, and the jackpot notice.
/// </summary>
public class XiToManager : BSingleton<XiToManager>
{
    public XiToHub Hub;
    public Sprite[] CardSprites;
    public Sprite CardHide;

    private void Start()
    {
        Hub = (XiToHub)GameManager.Instance.CurGameHub;
        Hub.Init();
        // The room list opens on Normelor when the balance exceeds 1000, as at the other tables.
        ChooseRoomManager.Instance.Init(GameManager.Instance.CurGame, GameManager.Instance.AccountInfo.NormelorBalance > 1000 ? GameManager.EMoneyType.Normelor : GameManager.EMoneyType.Coin);
    }

    public void ShowWinJacpot(string jackpotMessage)
    {
        var winner = JackpotWinner.Parse(jackpotMessage);
        if (winner != null) GameManager.Instance.ShowMessage(winner.Username + " nổ hũ " + Utils.NumberGroup(winner.JackpotValue), 3);
    }
}
