/*
 * Drives the three-card hand display: BlearCard tints the cards, ShowCard sets face sprites and
 * fan angles at once, FlipCards animates the same result as a coroutine, and ShowRankCard shows a
 * rank badge. Card faces come from LiengManager's CardSprites, indexed by each Card's
 * OrdinalValue, so the first three list entries must be valid indices. FlipCards hides the rank
 * badge, so ShowRankCard is called after it to show one.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Lieng;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
// ReSharper disable InconsistentNaming
public class LiengCardManager : MonoBehaviour
{
    public Image Card1;
    public Image Card2;
    public Image Card3;
    public Image ImgRank;
    public List<Sprite> SpRanks;

    /// <summary>
    /// Multiplying by 0.4 grey darkens each sprite, while white leaves it untinted.
    /// </summary>
    public void BlearCard(bool isBlear)
    {
        Card1.color = (isBlear ? new Color(0.4f, 0.4f, 0.4f, 1f) : Color.white);
        Card2.color = (isBlear ? new Color(0.4f, 0.4f, 0.4f, 1f) : Color.white);
        Card3.color = (isBlear ? new Color(0.4f, 0.4f, 0.4f, 1f) : Color.white);
    }

    public IEnumerator FlipCards(List<Card> cards)
    {
        BlearCard(false);
        ImgRank.gameObject.SetActive(false);
        // A negative first ordinal ends the coroutine with the cards untinted and the badge
        // hidden, leaving sprites and angles unchanged.
        if (cards[0].OrdinalValue < 0)
        {
            yield break;
        }
        Card1.sprite = BSingleton<LiengManager>.Instance.CardHide;
        Card2.sprite = BSingleton<LiengManager>.Instance.CardHide;
        Card3.sprite = BSingleton<LiengManager>.Instance.CardHide;

        // Y at -180 turns the backs toward the viewer, and Z tilts of 10, 0 and -10 fan the hand.
        Card1.transform.localEulerAngles = new Vector3(0f, -180f, 10f);
        Card2.transform.localEulerAngles = new Vector3(0f, -180f, 0f);
        Card3.transform.localEulerAngles = new Vector3(0f, -180f, -10f);

        Card1.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0f, -90f, 10f)), 0.5f);
        Card2.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0f, -90f, 0f)), 0.5f);
        // Only Card3's tween is awaited, since all three last 0.5 s and end together.
        yield return Card3.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0f, -90f, -10f)), 0.5f).WaitForCompletion();
        // Faces are swapped while the cards are edge-on at -90, so the change is hidden mid-turn
        // and the flip takes about one second.
        Card1.sprite = BSingleton<LiengManager>.Instance.CardSprites[cards[0].OrdinalValue];
        Card2.sprite = BSingleton<LiengManager>.Instance.CardSprites[cards[1].OrdinalValue];
        Card3.sprite = BSingleton<LiengManager>.Instance.CardSprites[cards[2].OrdinalValue];
        Card1.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0f, 0f, 10f)), 0.5f);
        Card2.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0f, 0f, 0f)), 0.5f);
        yield return Card3.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0f, 0f, -10f)), 0.5f).WaitForCompletion();
    }

    public void ShowCard(List<Card> cards)
    {
        BlearCard(false);
        Card1.transform.localEulerAngles = new Vector3(0f, 0f, 10f);
        Card2.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        Card3.transform.localEulerAngles = new Vector3(0f, 0f, -10f);

        Card1.sprite = BSingleton<LiengManager>.Instance.CardSprites[cards[0].OrdinalValue];
        Card2.sprite = BSingleton<LiengManager>.Instance.CardSprites[cards[1].OrdinalValue];
        Card3.sprite = BSingleton<LiengManager>.Instance.CardSprites[cards[2].OrdinalValue];
    }

    public void ShowRankCard(LiengRules rank, int sum)
    {
        switch (rank)
        {
            case LiengRules.NORMAL:
                // For NORMAL the sum is the index itself, for example sum 7 shows SpRanks[7],
                // while the other ranks use fixed slots 10 to 12, so SpRanks needs at least 13
                // entries.
                ImgRank.sprite = SpRanks[sum];
                break;
            case LiengRules.BO_DOI:
                ImgRank.sprite = SpRanks[10];
                break;
            case LiengRules.VAY:
                ImgRank.sprite = SpRanks[11];
                break;
            case LiengRules.SAP:
                ImgRank.sprite = SpRanks[12];
                break;
        }
        // A rank that matches no case keeps the previous sprite but is still shown.
        ImgRank.SetNativeSize();
        ImgRank.gameObject.SetActive(true);
    }

 
}
