/*
 * Drives the card widgets of a card table, all backed by the TLMNManager singleton's sprites and
 * pools. A fixed list of slots shows the local hand, a face-down hand or another player's revealed
 * hand. Slots are matched to cards through their Value field, so a show method must assign values
 * before AllowChanNgay or FightCard can find anything. Played cards are taken from the manager's
 * pool, parented to the played panel, tweened toward one random spot and recorded in
 * ListcardsInTurn. Each new play greys the flipped cards already recorded there.
 */
using Assets.Scripts.Model.TienLenMienNam;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.TLMN
{
    public class TLMNCardManager : MonoBehaviour
    {
        /// <summary>
        /// Slots in hand order. ShowOtherPlayerCards with a pos other than 3 writes from slot 12
        /// downward, so that path needs at least 13 entries.
        /// </summary>
        public List<TLMNMyCard> TlmnCards;

        public TLMNCardManager()
        {
        }

        /// <summary>
        /// Resets every slot, then fills only the first cards.Count slots, leaving the rest hidden.
        /// A hand larger than TlmnCards throws on indexing. Sprites are looked up by OrdinalValue,
        /// so CardSprites must cover every ordinal.
        /// </summary>
        public void ShowMyPlayerCards(List<Card> cards)
        {
            this.InitCard();
            foreach (TLMNMyCard tlmnMyCard in this.TlmnCards)
                tlmnMyCard.BtnCard.interactable = true;
            for (int index = 0; index < cards.Count; ++index)
            {
                this.TlmnCards[index].gameObject.SetActive(true);
                this.TlmnCards[index].Value = cards[index].OrdinalValue;
                this.TlmnCards[index].GetComponent<Image>().sprite = BSingleton<TLMNManager>.Instance.CardSprites[cards[index].OrdinalValue];
                this.TlmnCards[index].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
        }

        /// <summary>
        /// Every slot gets Value -1, so none can be matched by AllowChanNgay or FightCard until a
        /// show method assigns real values. Colour is left as it was.
        /// </summary>
        public void ShowMyPlayerCardHide()
        {
            foreach (TLMNMyCard tlmnMyCard in this.TlmnCards)
            {
                tlmnMyCard.gameObject.SetActive(true);
                tlmnMyCard.Value = -1;
                tlmnMyCard.GetComponent<Image>().sprite = BSingleton<TLMNManager>.Instance.CardHide;
            }
        }

        /// <summary>
        /// CardValues is cleared first. Then each listed card clicks the first slot holding its
        /// ordinal, and the break limits that to one click per card. A card not in the hand is
        /// skipped. A duplicate in the list clicks the same slot again.
        /// </summary>
        public void AllowChanNgay(List<Card> cards)
        {
            BSingleton<TLMNManager>.Instance.CardValues.Clear();
            for (int index = 0; index < cards.Count; ++index)
            {
                foreach (TLMNMyCard tlmnMyCard in this.TlmnCards)
                {
                    if (tlmnMyCard.Value == cards[index].OrdinalValue)
                    {
                        tlmnMyCard.OnClickCard();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows another player's cards as non-interactive. Every card is dimmed to 0.6 grey, and
        /// any ordinal found in baithoi is restored to full white.
        /// </summary>
        public void ShowOtherPlayerCards(List<Card> cards, List<int> baithoi, int pos = 3)
        {
            this.InitCard();
            foreach (TLMNMyCard tlmnMyCard in this.TlmnCards)
                tlmnMyCard.BtnCard.interactable = false;
            if (pos == 3)
            {
                for (int index1 = 0; index1 < cards.Count; ++index1)
                {
                    this.TlmnCards[index1].gameObject.SetActive(true);
                    this.TlmnCards[index1].GetComponent<Image>().sprite = BSingleton<TLMNManager>.Instance.CardSprites[cards[index1].OrdinalValue];
                    this.TlmnCards[index1].GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f, 1f);
                    foreach (int num in baithoi)
                    {
                        if (cards[index1].OrdinalValue == num)
                            this.TlmnCards[index1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
            else
            {
                // Any pos other than 3 fills from the last slot backward. For example, three cards
                // land in slots 12, 11 and 10.
                for (int index2 = 0; index2 < cards.Count; ++index2)
                {
                    this.TlmnCards[12 - index2].gameObject.SetActive(true);
                    this.TlmnCards[12 - index2].GetComponent<Image>().sprite = BSingleton<TLMNManager>.Instance.CardSprites[cards[index2].OrdinalValue];
                    this.TlmnCards[12 - index2].GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f, 1f);
                    foreach (int num in baithoi)
                    {
                        if (cards[index2].OrdinalValue == num)
                            this.TlmnCards[12 - index2].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike ShowMyPlayerCards, this coroutine does not call InitCard first, so slots past
        /// cards.Count keep their earlier state. Values are set at once, but each flip starts 0.01
        /// s after the previous one. For 13 cards, the last flip starts about 0.12 s after the
        /// first and runs 0.3 s.
        /// </summary>
        public IEnumerator SortingCard(List<Card> cards)
        {
            foreach (TLMNMyCard tlmnMyCard in this.TlmnCards)
                tlmnMyCard.BtnCard.interactable = true;
            for (int i = 0; i < cards.Count; ++i)
            {
                this.TlmnCards[i].gameObject.SetActive(true);
                this.TlmnCards[i].Value = cards[i].OrdinalValue;
                this.TlmnCards[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                this.StartCoroutine(this.IeMoveToNReverse(cards[i].OrdinalValue, i));
                yield return new WaitForSeconds(0.01f);
            }
            // Reached only after every flip has been started, not finished. If the coroutine is
            // stopped early, the sort button is not re-enabled here.
            Utils.Enable(BSingleton<TLMNManager>.Instance.BtnSort);
        }

        /// <summary>
        /// Clearing Value to -1 stops cards of an earlier hand from matching by value.
        /// </summary>
        public void InitCard()
        {
            for (int index = 0; index < this.TlmnCards.Count; ++index)
            {
                this.TlmnCards[index].gameObject.SetActive(false);
                this.TlmnCards[index].Value = -1;
            }
        }

        /// <summary>
        /// Drops each slot back to y = 0 and keeps x and z, then lets the slot reset itself through
        /// Init.
        /// </summary>
        public void CancelSelectedCard()
        {
            foreach (TLMNMyCard tlmnMyCard in this.TlmnCards)
            {
                Vector3 localPosition = tlmnMyCard.transform.localPosition;
                tlmnMyCard.transform.localPosition = new Vector3(localPosition.x, 0.0f, localPosition.z);
                tlmnMyCard.Init();
            }
        }

        public void FightCard(List<int> cards, int pos = 0)
        {
            // Computed once per call, so every card played in this call shares one base point.
            Vector2 vector2 = BSingleton<TLMNManager>.Instance.RandPosition();
            foreach (TLMNCardFight tlmnCardFight in BSingleton<TLMNManager>.Instance.ListcardsInTurn)
            {
                // Greys flipped cards from earlier plays before the new ones are added, so only
                // the newest set stays white.
                if (tlmnCardFight.IsFlip)
                    tlmnCardFight.GetComponent<Image>().color = Utils.HexToColor("767676FF");
            }
            for (int index = 0; index < cards.Count; ++index)
            {
                foreach (TLMNMyCard tlmnMyCard in this.TlmnCards)
                {
                    // A value with no matching slot spawns nothing, but index still advances. The
                    // spacing then keeps a gap, e.g. the third card still sits at base x + 48.
                    if (cards[index] == tlmnMyCard.Value)
                    {
                        GameObject cardFight = BSingleton<TLMNManager>.Instance.GetCardFight();
                        cardFight.SetActive(true);
                        Transform transform = cardFight.transform;
                        transform.SetParent(BSingleton<TLMNManager>.Instance.PanelCardPlayed.transform);
                        cardFight.GetComponent<Image>().sprite = BSingleton<TLMNManager>.Instance.CardSprites[cards[index]];
                        cardFight.GetComponent<TLMNCardFight>().IsFlip = true;
                        cardFight.GetComponent<Image>().color = Utils.HexToColor("FFFFFFFF");
                        // Starts at the hand card's world position, then tweens over 0.3 s to its
                        // local target while shrinking from scale 1 to 0.8.
                        transform.position = tlmnMyCard.transform.position;
                        transform.localScale = new Vector3(1f, 1f, 1f);
                        transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 10f));
                        transform.DOLocalMove(new Vector3(vector2.x + index * 24, vector2.y, 0.0f), 0.3f, false);
                        transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f);
                        BSingleton<TLMNManager>.Instance.ListcardsInTurn.Add(cardFight.GetComponent<TLMNCardFight>());
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// No hand lookup here: one pooled card is spawned for every value. Its start position and
        /// tilt are fixed for seats 1, 2 and 3. For any other pos, the position and rotation the
        /// pooled object already had are kept.
        /// </summary>
        public void OtherPlayerFight(List<int> cards, int pos)
        {
            Vector2 vector2 = BSingleton<TLMNManager>.Instance.RandPosition();
            foreach (TLMNCardFight tlmnCardFight in BSingleton<TLMNManager>.Instance.ListcardsInTurn)
            {
                if (tlmnCardFight.IsFlip)
                    tlmnCardFight.GetComponent<Image>().color = Utils.HexToColor("767676FF");
            }
            for (int index = 0; index < cards.Count; ++index)
            {
                GameObject cardFight = BSingleton<TLMNManager>.Instance.GetCardFight();
                cardFight.SetActive(true);
                cardFight.GetComponent<Image>().sprite = BSingleton<TLMNManager>.Instance.CardSprites[cards[index]];
                cardFight.GetComponent<TLMNCardFight>().IsFlip = true;
                cardFight.GetComponent<Image>().color = Utils.HexToColor("FFFFFFFF");
                cardFight.transform.SetParent(BSingleton<TLMNManager>.Instance.PanelCardPlayed.transform);
                cardFight.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                BSingleton<TLMNManager>.Instance.ListcardsInTurn.Add(cardFight.GetComponent<TLMNCardFight>());
                if (pos == 1)
                {
                    cardFight.transform.localPosition = new Vector3(348f, -33f, 0.0f);
                    cardFight.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, -10f));
                }
                if (pos == 2)
                {
                    cardFight.transform.localPosition = new Vector3(286f, 132f, 0.0f);
                    cardFight.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, -10f));
                }
                if (pos == 3)
                {
                    cardFight.transform.localPosition = new Vector3(-350f, 96f, 0.0f);
                    cardFight.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 10f));
                }
                // Uses the same spacing as FightCard: base x plus 24 per index.
                cardFight.transform.DOLocalMove(new Vector3(vector2.x + index * 24, vector2.y, 0.0f), 0.3f, false);
            }
        }

        /// <summary>
        /// Shows the card back, rotates to 90 degrees on Y in 0.15 s and swaps in the face sprite
        /// while the card is edge-on. It then rotates back in 0.15 s, keeping the starting z tilt.
        /// </summary>
        public IEnumerator IeMoveToNReverse(int value, int pos)
        {
            Image imgCard = TlmnCards[pos].GetComponent<Image>();
            Vector3 rotation = imgCard.rectTransform.eulerAngles;
            imgCard.sprite = BSingleton<TLMNManager>.Instance.CardHide;
            yield return imgCard.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 90, rotation.z)), .15f).WaitForCompletion();
            imgCard.sprite = BSingleton<TLMNManager>.Instance.CardSprites[value];
            yield return imgCard.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 0, rotation.z)), .15f).WaitForCompletion();
        }
    }
}
