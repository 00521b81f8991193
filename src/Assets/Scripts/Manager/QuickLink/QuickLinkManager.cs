using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The quick-link panel over every screen: the jackpot lists (slot or fish) and the mini games opened in it.
/// </summary>
public class QuickLinkManager : BSingleton<QuickLinkManager>
{
    public GameObject BtnQuickLink;
    public GameObject PanelListJackpot;
    public GameObject PanelListSlotJackpot;
    public GameObject PanelListFishingJackpot;
    public GameObject LuckyWild;
    public readonly Dictionary<GameManager.EMiniGame, GameObject> MiniGames = new Dictionary<GameManager.EMiniGame, GameObject>();

    public void ShowListJackpot()
    {
        if (PanelListJackpot != null) PanelListJackpot.SetActive(true);
    }

    public IEnumerator HideListJackpot()
    {
        yield return null;
        if (PanelListJackpot != null) PanelListJackpot.SetActive(false);
    }

    public void SetMiniGame(GameObject miniGame, GameManager.EMiniGame type)
    {
        MiniGames[type] = miniGame;
    }
}
