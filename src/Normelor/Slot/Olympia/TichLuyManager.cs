/*
 * Drives a nine-slot accumulation display from AccumulateGameData updates. A higher item count
 * hides that many slot images, either at once on game join or after a flying-angel animation, and
 * the revenue-times-rate result is shown in the two texts. _items holds the count already on
 * screen, and both Reset and ShowUpdateTichLuy compare against it. When Items reaches 9,
 * EffectManager's payout effects run, the countdown and texts are cleared, and coroutines hide the
 * gold angel after 3s and restore all nine images after 6s.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.Olympia {

    public class TichLuyManager : BSingleton<TichLuyManager>
    {
        /// <summary>
        /// IEResetListImage indexes 0 to 8, so this needs at least nine entries; a hidden image at
        /// index i marks slot i+1 as filled.
        /// </summary>
        public GameObject[] ImagesTichLuy;
        public GameObject AngelGold;
        public GameObject CountDown;
        public Text TextRevenue;
        public Text TextResult;
        public GameObject AngelFly;
        /// <summary>
        /// Number of slot images currently hidden; it bounds every loop over ImagesTichLuy except
        /// the full reset.
        /// </summary>
        private int _items;

        private void OnEnable()
        {
            AngelGold.SetActive(true);
            AngelFly.SetActive(false);
            // (-500, -40, 0) is the angel's parked position, restored after each flight.
            AngelFly.transform.localPosition = new Vector3(-500, -40, 0);
        }

        public void Reset()
        {
            TextRevenue.text = string.Empty;
            TextResult.text = string.Empty;
            CountDown.SetActive(false);
            // Only the first _items images were hidden, so only those are shown again before the
            // count clears.
            for (var i = 0; i < _items; i++)
            {
                ImagesTichLuy[i].SetActive(true);
            }

            _items = 0;
        }

        public void ShowUpdateTichLuy(AccumulateGameData accumulateData, bool isJoinGame)
        {
            if (accumulateData.Items > 0) CountDown.SetActive(true);
            if (accumulateData.Items > _items)
            {
                _items = accumulateData.Items;
                // On join the images are hidden at once, with no flight.
                if (!isJoinGame)
                    StartCoroutine(IEAngelfly(_items));
                else
                {
                    for (var i = 0; i < _items; i++)
                    {
                        ImagesTichLuy[i].SetActive(false);
                    }
                }
            }
            else
            {
                // An equal or lower count parks the angel and re-hides the first _items images,
                // using the stored count rather than the new one.
                AngelFly.SetActive(false);
                AngelFly.transform.localPosition = new Vector3(-500, -40, 0);
                for (var i = 0; i < _items; i++)
                {
                    ImagesTichLuy[i].SetActive(false);
                }
            }

            if (accumulateData.Revenue > 0)
            {
                // For example, Revenue 1000 and AccumulateRate 2 give a result of 2000, shown
                // beside the grouped "1000 x 2" breakdown.
                var result = accumulateData.Revenue * accumulateData.AccumulateRate;
                TextRevenue.text = "(" + Utils.NumberGroup(accumulateData.Revenue) + " x " +
                                   accumulateData.AccumulateRate + ")";
                TextResult.text = Utils.NumberGroup(result);
            }

            // 9 is the full meter. Resetting _items to 0 makes the next update count from zero,
            // while the images stay hidden until IEResetListImage runs.
            if (accumulateData.Items != 9) return;
            _items = 0;
            StartCoroutine(EffectManager.Instance.PlayAngelAnim());
            StartCoroutine(IEHideAngelGold());
            StartCoroutine(EffectManager.Instance.Show_Accumulate(accumulateData.TotalPrizeValue));
            StartCoroutine(IEResetListImage());
            CountDownTimer.Instance.Reset();
            CountDown.SetActive(false);
            TextResult.text = string.Empty;
            TextRevenue.text = string.Empty;
        }

        IEnumerator IEAngelfly(int positionId)
        {
            yield return new WaitForSeconds(1f);
            SoundManager.Instance.Sound_Tichluy.Play();
            
            AngelFly.SetActive(true);
            yield return new WaitForSeconds(1);
            // positionId is a 1-based count, so index positionId-1 is the newest filled slot; the
            // 1.5s move matches the wait that follows.
            AngelFly.transform.DOLocalMove(new Vector3(ImagesTichLuy[positionId - 1].transform.localPosition.x,
                ImagesTichLuy[positionId - 1].transform.localPosition.y, 0), 1.5f);
            yield return new WaitForSeconds(1.5f);
            AngelFly.SetActive(false);
            AngelFly.transform.localPosition = new Vector3(-500, -40, 0);
            for (var i = 0; i < positionId; i++)
            {
                ImagesTichLuy[i].SetActive(false);
            }
        }

        public IEnumerator IEHideAngelGold()
        {
            yield return new WaitForSeconds(3f);
            AngelGold.SetActive(false);
        }

        public IEnumerator IEResetListImage()
        {
            // This runs three seconds after IEHideAngelGold hides the gold angel, then brings back
            // all nine images and the angel.
            yield return new WaitForSeconds(6f);
            for (var i = 0; i < 9; i++)
            {
                ImagesTichLuy[i].SetActive(true);
            }

            AngelGold.SetActive(true);
        }
    }
}
