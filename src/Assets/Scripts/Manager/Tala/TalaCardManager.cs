/*
 * Drives the local Tala hand of ten card slots and animates cards moving between the hand, the
 * other players and the table. The slots are collected once on Awake and reused. InitCard hides
 * and lays them out, and ShowMyPlayerCards or SortingCard then fill the first N slots from a card
 * list by ordinal value. ShowHaBai, KyGui and FightCard find slots by matching that stored Value,
 * so they only see cards written by an earlier fill, and they fly a pooled image from GetCardHide
 * across PanelGame with DOTween. Sprites, the shared panel and player refreshes come from the
 * TalaNewManager singleton.
 */
using Assets.Scripts.Manager.Tala.Card;
using Assets.Scripts.Model.Tala;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tala
{
    public class TalaCardManager : MonoBehaviour
    {
        /// <summary>
        /// Index i holds child "Card(i+1)", so list order is the left-to-right order of the hand.
        /// </summary>
        private List<TalaMyCard> _playerCards;
        private void Awake()
        {
            GetUi();
        }
        private void GetUi()
        {
            _playerCards = new List<TalaMyCard>();
            for (int i = 0; i < 10; i++)
            {
                // Each child Card1 to Card10 must exist and carry a TalaMyCard, or this line
                // throws during Awake.
                _playerCards.Add(transform.FindChild("Card" + (i + 1)).GetComponent<TalaMyCard>());
            }
        }
        public void InitCard()
        {
            for (int i = 0; i < _playerCards.Count; i++)
            {
                // Every slot is hidden first, so a later fill of fewer cards leaves the remaining
                // slots hidden.
                _playerCards[i].gameObject.SetActive(false);
                _playerCards[i].Init();
                // Slots sit 72 units apart starting at x = -326, so slot 0 is at -326 and slot 9
                // at -326 + 9 * 72 = 322; y keeps its current value.
                _playerCards[i].transform.localPosition = new Vector3(-326 + i * 72, _playerCards[i].transform.localPosition.y);
            }
        }
        public void StatusCard()
        {
            for (int i = 0; i < _playerCards.Count; i++)
            {
                _playerCards[i].Init();
                _playerCards[i].Status();
            }
        }
        /// <summary>
        /// Shows count face-down cards and needs count of at most 10. Value -1 matches no ordinal,
        /// so the value lookups in ShowHaBai, KyGui and FightCard pass over these slots.
        /// </summary>
        public void ShowMyPlayerCardHide(int count)
        {
            for (int i = 0; i < count; i++)
            {
                _playerCards[i].gameObject.SetActive(true);
                _playerCards[i].Value = -1;
                _playerCards[i].GetComponent<Image>().sprite = BSingleton<TalaNewManager>.Instance.CardHide;
            }
        }
        public void ShowMyPlayerCards(List<TalaCard> cards, bool isMyPlayer)
        {
            // The reset comes before the fill so no card from a previous hand stays visible; a
            // list longer than ten throws out of range.
            InitCard();
            foreach (TalaMyCard card in _playerCards)
            {
                // Only the local player's hand is clickable.
                card.BtnCard.interactable = isMyPlayer;
            }
            for (int i = 0; i < cards.Count; i++)
            {
                _playerCards[i].gameObject.SetActive(true);
                _playerCards[i].Value = cards[i].OrdinalValue;
                _playerCards[i].IsBaiAn = cards[i].IsBaiAn;
                _playerCards[i].Status();
                _playerCards[i].GetComponent<Image>().sprite = BSingleton<TalaNewManager>.Instance.CardSprites[cards[i].OrdinalValue];
            }
        }
        /// <summary>
        /// For each card of the phom, every slot holding the same value is swapped for a pooled
        /// image at the same screen position and then hidden. The images go into objs, which the
        /// caller keeps and clears.
        /// </summary>
        public void ShowHaBai(TalaModel phom, List<GameObject> objs)
        {
            for (int i = 0; i < phom.Cards.Count; i++)
            {

                foreach (TalaMyCard card in _playerCards)
                {
                    if (phom.Cards[i].OrdinalValue == card.Value)
                    {
                        GameObject temp = BSingleton<TalaNewManager>.Instance.GetCardHide();
                        Transform rect = temp.transform;
                        rect.SetParent(BSingleton<TalaNewManager>.Instance.PanelGame.transform);
                        temp.GetComponent<Image>().sprite = BSingleton<TalaNewManager>.Instance.CardSprites[card.Value];
                        rect.position = (card.transform).position;
                        rect.localScale = new Vector3(1f, 1f, 1f);
                        temp.SetActive(true);
                        objs.Add(temp);
                        card.gameObject.SetActive(false);
                    }

                }
            }
        }
        /// <summary>
        /// Moves the caller's obj from the first slot holding baigui to pos over 0.3s. If no slot
        /// matches, the coroutine ends and obj is left untouched.
        /// </summary>
        public IEnumerator KyGui(int baigui, Vector3 pos, GameObject obj)
        {
            foreach (TalaMyCard card in _playerCards)
            {
                if (card.Value == baigui)
                {
                    Transform rect = obj.transform;
                    rect.SetParent(BSingleton<TalaNewManager>.Instance.PanelGame.transform);
                    obj.GetComponent<Image>().sprite = BSingleton<TalaNewManager>.Instance.CardSprites[baigui];
                    rect.position = (card.transform).position;
                    rect.localScale = new Vector3(0.8f, 0.8f, 1f);
                    card.gameObject.SetActive(false);
                    yield return rect.DOMove(pos, 0.3f).WaitForCompletion();
                    break;
                }
            }
        }
        /// <summary>
        /// The slot is hidden and players are remapped before the 0.2s flight. The discard piles
        /// are remapped only after the card lands and the temporary image is hidden.
        /// </summary>
        public IEnumerator FightCard(int cardOrd, TalaGameSession session, Vector3 pos)
        {
            foreach (TalaMyCard card in _playerCards)
            {
                if (cardOrd == card.Value)
                {
                    GameObject temp = BSingleton<TalaNewManager>.Instance.GetCardHide();
                    temp.SetActive(true);
                    Transform rect = temp.transform;
                    rect.SetParent(BSingleton<TalaNewManager>.Instance.PanelGame.transform);
                    temp.GetComponent<Image>().sprite = BSingleton<TalaNewManager>.Instance.CardSprites[cardOrd];
                    rect.position = (card.transform).position;
                    rect.localScale = new Vector3(0.8f, 0.8f, 1f);
                    card.gameObject.SetActive(false);
                    BSingleton<TalaNewManager>.Instance.MappingPlayer(session.Players);
                    yield return rect.DOMove(pos, 0.2f).WaitForCompletion();
                    temp.SetActive(false);
                    BSingleton<TalaNewManager>.Instance.MappingBaiRac(session.Players);
                    break;
                }
            }
        }
        /// <summary>
        /// No slot lookup is made here, because another player's card never sits in this hand; the
        /// image flies from one point to the other at scale 0.6.
        /// </summary>
        public IEnumerator OtherPlayerFightCard(int cardOrd, Vector3 from, Vector3 to)
        {
            GameObject temp = BSingleton<TalaNewManager>.Instance.GetCardHide();
            temp.SetActive(true);
            Transform rect = temp.transform;
            rect.SetParent(BSingleton<TalaNewManager>.Instance.PanelGame.transform);
            temp.GetComponent<Image>().sprite = BSingleton<TalaNewManager>.Instance.CardSprites[cardOrd];
            rect.localScale = new Vector3(0.6f, 0.6f, 1f);
            rect.position = from;
            yield return rect.DOMove(to, 0.2f).WaitForCompletion();
            temp.SetActive(false);
        }
        /// <summary>
        /// Fills slots as ShowMyPlayerCards does, but leaves the sprite to the flip coroutine. The
        /// flips start 0.01s apart, so they run as a staggered wave. BtnSort is re-enabled once all
        /// flips have started, which is before they finish, since each flip takes 0.3s.
        /// </summary>
        public IEnumerator SortingCard(List<TalaCard> cards)
        {
            InitCard();
            foreach (TalaMyCard card in _playerCards)
            {
                card.BtnCard.interactable = true;
            }
            for (int i = 0; i < cards.Count; i++)
            {
                _playerCards[i].gameObject.SetActive(true);
                _playerCards[i].Value = cards[i].OrdinalValue;
                _playerCards[i].IsBaiAn = cards[i].IsBaiAn;
                _playerCards[i].Status();
                StartCoroutine(IeMoveToNReverse(cards[i].OrdinalValue, i));
                yield return new WaitForSeconds(0.01f);
            }
            Utils.Enable(BSingleton<TalaNewManager>.Instance.BtnSort);
        }
        public IEnumerator IeBocBai(TalaGameSession session, long accountId)
        {
            // Draw animation: a card back appears at ObjTakeCard and waits 0.2s before flying.
            GameObject obj = BSingleton<TalaNewManager>.Instance.GetCardHide();
            Transform objTranform = obj.transform;
            objTranform.SetParent(BSingleton<TalaNewManager>.Instance.PanelGame.transform);
            obj.GetComponent<Image>().sprite = BSingleton<TalaNewManager>.Instance.CardHide;
            objTranform.position = BSingleton<TalaNewManager>.Instance.ObjTakeCard.transform.position;
            objTranform.localScale = new Vector3(0.6f, 0.6f, 1f);
            obj.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            // For the local account the target is slot HandCards.Count - 1. For example, a hand
            // count of 10 sends the card to slot 9, the last one.
            if (accountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID)
            {
                (obj.transform).DOMove(_playerCards[session.Players[accountId].HandCards.Count - 1].transform.position, 0.2f);
                (obj.transform).DOScale(new Vector3(0.9f, 0.9f, 1f), 0.2f);
            }
            else
            {

                // For other players the card flies to that player's card-count position and
                // shrinks to 0.5.
                objTranform.DOMove(
                BSingleton<TalaNewManager>.Instance.PlayerManagers.Find(x => x.AccountId == accountId).GetPosCardCount(), 0.2f);
                objTranform.DOScale(new Vector3(0.5f, 0.5f, 1f), 0.2f);
            }
            // The move and scale tweens above are not awaited, so this 0.2s wait matches their
            // duration before the image is hidden.
            yield return new WaitForSeconds(0.2f);
            obj.SetActive(false);
            if (session != null)
            {
                BSingleton<TalaNewManager>.Instance.MappingPlayer(session.Players);
            }
        }
        /// <summary>
        /// Flips a slot in two 0.15s halves and keeps its existing Z tilt. It shows the back, turns
        /// the card edge-on at 90° on Y, swaps in the face sprite while it is invisible, then turns
        /// it back to 0°.
        /// </summary>
        public IEnumerator IeMoveToNReverse(int value, int pos)
        {
            Image imgCard = _playerCards[pos].GetComponent<Image>();
            Vector3 rotation = imgCard.rectTransform.eulerAngles;
            imgCard.sprite = BSingleton<TalaNewManager>.Instance.CardHide;
            yield return imgCard.rectTransform
                .DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 90, rotation.z)), 0.15f).WaitForCompletion();
            imgCard.sprite = BSingleton<TalaNewManager>.Instance.CardSprites[value];
            yield return imgCard.rectTransform
                .DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 0, rotation.z)), 0.15f).WaitForCompletion();
        }
    }
}
