/*
 * Lays a hand onto a fixed list of card slots and highlights ranked combinations. ShowCards resets
 * every slot before filling them in order, so unused slots stay inactive. OpenCard and
 * ShowRankCards then match each slot's Value against card values to grey, lift or frame cards.
 * ShowRank picks the rank sprite.
 */
using Assets.Scripts.Model.XiTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Card = Assets.Scripts.Model.XiTo.Card;

public class XiToCardManager : MonoBehaviour
{

    public List<XiToCard> XiToCards;

    public Image ImgCardRank;

    public GameObject RankEff;

    public Image ImgRankEff;

    public List<Sprite> SpriteEffects;

    public void Init()
    {
        gameObject.SetActive(true);
        RankEff.SetActive(false);
        ImgCardRank.gameObject.SetActive(false);
        foreach (var c in XiToCards)
        {
            c.Init();
            Vector3 pos = c.transform.localPosition;
            // Puts each slot back on the row's baseline at y 0.
            c.transform.localPosition = new Vector2(pos.x, 0f);
        }
    }

    public void ShowCards(List<Card> cards)
    {
        Init();
        for (int i = 0; i < cards.Count; i++)
        {
            // Requires cards.Count to be no more than XiToCards.Count.
            XiToCards[i].Show(cards[i].OrdinalValue, cards[i].Visible);
        }
    }

    public void OpenCard(List<Card> cards, int value)
    {
        List<Card> newcard = new List<Card>();
        foreach (var c in cards)
        {
            if (c.OrdinalValue != value)
            {
                newcard.Add(c);
            }
        }
        // Drops every card with this value, appends a new card built with it, then greys every
        // slot whose Value differs, so only matching slots stay bright.
        newcard.Add(new Card(true, -1, Suite.BICH, value));
        ShowCards(newcard);
        for (int i = 0; i < XiToCards.Count; i++)
        {
            XiToCards[i].Image.color = XiToCards[i].Value != value ? new Color(.4f, .4f, .4f, 1f) : Color.white;
        }
    }

    public void BlearCard()
    {
        foreach (var c in XiToCards)
        {
            c.Image.color = new Color(.4f, .4f, .4f, 1f);
        }
    }

    public void ShowRankCards(List<int> bestAllCards, List<int> bestCards, FamilyName rankName)
    {
        ShowRank(rankName);
        BlearCard();
        // Cards in bestAllCards are brightened first; only those also in bestCards then rise 10
        // units over half a second, with their border shown and lifted too.
        foreach (var bestcard in bestAllCards)
        {
            for (int i = 0; i < XiToCards.Count; i++)
            {
                if (XiToCards[i].Value == bestcard) XiToCards[i].Image.color = Color.white;
            }
        }

        foreach (var bestcard in bestCards)
        {
            for (int i = 0; i < XiToCards.Count; i++)
            {
                if (XiToCards[i].Value == bestcard)
                {
                    XiToCards[i].Image.transform.DOLocalMoveY(10f, 0.5f);
                    XiToCards[i].Border.gameObject.SetActive(true);
                    XiToCards[i].Border.transform.DOLocalMoveY(10f, 0.5f);
                }
            }
        }
    }

    private void ShowRank(FamilyName rankName)
    {
        if ((int) rankName <= 4)
        {
            // Rank numbers are 1-based, so rank 1 uses SpriteEffects[0]; ranks up to 4 use the
            // plain rank image, higher ones the effect object.
            ImgCardRank.sprite = SpriteEffects[(int) rankName - 1];
            ImgCardRank.SetNativeSize();
            ImgCardRank.gameObject.SetActive(true);
        }
        else
        {
            ImgRankEff.sprite = SpriteEffects[(int) rankName - 1];
            ImgRankEff.SetNativeSize();
            RankEff.SetActive(true);
        }
    }
}
