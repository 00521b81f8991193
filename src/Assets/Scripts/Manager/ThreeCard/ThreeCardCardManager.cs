/*
 * Shows one player's three cards and their score badge. The FlipCards coroutine turns face-down
 * cards edge-on over 0.5s, then swaps in face sprites from the set for the current game. It then
 * turns them flat over another 0.5s, keeping a fan tilt of +10, 0 and -10 degrees. A caller that
 * yields on it waits the full second. ShowScore picks a rank sprite from SpRanks by game, score
 * and rank.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.BaCay;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.ThreeCard
{
    public class ThreeCardCardManager : MonoBehaviour
    {
        #region PUBLIC
        public Image Card1;
        public Image Card2;
        public Image Card3;
        public Image ImgRank;
        public List<Sprite> SpRanks;
        #endregion
        
        #region MonoBehaviour functions

        #endregion

        #region PUBLIC FUNCTIONS

        public IEnumerator FlipCards(List<Card> cards)
        {
            ImgRank.gameObject.SetActive(false);
            // A negative ordinal on the first card marks a hand that is not shown, so the
            // coroutine exits before touching sprites and the rank badge stays hidden.
            if(cards[0].OrdinalValue < 0) yield break;
            Card1.sprite = BSingleton<ThreeCardManager>.Instance.CardHide;
            Card2.sprite = BSingleton<ThreeCardManager>.Instance.CardHide;
            Card3.sprite = BSingleton<ThreeCardManager>.Instance.CardHide;
            Card1.transform.localEulerAngles = new Vector3(0,-180, 10);
            Card2.transform.localEulerAngles = new Vector3(0,-180, 0);
            Card3.transform.localEulerAngles = new Vector3(0,-180, -10);

            Card1.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, -90, 10)), 0.5f);
            Card2.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, -90, 0)), 0.5f);
            // Only the third tween is awaited; all three use the same duration, so the other two
            // finish together with it.
            yield return Card3.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, -90, -10)), 0.5f).WaitForCompletion();

            // The chosen list is indexed directly by OrdinalValue, so it must hold a sprite for
            // every ordinal the cards can carry.
            var cardSprites = (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.BaCay)
                                  ? BSingleton<ThreeCardManager>.Instance.CardSprites
                                  : BSingleton<ThreeCardManager>.Instance.BaiCaoCardSprites;
            Card1.sprite = cardSprites[cards[0].OrdinalValue];
            Card2.sprite = cardSprites[cards[1].OrdinalValue];
            Card3.sprite = cardSprites[cards[2].OrdinalValue];

            Card1.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 0, 10)), 0.5f);
            Card2.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 0, 0)), 0.5f);
            yield return Card3.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 0, -10)), 0.5f).WaitForCompletion();
        }

        public void ShowScore(int score, BaCayRank rank)
        {
            if (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.BaCay)
            {
                // In BaCay, scores under 10 use SpRanks[score - 1], e.g. 7 gives SpRanks[6].
                // Higher scores use index 9, or index 10 when the rank is MUOI_AT_RO.
                if (score < 10)
                {
                    ImgRank.sprite = SpRanks[score - 1];
                }
                else
                {
                    ImgRank.sprite = rank != BaCayRank.MUOI_AT_RO
                        ? SpRanks[9] //BA CAY
                        : SpRanks[10]; //AT
                }
            }
            else
            {
                // In the other game, score 0 is special: MUOI_AT_RO uses index 11 and any other
                // rank uses 12, while a nonzero score uses score - 1.
                if (score == 0)
                    ImgRank.sprite = rank != BaCayRank.MUOI_AT_RO
                        ? SpRanks[12]
                        : SpRanks[11];
                else
                    ImgRank.sprite = SpRanks[score - 1];
            }
            
            // Resizes the image to the chosen sprite's own size before showing it.
            ImgRank.SetNativeSize();
            ImgRank.gameObject.SetActive(true);
        }

        #endregion

        #region PRIVATE FUNCTIONS
        #endregion
    }
}
