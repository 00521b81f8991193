/*
 * Shows one seat's two hole cards. Init puts the seat face-down: covers for another player, or the
 * card images with the back sprite for the local one. ShowCard and FlipCards then set the faces,
 * using each card's OrdinalValue as an index into TourPokerManager's CardSprites. ShowCardResult
 * highlights the cards in the best hand, starting from BlearCard's dim grey and brightening only
 * the matches.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Manager.Poker;
using Assets.Scripts.Model.Tournament.PokerTournament;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Card = Assets.Scripts.Model.Tournament.PokerTournament.Card;
namespace Assets.Scripts.Manager.Tournament.PokerTournament
{
    public class TourPokerCardPlayer : MonoBehaviour
    {
        public PokerCard PokerCard0;
        public PokerCard PokerCard1;
        public GameObject CardHide0;
        public GameObject CardHide1;
        /// <summary>
        /// isOther true shows the CardHide covers and hides the card images, and false does the
        /// opposite. The covers are optional, so each is null-checked with Unity's object bool
        /// test.
        /// </summary>
        public void Init(bool isOther)
        {
            gameObject.SetActive(true);
            if (CardHide0)
            {
                CardHide0.SetActive(isOther);
            }
            if (CardHide1)
            {
                CardHide1.SetActive(isOther);
            }
            PokerCard0.Image.sprite = TourPokerManager.Instance.CardHideSprite;
            PokerCard1.Image.sprite = TourPokerManager.Instance.CardHideSprite;
            PokerCard0.gameObject.SetActive(!isOther);
            PokerCard1.gameObject.SetActive(!isOther);
            PokerCard0.Border.gameObject.SetActive(false);
            PokerCard1.Border.gameObject.SetActive(false);
        }
        /// <summary>
        /// Starts two dealer-return moves for the same pos but waits only on the second. Both take
        /// 0.5 s, so the caller resumes once the pair has moved.
        /// </summary>
        public IEnumerator RemoveCard(int pos)
        {
            if (CardHide0)
            {
                CardHide0.SetActive(false);
            }
            if (CardHide1)
            {
                CardHide1.SetActive(false);
            }
            StartCoroutine(TourPokerManager.Instance.IeMoveCardToDealer(pos, 0.5f));
            yield return StartCoroutine(TourPokerManager.Instance.IeMoveCardToDealer(pos, 0.5f));
        }
        public void BlearCard(bool isBlear)
        {
            PokerCard0.Image.color = isBlear ? new Color(0.4f, 0.4f, 0.4f, 1.0f) : Color.white;
            PokerCard1.Image.color = isBlear ? new Color(0.4f, 0.4f, 0.4f, 1.0f) : Color.white;
        }
        /// <summary>
        /// Each card turns from 180° to 90° around Y, where it is edge-on, so the swap from back to
        /// face sprite is hidden; it then turns on to 0°. The ±10° Z keeps the cards fanned. Each
        /// step waits on PokerCard1's tween while card 0 runs the same 0.3 s alongside. cards needs
        /// at least two entries.
        /// </summary>
        public IEnumerator FlipCards(List<Card> cards)
        {
            Init(false);
            BlearCard(false);
            PokerCard0.transform.localEulerAngles = new Vector3(0.0f, -180.0f, 10.0f);
            PokerCard1.transform.localEulerAngles = new Vector3(0.0f, -180.0f, -10.0f);
            PokerCard0.transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0.0f, -90.0f, 10.0f)), 0.3f);
            yield return
                PokerCard1.transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0.0f, -90.0f, -10.0f)), 0.3f)
                    .WaitForCompletion();
            PokerCard0.Image.sprite = TourPokerManager.Instance.CardSprites[cards[0].OrdinalValue];
            PokerCard0.Value = cards[0].OrdinalValue;
            PokerCard1.Image.sprite = TourPokerManager.Instance.CardSprites[cards[1].OrdinalValue];
            PokerCard1.Value = cards[1].OrdinalValue;
            PokerCard0.transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0.0f, 0.0f, 10.0f)), 0.3f)
                .WaitForCompletion();
            yield return
                PokerCard1.transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0.0f, 0.0f, -10.0f)), 0.3f)
                    .WaitForCompletion();
        }
        public void ShowCard(List<Card> cards)
        {
            // With fewer than two cards, or a first OrdinalValue of -1 that would not index
            // CardSprites, the seat is left unchanged.
            if (cards.Count < 2 || cards[0].OrdinalValue == -1)
            {
                return;
            }
            Init(false);
            BlearCard(false);
            PokerCard0.Image.sprite = TourPokerManager.Instance.CardSprites[cards[0].OrdinalValue];
            PokerCard1.Image.sprite = TourPokerManager.Instance.CardSprites[cards[1].OrdinalValue];
            PokerCard0.Value = cards[0].OrdinalValue;
            PokerCard1.Value = cards[1].OrdinalValue;
        }
        /// <summary>
        /// Dims both cards, then restores and borders each card whose Value appears in bestCards.
        /// With Values 12 and 30 and bestCards containing only 30, only card 1 stays bright.
        /// </summary>
        public void ShowCardResult(List<int> bestCards)
        {
            BlearCard(true);
            foreach (var v in bestCards)
            {
                if (PokerCard0.Value == v)
                {
                    PokerCard0.Border.gameObject.SetActive(true);
                    PokerCard0.Image.color = Color.white;
                }
                if (PokerCard1.Value == v)
                {
                    PokerCard1.Border.gameObject.SetActive(true);
                    PokerCard1.Image.color = Color.white;
                }
            }
        }
    }
}
