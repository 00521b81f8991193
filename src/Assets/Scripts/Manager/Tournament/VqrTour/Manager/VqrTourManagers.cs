/*
 * Runs the Vqr tournament's reels, bonus picks and win effects. StartSpin clears the slots and
 * loops, refreshing the columns until GetData has delivered slots and SpinTime has passed.
 * SpinDone then sets the item images and calls the view manager's OnSpinDone. The bonus manager
 * sends picks to the hub; after a final result it waits two seconds, writes the result into the
 * game state and resumes the earlier game.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Tournament.HangvangTour;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.VqrTour.Manager
{
    /// <summary>
    /// The Vqr tournament's reels: they turn from the spin until the server's slots arrive and the
    /// least spin time has passed, then show the slots and tell the view manager the spin is done.
    /// </summary>
    public class VqrTourSpinManager : BSingleton<VqrTourSpinManager>
    {
        public Sprite[] ListSprite = new Sprite[7];
        public Image[] ListItem;
        public VqrTourSpinColumnScript[] ListColumn;
        public float SpinTime = 1.5f;
        /// <summary>
        /// Starts true, so nothing counts as spinning before the first StartSpin.
        /// </summary>
        public bool IsSpinDone = true;
        private List<int> _slots;
        private IEnumerator _coroutine;

        public void StartSpin()
        {
            IsSpinDone = false;
            // Clearing the slots holds the loop open; slots left from the last spin would end it
            // at SpinTime with old images.
            _slots = null;
            _coroutine = IESpin();
            StartCoroutine(_coroutine);
        }

        public void GetData(List<int> listSlot)
        {
            _slots = listSlot;
        }

        private IEnumerator IESpin()
        {
            var end = Time.time + SpinTime;
            // Both conditions must clear to stop. Slots that arrive at 0.4 s still spin until 1.5
            // s, and slots that arrive at 3 s stop the reels at 3 s.
            while (_slots == null || Time.time < end)
            {
                foreach (var column in ListColumn ?? new VqrTourSpinColumnScript[0])
                {
                    column.ResetIcon_SecondaryObj();
                }
                yield return null;
            }
            SpinDone();
        }

        /// <summary>
        /// Stops the loop without SpinDone, so the images stay as they are and the view manager is
        /// not told.
        /// </summary>
        public void ForceStopSpin()
        {
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
            IsSpinDone = true;
        }

        private void SpinDone()
        {
            IsSpinDone = true;
            for (int i = 0; ListItem != null && i < ListItem.Length && i < _slots.Count; i++)
            {
                // Slot values are read as one-based, so slot 1 uses ListSprite[0]. The index
                // passes through GetSafeIndex with the sprite array's bounds.
                ListItem[i].sprite = ListSprite[(_slots[i] - 1).GetSafeIndex(0, ListSprite.Length - 1)];
            }
            SlotManager<TourVqrManager>.Instance.Views.OnSpinDone();
        }
    }

    /// <summary>
    /// The Vqr bonus game: the player picks items, one server step each, or plays all that are left.
    /// </summary>
    public class VqrTourBonusManager : BSingleton<VqrTourBonusManager>
    {
        public Button[] ListButton;
        public Button BtnPlayAll;
        public TextNumberHelper TxtBonusPrize;
        public int CurrentTurn;

        private void Start()
        {
            for (int i = 0; ListButton != null && i < ListButton.Length; i++)
            {
                // Copied in each pass, so every closure keeps its own one-based number: button 0
                // sends item 1.
                var item = i + 1;
                ListButton[i].ClickListener(() => PickItem(item));
            }
            if (BtnPlayAll != null)
            {
                BtnPlayAll.ClickListener(() => SlotManager<TourVqrManager>.Instance.Hub.PlayBonusAll());
            }
        }

        public void PickItem(int item)
        {
            // The button is disabled before the request, so the same item is not sent twice.
            ListButton[item - 1].interactable = false;
            SlotManager<TourVqrManager>.Instance.Hub.PlayBonus(item);
        }

        public void ShowResultButton(ResultBonusModel result)
        {
            TxtBonusPrize.StartIncreaseTo(result.ResultBonus.SpinData.PrizeValue);
            // While the result still marks a bonus, picking goes on. EndBonus runs only once
            // IsBonus is false.
            if (!result.ResultBonus.SpinData.IsBonus)
            {
                StartCoroutine(EndBonus(result));
            }
        }

        public IEnumerator HideWhenPlayAll(ResultBonusModel result)
        {
            foreach (var button in ListButton ?? new Button[0])
            {
                button.interactable = false;
            }
            TxtBonusPrize.StartIncreaseTo(result.ResultBonus.SpinData.PrizeValue);
            yield return EndBonus(result);
        }

        private IEnumerator EndBonus(ResultBonusModel result)
        {
            yield return new WaitForSeconds(2f);
            var views = SlotManager<TourVqrManager>.Instance.Views;
            SlotManager<TourVqrManager>.Instance.GamePlayer = result.ResultBonus;
            views.container.TxtWin.text = result.ResultBonus.TotalScore.NumberGroup();
            views.container.TxtNormelorNumber.StartIncreaseTo(result.ResultBonus.Balance);
            CurrentTurn = 0;
            views.CanPlayBonus = false;
            views.bonusGameView.Hide();
            SlotManager<TourVqrManager>.Instance.ResumeLastGame();
        }
    }

    /// <summary>The Vqr tournament's win effects: the big win ("trúng lớn") and the jackpot ("nổ hũ").</summary>
    public class VqrTourEffectManager : MonoBehaviour
    {
        public GameObject EffectTrungLon;
        public GameObject EffectNoQuy;

        public IEnumerator Show_Trung_Lon()
        {
            return ShowFor(EffectTrungLon, 4f);
        }

        public IEnumerator Show_No_Quy()
        {
            return ShowFor(EffectNoQuy, 5f);
        }

        public void Hide_Trung_Lon()
        {
            if (EffectTrungLon != null) EffectTrungLon.SetActive(false);
        }

        public void Hide_No_Quy()
        {
            if (EffectNoQuy != null) EffectNoQuy.SetActive(false);
        }

        /// <summary>
        /// A missing effect ends the coroutine at once. Otherwise the effect shows for time seconds
        /// (4 for EffectTrungLon, 5 for EffectNoQuy), then hides.
        /// </summary>
        private IEnumerator ShowFor(GameObject effect, float time)
        {
            if (effect == null) yield break;
            effect.SetActive(true);
            yield return new WaitForSeconds(time);
            effect.SetActive(false);
        }
    }
}
