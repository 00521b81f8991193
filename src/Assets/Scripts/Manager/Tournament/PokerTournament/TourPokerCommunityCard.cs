/*
 * Lays out and animates the five shared cards. Awake records each slot's resting position, Init
 * clears the slots, and FlipCommunityCards chooses between an animated three-card deal, instant
 * display of cards already dealt, and animated single deals for the rest. An animated deal flies a
 * temporary card in from a fixed point via FlyCard, then flips the slot through 90° on Y to swap
 * the back sprite for the face. IsFlip on each slot records that it has been shown or its
 * animation started. ShowRank dims the board and lifts the cards whose Value is in the best hand.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Manager.Poker;
using Assets.Scripts.Model.Tournament.PokerTournament;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Card = Assets.Scripts.Model.Tournament.PokerTournament.Card;
using Object = UnityEngine.Object;
namespace Assets.Scripts.Manager.Tournament.PokerTournament
{
    public class TourPokerCommunityCard : MonoBehaviour
    {
        public List<PokerCard> ComCards;
        /// <summary>
        /// Resting local positions of the five slots, captured once in Awake; Init, ShowRank and
        /// the deal animations move cards back to them. Awake reads indexes 0 to 4, so ComCards
        /// needs at least five entries.
        /// </summary>
        private List<Vector3> _listPos;
        private void Awake()
        {
            _listPos = new List<Vector3>
            {
                ComCards[0].transform.localPosition,
                ComCards[1].transform.localPosition,
                ComCards[2].transform.localPosition,
                ComCards[3].transform.localPosition,
                ComCards[4].transform.localPosition
            };
        }
        /// <summary>
        /// Value -1 and IsFlip false make every slot count as undealt for FlipCommunityCards and
        /// unmatched for ShowRank.
        /// </summary>
        public void Init()
        {
            for (var i = 0; i < ComCards.Count; i++)
            {
                ComCards[i].gameObject.SetActive(false);
                ComCards[i].Value = -1;
                ComCards[i].IsFlip = false;
                ComCards[i].transform.localPosition = _listPos[i];
                ComCards[i].Border.gameObject.SetActive(false);
                ComCards[i].Image.color = Color.white;
            }
        }
        /// <summary>
        /// Instant display with no animation; cards must not outnumber ComCards.
        /// </summary>
        public void ShowComCards(List<Card> cards)
        {
            for (var i = 0; i < cards.Count; i++)
            {
                ComCards[i].gameObject.SetActive(true);
                ComCards[i].Image.sprite = TourPokerManager.Instance.CardSprites[cards[i].OrdinalValue];
                ComCards[i].Value = cards[i].OrdinalValue;
                ComCards[i].IsFlip = true;
            }
        }
        /// <summary>
        /// Positions are reset first, so the 10-unit lift starts from the slot rather than from an
        /// earlier lift. For each best value, only the first slot with that Value is highlighted.
        /// </summary>
        public void ShowRank(List<int> comCardsBest)
        {
            for (var i = 0; i < ComCards.Count; i++)
            {
                ComCards[i].Image.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
                ComCards[i].Border.gameObject.SetActive(false);
                ComCards[i].transform.localPosition = _listPos[i];
            }
            foreach (var t in comCardsBest)
            {
                foreach (var pokerCard in ComCards)
                {
                    if (pokerCard.Value != t) continue;
                    pokerCard.Image.color = Color.white;
                    pokerCard.transform.DOLocalMoveY(pokerCard.transform.localPosition.y + 10f, 0.2f);
                    pokerCard.Border.gameObject.SetActive(true);
                    break;
                }
            }
        }
        /// <summary>
        /// With exactly three cards and slot 0 not yet shown, the flop is animated. Otherwise the
        /// first three appear at once and each later slot not yet flipped is animated. Four cards
        /// after the flop therefore animate only slot 3, and five cards on an empty board show
        /// three and animate two.
        /// </summary>
        public void FlipCommunityCards(List<Card> cards)
        {
            if (cards.Count < 3)
            {
                return;
            }
            if (cards.Count == 3 && !ComCards[0].IsFlip)
            {
                StartCoroutine(IeFlipFirst(cards));
            }
            else
            {
                ShowComCards(cards.GetRange(0, 3));
                for (var i = 3; i < cards.Count; i++)
                {
                    if (!ComCards[i].IsFlip)
                    {
                        StartCoroutine(IeFlipNext(ComCards[i], cards[i].OrdinalValue));
                    }
                }
            }
        }
        /// <summary>
        /// After a 1 s pause, the three slots are stacked hidden at slot 0 and marked flipped. One
        /// card flies there, slot 2 flips face-up in place, and after 0.2 s all three show their
        /// faces and spread to their own slots over 0.7 s.
        /// </summary>
        private IEnumerator IeFlipFirst(List<Card> cards)
        {
            yield return new WaitForSeconds(1f);
            for (var i = 0; i < 3; i++)
            {
                ComCards[i].transform.localPosition = _listPos[0];
                ComCards[i].IsFlip = true;
                ComCards[i].gameObject.SetActive(false);
            }
            yield return StartCoroutine(FlyCard(_listPos[0]));
            ComCards[2].gameObject.SetActive(true);
            ComCards[2].Image.sprite = TourPokerManager.Instance.CardHideSprite;
            ComCards[2].transform.localEulerAngles = new Vector3(0, -180f, 0f);
            yield return ComCards[2].transform.DORotateQuaternion(Quaternion.Euler(new Vector3(0, -90f, 0f)), 0.3f).WaitForCompletion();
            ComCards[2].Image.sprite = TourPokerManager.Instance.CardSprites[cards[2].OrdinalValue];
            yield return ComCards[2].transform.DORotateQuaternion(Quaternion.Euler(new Vector3(0, 0, 0f)), 0.3f).WaitForCompletion();
            yield return new WaitForSeconds(0.2f);
            for (var i = 0; i < 3; i++)
            {
                ComCards[i].gameObject.SetActive(true);
                ComCards[i].Image.sprite = TourPokerManager.Instance.CardSprites[cards[i].OrdinalValue];
                ComCards[i].transform.DOLocalMove(_listPos[i], 0.7f);
            }
        }
        /// <summary>
        /// IsFlip is set before the first yield, so a repeat FlipCommunityCards call during the
        /// animation does not start it again. Value is set here so that ShowRank can match the
        /// card.
        /// </summary>
        private IEnumerator IeFlipNext(PokerCard cardModel, int value)
        {
            cardModel.Value = value;
            cardModel.IsFlip = true;
            cardModel.gameObject.SetActive(false);
            yield return StartCoroutine(FlyCard(cardModel.transform.localPosition));
            cardModel.gameObject.SetActive(true);
            cardModel.Image.sprite = TourPokerManager.Instance.CardHideSprite;
            cardModel.transform.localEulerAngles = new Vector3(0, -180f, 0f);
            yield return
                cardModel.transform.DORotateQuaternion(Quaternion.Euler(new Vector3(0, -90f, 0f)), 0.3f).WaitForCompletion();
            cardModel.Image.sprite = TourPokerManager.Instance.CardSprites[value];
            yield return
                cardModel.transform.DORotateQuaternion(Quaternion.Euler(new Vector3(0, 0, 0f)), 0.3f).WaitForCompletion();
        }
        /// <summary>
        /// The temporary card starts at local (17, 161) under this object at a tenth of its size.
        /// It scales to full size over 0.3 s while moving to pos over 0.5 s, and the caller resumes
        /// when the move ends. ShowAni runs alongside, and OnIdle is called after the card is
        /// hidden.
        /// </summary>
        private IEnumerator FlyCard(Vector3 pos)
        {
            StartCoroutine(ShowAni());
            var tempObj = TourPokerManager.Instance.GetCardObj();
            tempObj.SetActive(true);
            {
                var rectTemp = tempObj.transform;
                rectTemp.SetParent(transform);
                rectTemp.localPosition = new Vector3(17, 161, 0);
                rectTemp.localScale = new Vector3(0.1f, 0.1f, 1f);
                rectTemp.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
                yield return rectTemp.DOLocalMove(pos, 0.5f).WaitForCompletion();
            }
            tempObj.SetActive(false);
            CardGameBackgroundManager.Instance.OnIdle();
        }
        /// <summary>
        /// Two background phases 0.2 s apart, started by FlyCard and not waited on.
        /// </summary>
        private IEnumerator ShowAni()
        {
            CardGameBackgroundManager.Instance.OnSlpitCardPhare1();
            yield return new WaitForSeconds(0.2f);
            CardGameBackgroundManager.Instance.OnSlpitCardPhare2();
        }
    }
}
