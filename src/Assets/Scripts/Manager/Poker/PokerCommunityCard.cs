/*
 * Displays the five shared poker cards and animates their dealing. Awake caches each slot's
 * resting position, which Init, ShowRank and the animations use to put cards back.
 * FlipCommunityCards either plays the flop, where one card flies in, the third card turns over and
 * all three spread out, or plays a separate fly-and-turn for each later card. Each flight goes
 * through FlyCard, which also drives the background manager's phases. ShowRank dims every card,
 * then lifts and borders those in the best hand.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Manager.CommonCardGame;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Poker
{
    public class PokerCommunityCard : MonoBehaviour
    {
        /// <summary>
        /// Expected to hold five cards in slot order, because Awake reads indexes 0 to 4 and Init
        /// indexes _listPos by the same position.
        /// </summary>
        public List<PokerCard> ComCards;
        /// <summary>The winning hand to show at the showdown, when the table knows it.</summary>
        public RankCardInfo RankCard = new RankCardInfo();
        /// <summary>
        /// Resting local position of each slot, captured before any animation moves a card.
        /// </summary>
        private List<Vector3> _listPos;
        private void Awake()
        {
            var tempList = new List<Vector3>();
            tempList.Add(ComCards[0].transform.localPosition);
            tempList.Add(ComCards[1].transform.localPosition);
            tempList.Add(ComCards[2].transform.localPosition);
            tempList.Add(ComCards[3].transform.localPosition);
            tempList.Add(ComCards[4].transform.localPosition);
            _listPos = tempList;
        }

        /// <summary>
        /// Resets every slot to hidden, value -1, unflipped, at rest, without a border and
        /// untinted, ready for a new hand.
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < ComCards.Count; i++)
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
        /// Sets the faces at once, with no animation, starting from slot 0, so the list must not be
        /// longer than ComCards.
        /// </summary>
        public void ShowComCards(List<Model.Poker.Card> cards)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                ComCards[i].gameObject.SetActive(true);
                ComCards[i].Image.sprite = PokerManager.Instance.CardSprites[cards[i].OrdinalValue];
                ComCards[i].Value = cards[i].OrdinalValue;
                ComCards[i].IsFlip = true;
            }
        }

        /// <summary>
        /// First dims all slots to 40% grey and returns them to rest, so an earlier highlight
        /// doesn't stack. Then each value in comCardsBest whitens, lifts by 10 units and borders
        /// the first card whose Value matches it. A value that matches no card is skipped.
        /// </summary>
        public void ShowRank(List<int> comCardsBest)
        {
            foreach (var card in ComCards)
            {
                card.Image.color = new Color(0.4f, 0.4f, 0.4f, 1f);
                card.Border.gameObject.SetActive(false);
                card.transform.localPosition = _listPos[ComCards.IndexOf(card)];
            }
            foreach (var value in comCardsBest)
            {
                foreach (var card in ComCards)
                {
                    if (card.Value == value)
                    {
                        card.Image.color = Color.white;
                        card.transform.DOLocalMoveY(card.transform.localPosition.y + 10f, 0.2f);
                        card.Border.gameObject.SetActive(true);
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// With fewer than three cards there is no flop yet, so nothing happens. Three cards with
        /// slot 0 unflipped start the flop. Otherwise the first three are set directly and each
        /// unflipped later slot is animated. For example, after the flop, a list of four animates
        /// only slot 3. A list of five on an unflipped table sets the flop and animates slots 3 and
        /// 4 together.
        /// </summary>
        public void FlipCommunityCards(List<Model.Poker.Card> cards)
        {
            if (cards.Count < 3)
            {
                return;
            }
            //flip first
            if (cards.Count == 3 && !ComCards[0].IsFlip)
            {
                StartCoroutine(IeFlipFirst(cards));
            }
            //flip next
            else
            {
                ShowComCards(new List<Model.Poker.Card>(cards.GetRange(0, 3)));
                for (int i = 3; i < cards.Count; i++)
                {
                    if (!ComCards[i].IsFlip)
                    {
                        StartCoroutine(IeFlipNext(ComCards[i], cards[i].OrdinalValue));
                    }
                }
            }
        }

        IEnumerator IeFlipFirst(List<Model.Poker.Card> cards)
        {
            yield return new WaitForSeconds(1f);

            // After the one-second pause, the three cards are stacked hidden on slot 0 and marked
            // flipped.
            for (int i = 0; i < 3; i++)
            {
                ComCards[i].transform.localPosition = _listPos[0];
                ComCards[i].IsFlip = true;
                ComCards[i].gameObject.SetActive(false);
            }
            yield return StartCoroutine(FlyCard(_listPos[0]));

            // Only the third card visibly turns. It starts at -180 degrees showing its back and
            // rotates to -90, where it is edge-on, so the sprite swap can't be seen. It then turns
            // to face the viewer.
            ComCards[2].gameObject.SetActive(true);
            ComCards[2].Image.sprite = PokerManager.Instance.CardHideSprite;
            ComCards[2].transform.localEulerAngles =
                    new Vector3(0, -180, 0);
            yield return ComCards[2].transform
                .DORotateQuaternion(Quaternion.Euler(new Vector3(0, -90, 0)), 0.3f).WaitForCompletion();
            ComCards[2].Image.sprite = PokerManager.Instance.CardSprites[cards[2].OrdinalValue];
            yield return ComCards[2].transform
               .DORotateQuaternion(Quaternion.Euler(new Vector3(0, 0, 0)), 0.3f).WaitForCompletion();
            yield return new WaitForSeconds(0.2f);
            // All three then appear face up on slot 0 and spread to their own slots over 0.7
            // seconds.
            for (int i = 0; i < 3; i++)
            {
                ComCards[i].gameObject.SetActive(true);
                ComCards[i].Image.sprite = PokerManager.Instance.CardSprites[cards[i].OrdinalValue];
                ComCards[i].transform.DOLocalMove(_listPos[i], 0.7f);
            }
        }

        IEnumerator IeFlipNext(PokerCard card, int value)
        {
            // Value and IsFlip are set before the first yield, so a repeat FlipCommunityCards call
            // during this animation skips the slot.
            card.Value = value;

            card.IsFlip = true;
            card.gameObject.SetActive(false);
            yield return StartCoroutine(FlyCard(card.transform.localPosition));

            card.gameObject.SetActive(true);
            card.Image.sprite = PokerManager.Instance.CardHideSprite;
            card.transform.localEulerAngles =
                    new Vector3(0, -180, 0);
            yield return card.transform
                .DORotateQuaternion(Quaternion.Euler(new Vector3(0, -90, 0)), 0.3f).WaitForCompletion();
            card.Image.sprite = PokerManager.Instance.CardSprites[value];
            yield return card.transform
                .DORotateQuaternion(Quaternion.Euler(new Vector3(0, 0, 0)), 0.3f).WaitForCompletion();
        }

        /// <summary>
        /// Moves a card object from PokerManager from a fixed point on this component to pos. It
        /// grows from a tenth to full size in 0.3 seconds during a 0.5-second move, then is hidden,
        /// and the background is set to idle.
        /// </summary>
        IEnumerator FlyCard(Vector3 pos)
        {
            StartCoroutine(ShowAni());
            GameObject tempObj = PokerManager.Instance.GetCardObj();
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
        /// Runs alongside FlyCard, so phase two starts 0.2 seconds in, before the flight ends and
        /// OnIdle runs.
        /// </summary>
        IEnumerator ShowAni()
        {
            CardGameBackgroundManager.Instance.OnSlpitCardPhare1();
            yield return new WaitForSeconds(0.2f);
            CardGameBackgroundManager.Instance.OnSlpitCardPhare2();
        }
    }

    /// <summary>
    /// Showdown data: whether a hand is known, its family name and its ranks, which start empty.
    /// </summary>
    public class RankCardInfo
    {
        public bool have;
        public Model.Poker.FamilyName familyName;
        public List<int> ranks = new List<int>();
    }
}
