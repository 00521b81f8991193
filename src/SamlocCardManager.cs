/*
 * Lays out the card slots for one seat and animates cards moving from the hand to the shared
 * played-cards panel. It can show the local player's hand face up and clickable, another seat's
 * revealed hand greyed with some values highlighted, a face-down row, or a flip animation when
 * sorting. The slots in SamlocCards are reused. InitCard hides them and sets each Value to -1
 * before a fresh layout. Value is what AllowChanNgay and FightCard match against to find a card in
 * the hand. Sprites, the played panel, pooled fight cards and the list of cards in the current
 * turn all come from the SamLocManager singleton.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.SamLoc;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SamlocCardManager : MonoBehaviour
{
    /// <summary>
    /// The mirrored layout in ShowOtherPlayerCards writes to slot 9 - i, so that path expects at
    /// least ten slots here.
    /// </summary>
    public List<SamLocMyCard> SamlocCards;

    public void ShowMyPlayerCards(List<Card> cards)
    {
        // Hiding every slot first keeps extra slots hidden when the new hand is shorter than the
        // previous one, e.g. 7 cards after 10 leaves slots 7 to 9 hidden.
        InitCard();
        foreach (var samlocCard in SamlocCards)
        {
            samlocCard.BtnCard.interactable = true;
        }
        // cards.Count must not exceed the slot count, and each OrdinalValue indexes CardSprites
        // directly.
        for (int i = 0; i < cards.Count; i++)
        {
            SamlocCards[i].gameObject.SetActive(true);
            SamlocCards[i].Value = cards[i].OrdinalValue;
            SamlocCards[i].GetComponent<Image>().sprite = BSingleton<SamLocManager>.Instance.CardSprites[cards[i].OrdinalValue];
            // The colour is reset because ShowOtherPlayerCards may have tinted these same slots
            // grey.
            SamlocCards[i].GetComponent<Image>().color=new Color(1,1,1,1);
        }
    }

    public void ShowMyPlayerCardHide()
    {
        foreach (var samlocCard in SamlocCards)
        {
            samlocCard.gameObject.SetActive(true);
            // A Value of -1 matches no card value used to index CardSprites, so face-down slots
            // are never found by AllowChanNgay or FightCard.
            samlocCard.Value = -1;
            samlocCard.GetComponent<Image>().sprite = BSingleton<SamLocManager>.Instance.CardHide;
        }
    }

    public void AllowChanNgay(List<Card> cards)
    {
        // CardValues is emptied first, so nothing from an earlier selection remains in it when the
        // slots below are clicked.
        BSingleton<SamLocManager>.Instance.CardValues.Clear();
        for (int i = 0; i < cards.Count; i++)
        {
            foreach (var samlocCard in SamlocCards)
            {
                if (samlocCard.Value == cards[i].OrdinalValue)
                {
                    samlocCard.OnClickCard();
                    // Only the first slot with a matching Value is clicked for each card, so a
                    // value listed twice finds the same slot both times.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// With pos 3, slots fill left to right from index 0. Any other pos fills from index 9
    /// downward, so three cards at pos 1 land in slots 9, 8 and 7. Values in baithoi are drawn at
    /// full brightness while the rest are greyed to 0.6.
    /// </summary>
    public void ShowOtherPlayerCards(List<Card> cards,List<int> baithoi, int pos =3)
    {
        InitCard();
        foreach (var samlocCard in SamlocCards)
        {
            // Revealed hands of other seats are display only, so their buttons are disabled.
            samlocCard.BtnCard.interactable = false;
        }
        if (pos == 3)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                SamlocCards[i].gameObject.SetActive(true);
                SamlocCards[i].GetComponent<Image>().sprite = BSingleton<SamLocManager>.Instance.CardSprites[cards[i].OrdinalValue];
                SamlocCards[i].GetComponent<Image>().color=new Color(0.6f,0.6f,0.6f,1f);
                // baithoi must be non-null; a value present in it restores full brightness after
                // the grey tint is applied.
                foreach (int t in baithoi)
                {
                    if (cards[i].OrdinalValue == t)
                    {
                        SamlocCards[i].GetComponent<Image>().color = new Color(1f,1f,1f, 1f);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < cards.Count; i++)
            {
                SamlocCards[9 - i].gameObject.SetActive(true);
                SamlocCards[9 - i].GetComponent<Image>().sprite = BSingleton<SamLocManager>.Instance.CardSprites[cards[i].OrdinalValue];
                SamlocCards[9 - i].GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f, 1f);
                foreach (int t in baithoi)
                {
                    if (cards[i].OrdinalValue == t)
                    {
                        SamlocCards[9 - i].GetComponent<Image>().color = new Color(1f, 1f, 1f,1f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// This coroutine does not call InitCard, so slots beyond cards.Count keep their earlier state.
    /// It starts one flip per card, 0.01 s apart.
    /// </summary>
    public IEnumerator SortingCard(List<Card> cards)
    {
        foreach (var samlocCard in SamlocCards)
        {
            samlocCard.BtnCard.interactable = true;
        }
        for (int i = 0; i < cards.Count; i++)
        {
            SamlocCards[i].gameObject.SetActive(true);
            SamlocCards[i].Value = cards[i].OrdinalValue;
            SamlocCards[i].GetComponent<Image>().color = new Color(1f, 1f, 1f,1f);
            // The flip runs as its own coroutine on this component and is not awaited, so
            // consecutive flips overlap.
            StartCoroutine(IeMoveToNReverse(cards[i].OrdinalValue, i));
            yield return new WaitForSeconds(0.01f);
        }
        // BtnSort is enabled once the last flip has started, not when it ends; each flip lasts
        // about 0.3 s.
        Utils.Enable(BSingleton<SamLocManager>.Instance.BtnSort);
    }

    public void InitCard()
    {
        for (int i = 0; i < SamlocCards.Count; i++)
        {
            SamlocCards[i].gameObject.SetActive(false);
            SamlocCards[i].Value = -1;
        }
    }

    public void CancelSelectedCard()
    {
        foreach (var samlocCard in SamlocCards)
        {
            Vector3 pos = samlocCard.transform.localPosition;
            // Setting y to 0 drops a raised, selected slot back into the row while keeping its x
            // and z.
            samlocCard.transform.localPosition = new Vector3(pos.x, 0, pos.z);
            samlocCard.Init();
        }
    }

    /// <summary>
    /// For each played value, the matching hand slot is found by Value and a pooled fight card is
    /// spawned at that slot's world position. The card is tilted 10 degrees and tweened over 0.3 s
    /// to the panel point while shrinking to 0.8. The hand slot itself is left as it is here.
    /// </summary>
    public void FightCard(List<int> cards, int pos =0)
    {
        Vector2 panelCardsLocalPos = BSingleton<SamLocManager>.Instance.RandPosition();
        // Face-up cards already in this turn are darkened to 767676, so the newly played cards
        // stand out.
        foreach (var samLocCardFight in BSingleton<SamLocManager>.Instance.ListcardsInTurn)
        {
            if (samLocCardFight.IsFlip)
            {
                samLocCardFight.GetComponent<Image>().color = Utils.HexToColor("767676FF");
            }
        }
        for (int i = 0; i < cards.Count; i++)
        {
            foreach (var samlocCard in SamlocCards)
            {
                // If a value is not in the hand, nothing is spawned for it, but i still advances,
                // so the later cards keep their offsets.
                if (cards[i] == samlocCard.Value)
                {
                    GameObject card = BSingleton<SamLocManager>.Instance.GetCardFight();
                    card.SetActive(true);
                    Transform cardTrans = card.transform;
                    cardTrans.SetParent(BSingleton<SamLocManager>.Instance.PanelCardPlayed.transform);
                    card.GetComponent<Image>().sprite = BSingleton<SamLocManager>.Instance.CardSprites[cards[i]];
                    card.GetComponent<SamLocCardFight>().IsFlip = true;
                    card.GetComponent<Image>().color = Utils.HexToColor("FFFFFFFF");
                    // The start position is set in world space to match the hand slot, then the
                    // tween moves the card in panel-local space.
                    cardTrans.position = samlocCard.transform.position;
                    cardTrans.localScale = Vector3.one;
                    cardTrans.localRotation =Quaternion.Euler(0,0,10);
                    // Each card is offset 24 units in x, so the third card (i = 2) lands at
                    // panelCardsLocalPos.x + 48.
                    cardTrans.DOLocalMove(new Vector3(panelCardsLocalPos.x + i * 24, panelCardsLocalPos.y), 0.3f);
                    cardTrans.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f);
                    BSingleton<SamLocManager>.Instance.ListcardsInTurn.Add(card.GetComponent<SamLocCardFight>());

                    break;
                }
            }
        }
    }

    /// <summary>
    /// No hand lookup is done here. The start point and tilt depend on the seat pos 1, 2 or 3. Any
    /// other pos leaves whatever local position and rotation the pooled card already had before the
    /// tween.
    /// </summary>
    public void OtherPlayerFight(List<int> cards, int pos)
    {
        Vector2 panelCardsLocalPos = BSingleton<SamLocManager>.Instance.RandPosition();
        foreach (var samLocCardFight in BSingleton<SamLocManager>.Instance.ListcardsInTurn)
        {
            if (samLocCardFight.IsFlip)
            {
                samLocCardFight.GetComponent<Image>().color = Utils.HexToColor("767676FF");
            }
        }
        for (int i = 0; i < cards.Count; i++)
        {
            GameObject card = BSingleton<SamLocManager>.Instance.GetCardFight();
            card.SetActive(true);
            card.GetComponent<Image>().sprite = BSingleton<SamLocManager>.Instance.CardSprites[cards[i]];
            card.GetComponent<SamLocCardFight>().IsFlip = true;
            card.GetComponent<Image>().color =  Utils.HexToColor("FFFFFFFF");
            card.transform.SetParent(BSingleton<SamLocManager>.Instance.PanelCardPlayed.transform);
            // The scale is set to 0.8 at once rather than tweened as in FightCard.
            card.transform.localScale = new Vector3(0.8f, 0.8f,1);
            BSingleton<SamLocManager>.Instance.ListcardsInTurn.Add(card.GetComponent<SamLocCardFight>());
            switch (pos)
            {
                case 1:
                    card.transform.localPosition = new Vector3(348f,-33f, 0f);
                    card.transform.localRotation = Quaternion.Euler(0,0,-10);
                    break;
                case 2:
                    card.transform.localPosition = new Vector3(286f, 132f, 0f);
                    card.transform.localRotation = Quaternion.Euler(0, 0, -10);
                    break;
                case 3:
                    card.transform.localPosition = new Vector3(-350f, 96f, 0f);
                    card.transform.localRotation = Quaternion.Euler(0, 0, 10);
                    break;
            }
            card.transform.DOLocalMove(new Vector3(panelCardsLocalPos.x + i * 24, panelCardsLocalPos.y), 0.3f);
        }
    }

    /// <summary>
    /// The slot shows the card back and rotates to 90 degrees on Y over 0.15 s, so it is edge-on.
    /// It then swaps to the face sprite and rotates back to 0. The z angle is kept throughout.
    /// </summary>
    public IEnumerator IeMoveToNReverse(int value, int pos)
    {
        Image imgCard = SamlocCards[pos].GetComponent<Image>();
        imgCard.sprite = BSingleton<SamLocManager>.Instance.CardHide;
        Vector3 rotation = imgCard.rectTransform.eulerAngles;
        // WaitForCompletion makes the sprite swap happen only when the card is edge-on, which
        // hides the change.
        yield return imgCard.rectTransform.DOLocalRotateQuaternion(
            /* Quaternion value, */ Quaternion.Euler(new Vector3(0, 90, rotation.z)), /* float duration */
            0.15f).WaitForCompletion();

        imgCard.sprite = BSingleton<SamLocManager>.Instance.CardSprites[value];
        yield return imgCard.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 0, rotation.z)), 0.15f).WaitForCompletion();
    }
}
