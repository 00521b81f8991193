/*
 * Shows one seat's two hole cards. Init resets the seat: other players get the CardHide objects,
 * and the local player gets the real card objects showing the back sprite. ShowCard and FlipCards
 * then put face sprites on the cards and store each card's ordinal in Value. ShowCardResult relies
 * on those stored values to highlight the best-hand cards, and RemoveCard animates the cards back
 * to the dealer.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Poker;
using DG.Tweening;
using UnityEngine;
using Card = Assets.Scripts.Model.Poker.Card;

namespace Assets.Scripts.Manager.Poker
{
    public class PokerCardPlayer : MonoBehaviour
    {
        public PokerCard PokerCard0;
        public PokerCard PokerCard1;
        public GameObject CardHide0;
        public GameObject CardHide1;

        public void Init(bool isOther)
        {
            gameObject.SetActive(true);
            // The hide objects are optional; Unity's object truth test skips them when they are
            // unassigned.
            if (CardHide0)
                CardHide0.SetActive(isOther);
            if (CardHide1)
                CardHide1.SetActive(isOther);

            PokerCard0.Image.sprite = BSingleton<PokerManager>.Instance.CardHideSprite;
            PokerCard1.Image.sprite = BSingleton<PokerManager>.Instance.CardHideSprite;
            PokerCard0.gameObject.SetActive(!isOther);
            PokerCard1.gameObject.SetActive(!isOther);
            PokerCard0.Border.gameObject.SetActive(false);
            PokerCard1.Border.gameObject.SetActive(false);
        }

        public IEnumerator RemoveCard(int pos)
        {
            if (CardHide0)
                CardHide0.SetActive(false);
            if (CardHide1)
                CardHide1.SetActive(false);
            // Both moves start together and only the second is awaited, so the coroutine ends
            // after about one 0.5-second move.
            StartCoroutine(BSingleton<PokerManager>.Instance.IeMoveCardToDealer(pos, 0.5f));
            yield return StartCoroutine(BSingleton<PokerManager>.Instance.IeMoveCardToDealer(pos, 0.5f));
        }

        public void BlearCard(bool isBlear)
        {
            // Dimmed cards are drawn at 40% grey; white restores the sprite's own colours.
            PokerCard0.Image.color = !isBlear ? Color.white : new Color(0.4f, 0.4f, 0.4f, 1);
            PokerCard1.Image.color = !isBlear ? Color.white : new Color(0.4f, 0.4f, 0.4f, 1);
        }

        public IEnumerator FlipCards(List<Card> cards)
        {
            Init(false);
            BlearCard(false);

            // Cards start turned away (Y −180) with a ±10 degree Z tilt that fans them.
            PokerCard0.transform.localEulerAngles = new Vector3(0,-180,10);
            PokerCard1.transform.localEulerAngles = new Vector3(0, -180, -10);
            PokerCard0.transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, -90, 10)), 0.3f);
            // The first card's tween runs alongside this one, and waiting on the second means both
            // cards reach edge-on (Y −90), where the sprite swap can't be seen.
            yield return PokerCard1.transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, -90, -10)), 0.3f).WaitForCompletion();

            PokerCard0.Image.sprite = BSingleton<PokerManager>.Instance.CardSprites[cards[0].OrdinalValue];
            PokerCard0.Value = cards[0].OrdinalValue;
            PokerCard1.Image.sprite = BSingleton<PokerManager>.Instance.CardSprites[cards[1].OrdinalValue];
            PokerCard1.Value = cards[1].OrdinalValue;

            // This WaitForCompletion result is not yielded, so the two cards finish turning face
            // up together.
            PokerCard0.transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 0, 10)), 0.3f).WaitForCompletion();
            yield return PokerCard1.transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 0, -10)), 0.3f).WaitForCompletion();
        }

        public void ShowCard(List<Card> cards)
        {
            Init(false);
            BlearCard(false);
            // With fewer than two cards or an unknown first card (ordinal −1), the seat keeps the
            // back sprite set by Init.
            if (cards.Count < 2 || cards[0].OrdinalValue == -1)
                return;
            PokerCard0.Image.sprite = BSingleton<PokerManager>.Instance.CardSprites[cards[0].OrdinalValue];
            PokerCard1.Image.sprite = BSingleton<PokerManager>.Instance.CardSprites[cards[1].OrdinalValue];
            PokerCard0.Value = cards[0].OrdinalValue;
            PokerCard1.Value = cards[1].OrdinalValue;
        }

        public void ShowCardResult(List<int> bestCards)
        {
            // Both cards are dimmed first, then each one whose Value is in bestCards is brightened
            // and given a border.
            BlearCard(true);
            foreach (var card in bestCards)
            {
                if (PokerCard0.Value == card)
                {
                    PokerCard0.Border.gameObject.SetActive(true);
                    PokerCard0.Image.color = Color.white;
                }

                if (PokerCard1.Value == card)
                {
                    PokerCard1.Border.gameObject.SetActive(true);
                    PokerCard1.Image.color = Color.white;
                }
            }
        }
    }
}
