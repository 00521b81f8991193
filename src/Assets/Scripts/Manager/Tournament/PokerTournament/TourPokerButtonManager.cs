/*
 * Shows a player's turn controls from lists it is handed. ShowAction lights the action buttons and
 * binds each one to a hub call, ShowAuto shows pre-select toggles, and DisableButton hides
 * everything. Each Show method turns its own panel on and the other off, so only one of the two is
 * visible. Bet and Raise do not send anything directly: they pass the range, the pot and half the
 * big blind to BettingManager, whose confirm button sends the amount. Auto toggles report through
 * OnCheckAuto, which registers the current choice with the hub.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.Tournament.PokerTournament;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.Manager.Tournament.PokerTournament
{
    public class TourPokerButtonManager : MonoBehaviour
    {
        public GameObject PanelButton;
        public GameObject PanelAuto;
        public Button BtnAllin;
        public Button BtnBet;
        public Button BtnRaise;
        public Button BtnConfirm;
        public Button BtnCall;
        public Button BtnCheck;
        public Button BtnFold;
        public Button BtnFlipCard;
        public Toggle TgCall;
        public Toggle TgCheck;
        public Toggle TgFold;
        public Text TxtCall;
        public Text TxtCallAuto;
        public TourPokerBettingManager BettingManager;
        /// <summary>
        /// The flip button hides itself after sending once. All three toggles share one handler,
        /// which rereads every toggle, so it does not matter which one fired.
        /// </summary>
        private void Start()
        {
            BtnFlipCard.onClick.AddListener(() =>
            {
                TourPokerManager.Instance.Hub.FlipCards();
                BtnFlipCard.gameObject.SetActive(false);
            });
            TgCall.onValueChanged.AddListener(delegate { OnCheckAuto(); });
            TgCheck.onValueChanged.AddListener(delegate { OnCheckAuto(); });
            TgFold.onValueChanged.AddListener(delegate { OnCheckAuto(); });
        }
        /// <summary>
        /// Also closes BettingManager, so an open bet panel goes away along with the buttons.
        /// </summary>
        public void DisableButton()
        {
            Utils.Disable(BtnAllin);
            Utils.Disable(BtnRaise);
            Utils.Disable(BtnBet);
            BtnConfirm.gameObject.SetActive(false);
            BettingManager.gameObject.SetActive(false);
            BtnFlipCard.gameObject.SetActive(false);
            Utils.Disable(BtnCall);
            Utils.Disable(BtnCheck);
            Utils.Disable(BtnFold);
            TxtCall.gameObject.SetActive(false);
            PanelButton.SetActive(false);
        }
        /// <summary>
        /// Setting a Toggle's isOn raises its onValueChanged when the value changes, so this method
        /// can itself trigger OnCheckAuto and a RegisterAuto call. Only the toggle matching
        /// currentAuto is switched on, and the Call entry also supplies the amount shown beside it.
        /// </summary>
        public void ShowAuto(PokerAutoDetail[] autos, PokerAuto currentAuto)
        {
            PanelAuto.SetActive(true);
            PanelButton.SetActive(false);
            foreach (var t in autos)
            {
                switch (t.Action)
                {
                    case PokerAuto.Call:
                        TgCall.gameObject.SetActive(t.Valid);
                        TgCall.isOn = currentAuto == PokerAuto.Call;
                        TxtCallAuto.text = t.Value.NumberGroup();
                        break;
                    case PokerAuto.Check:
                        TgCheck.isOn = currentAuto == PokerAuto.Check;
                        TgCheck.gameObject.SetActive(t.Valid);
                        break;
                    case PokerAuto.Fold:
                        TgFold.isOn = currentAuto == PokerAuto.Fold;
                        TgFold.gameObject.SetActive(t.Valid);
                        break;
                }
            }
        }
        /// <summary>
        /// Sends one RegisterAuto for each toggle that is on, in Check, Call, Fold order, and sends
        /// None only when all three are off.
        /// </summary>
        private void OnCheckAuto()
        {
            if (TgCheck.isOn)
            {
                TourPokerManager.Instance.Hub.RegisterAuto(PokerAuto.Check);
            }
            if (TgCall.isOn)
            {
                TourPokerManager.Instance.Hub.RegisterAuto(PokerAuto.Call);
            }
            if (TgFold.isOn)
            {
                TourPokerManager.Instance.Hub.RegisterAuto(PokerAuto.Fold);
            }
            if (!TgCheck.isOn && !TgCall.isOn && !TgFold.isOn)
            {
                TourPokerManager.Instance.Hub.RegisterAuto(PokerAuto.None);
            }
        }
        /// <summary>
        /// Whether Bet, Raise, Check and Call are visible depends on the order of entries. Check
        /// shows Bet and hides Call and Raise, while Call shows Raise and hides Check and Bet, so a
        /// later entry can undo an earlier one. min, max and curAction are copied inside the loop
        /// so each listener keeps its own entry's values.
        /// </summary>
        public void ShowAction(List<PokerActionDetail> actions)
        {
            PanelButton.SetActive(true);
            PanelAuto.SetActive(false);
            foreach (var t in actions)
            {
                var min = t.Min;
                var max = t.Max;
                var curAction = t.Action;
                switch (t.Action)
                {
                    case PokerActions.Bet:
                        BtnBet.gameObject.SetActive(true);
                        BtnRaise.gameObject.SetActive(false);
                        Utils.Enable(BtnBet);
                        Utils.ClickListener(BtnBet, () =>
                        {
                            // A min of zero or below leaves the button visible and does nothing.
                            // BigBlind / 2 becomes the panel's _minBet, so amounts snap to
                            // multiples of 2 * (BigBlind / 2), which equals the big blind when it
                            // is even.
                            if (min > 0)
                            {
                                BtnBet.gameObject.SetActive(false);
                                BettingManager.Init(TourPokerManager.Instance.Session.BigBlind / 2, min, max,
                                    TourPokerManager.Instance.Session.GamePot, curAction);
                            }
                        });
                        break;
                    case PokerActions.Raise:
                        BtnRaise.gameObject.SetActive(true);
                        BtnBet.gameObject.SetActive(false);
                        Utils.Enable(BtnRaise);
                        Utils.ClickListener(BtnRaise, () =>
                        {
                            if (min > 0)
                            {
                                BtnRaise.gameObject.SetActive(false);
                                BettingManager.Init(TourPokerManager.Instance.Session.BigBlind / 2, min, max,
                                    TourPokerManager.Instance.Session.GamePot, curAction);
                            }
                        });
                        break;
                    case PokerActions.Flip:
                        // Flip replaces the whole action panel with the single flip button.
                        PanelButton.SetActive(false);
                        BtnFlipCard.gameObject.SetActive(true);
                        break;
                    case PokerActions.AllIn:
                        BtnAllin.gameObject.SetActive(true);
                        Utils.Enable(BtnAllin);
                        Utils.ClickListener(BtnAllin, () =>
                        {
                            // All-in sends the entry's min as the amount, and so do Check, Call
                            // and Fold below.
                            TourPokerManager.Instance.Hub.Bet(min, PokerActions.AllIn);
                        });
                        break;
                    case PokerActions.Check:
                        BtnCheck.gameObject.SetActive(true);
                        BtnCall.gameObject.SetActive(false);
                        BtnRaise.gameObject.SetActive(false);
                        BtnBet.gameObject.SetActive(true);
                        Utils.Enable(BtnCheck);
                        Utils.ClickListener(BtnCheck, () =>
                        {
                            TourPokerManager.Instance.Hub.Bet(min, PokerActions.Check);
                        });
                        break;
                    case PokerActions.Call:
                        BtnCheck.gameObject.SetActive(false);
                        BtnRaise.gameObject.SetActive(true);
                        BtnBet.gameObject.SetActive(false);
                        BtnCall.gameObject.SetActive(true);
                        Utils.Enable(BtnCall);
                        TxtCall.gameObject.SetActive(true);
                        // The call amount shown is the entry's Min, the same value the Call button
                        // sends.
                        TxtCall.text = t.Min.NumberGroup();
                        Utils.ClickListener(BtnCall, () =>
                        {
                            TourPokerManager.Instance.Hub.Bet(min, PokerActions.Call);
                        });
                        break;
                    case PokerActions.Fold:
                        Utils.Enable(BtnFold);
                        Utils.ClickListener(BtnFold, () =>
                        {
                            TourPokerManager.Instance.Hub.Bet(min, PokerActions.Fold);
                        });
                        break;
                }
            }
        }
    }
}
