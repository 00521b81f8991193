using UnityEngine;

/// <summary>The Xoc Xoc table as the chat hub reaches it: the jackpot notice.</summary>
public class XocXocManager : BSingleton<XocXocManager>
{
    public void ShowWinJacpot(string jackpotMessage)
    {
        var winner = JackpotWinner.Parse(jackpotMessage);
        if (winner != null) GameManager.Instance.ShowMessage(winner.Username + " nổ hũ " + Utils.NumberGroup(winner.JackpotValue), 3);
    }
}
