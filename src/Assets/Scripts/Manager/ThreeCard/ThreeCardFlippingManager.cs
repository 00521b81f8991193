/*
 * Panel where the player sees their own three cards and flips them against a countdown. Init lays
 * the cards at fixed offsets, sets face sprites from the set for the current game and restarts the
 * countdown coroutine. The flip button sends FlipCard to the hub and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.BaCay;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.ThreeCard
{
    public class ThreeCardFlippingManager : MonoBehaviour
    {
        #region PUBLIC
        public Image Card1;
        public Image Card2;
        public Image Card3;
        public Text TxtTimer;
        public Button BtnFlip;
        #endregion

        #region PRIVATE
        private Coroutine _coShowTimer;
        #endregion
        
        #region MonoBehaviour functions

        private void Start()
        {
            BtnFlip.onClick.AddListener(FlipCard);
        }

        #endregion

        #region PUBLIC FUNCTIONS
        private void FlipCard()
        {
            BSingleton<ThreeCardManager>.Instance.Hub.FlipCard();
            gameObject.SetActive(false);
        }
        public void Init(List<Card> cards, int timer)
        {
            // Fewer than three cards or a hidden first card leaves the panel untouched, timer
            // included.
            if (cards.Count < 3 || cards[0].OrdinalValue < 0) return;
            gameObject.SetActive(true);
            Card1.rectTransform.localPosition = new Vector3(-10, -40, 0);
            Card2.rectTransform.localPosition = new Vector3(0, -40, 0);
            Card3.rectTransform.localPosition = new Vector3(10, -40, 0);
            var cardSprites = (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.BaCay) 
                ? BSingleton<ThreeCardManager>.Instance.CardSprites
                            : BSingleton<ThreeCardManager>.Instance.BaiCaoCardSprites;
            Card1.sprite = cardSprites[cards[0].OrdinalValue];
            Card2.sprite = cardSprites[cards[1].OrdinalValue];
            Card3.sprite = cardSprites[cards[2].OrdinalValue];
            // Stops the previous countdown so two coroutines never write the label at once.
            if(_coShowTimer != null)
                StopCoroutine(_coShowTimer);
            _coShowTimer = StartCoroutine(ShowTimer(timer));
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion

        #region PRIVATE FUNCTIONS

        IEnumerator ShowTimer(int timer)
        {
            // Counts down through 0 inclusive: a timer of 3 shows 3s, 2s, 1s and 0s one second
            // apart and leaves "0s" displayed. Deactivating the object stops the coroutine.
            while (timer >= 0)
            {
                TxtTimer.text = timer + "s";
                yield return new WaitForSeconds(1.0f);
                timer--;
            }
        }
        #endregion
    }
}
