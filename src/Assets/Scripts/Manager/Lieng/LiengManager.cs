using Assets.Scripts.Server.CardGame;
using UnityEngine;

/// <summary>
/// The Lieng table: its hub (created when the game is chosen), the card images, and the jackpot notice.
/// </summary>
public class LiengManager : BSingleton<LiengManager>
{
    public LiengHub Hub;
    public Sprite[] CardSprites;
    public Sprite CardHide;

    private void Start()
    {
        Hub = (LiengHub)GameManager.Instance.CurGameHub;
        Hub.Init();
    }

    public void ShowWinJacpot(string jackpotMessage)
    {
        var winner = JackpotWinner.Parse(jackpotMessage);
        if (winner != null) GameManager.Instance.ShowMessage(winner.Username + " nổ hũ " + Utils.NumberGroup(winner.JackpotValue), 3);
    }
}
