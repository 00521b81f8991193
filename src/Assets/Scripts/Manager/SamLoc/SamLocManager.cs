using System.Collections.Generic;
using Assets.Scripts.Model.SamLoc;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Server.CardGame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Sam Loc table as its seats and hand reach it: its hub (created when the game is chosen) and room list,
/// the session, the card images, the cards played in the turn (drawn from a pool of played-card objects laid
/// near a random spot of the table), the cards picked, the sort button, and the jackpot notice.
/// </summary>
public class SamLocManager : BSingleton<SamLocManager>
{
    public SamLocHub Hub;
    public GameSession Session;
    public Sprite[] CardSprites;
    public Sprite CardHide;
    public GameObject PanelCardPlayed;
    public GameObject CardFightPrefab;
    public Button BtnSort;
    public List<SamlocPlayerManager> PlayerManagers;
    public List<SamLocCardFight> ListcardsInTurn = new List<SamLocCardFight>();
    public List<int> CardValues = new List<int>();

    private void Start()
    {
        Hub = (SamLocHub)GameManager.Instance.CurGameHub;
        Hub.Init();
        // The room list opens on Normelor when the balance exceeds 1000, as at the other tables.
        ChooseRoomManager.Instance.Init(GameManager.Instance.CurGame, GameManager.Instance.AccountInfo.NormelorBalance > 1000 ? GameManager.EMoneyType.Normelor : GameManager.EMoneyType.Coin);
    }

    /// <summary>Where the cards of a new play gather: a random spot around the middle of the table.</summary>
    public Vector2 RandPosition()
    {
        return new Vector2(Random.Range(-60f, 60f), Random.Range(-30f, 30f));
    }

    /// <summary>A played-card object: an unused one of the pool, or a new copy of the prefab.</summary>
    public GameObject GetCardFight()
    {
        foreach (var card in ListcardsInTurn)
        {
            if (!card.gameObject.activeSelf) return card.gameObject;
        }
        var created = Instantiate(CardFightPrefab);
        if (created.GetComponent<SamLocCardFight>() == null) created.AddComponent<SamLocCardFight>();
        return created;
    }

    public void ShowWinJacpot(string jackpotMessage)
    {
        var winner = JackpotWinner.Parse(jackpotMessage);
        if (winner == null) return;
        var seat = PlayerManagers.Find(p => p.AccountId == winner.AccountId);
        if (seat != null) seat.ShowWinJackpot(winner.JackpotValue);
    }
}
