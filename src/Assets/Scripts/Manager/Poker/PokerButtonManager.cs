/*
 * Drives the poker action bar from server-provided lists. ShowAction shows and wires the bet,
 * raise, call, check, fold, all-in and flip buttons for the player's turn, while ShowAuto shows
 * the pre-select toggles. The two modes switch between PanelButton and PanelAuto. Most clicks send
 * their action straight through the hub; bet and raise instead open PokerBettingManager so the
 * amount is chosen there. DisableButton turns the whole bar off.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.Poker;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Poker
{
    public class PokerButtonManager : MonoBehaviour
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
        public PokerBettingManager BettingManager;



        private void Start()
        {
            // Sends the flip request, then hides the button so it can't be pressed again.
            BtnFlipCard.onClick.AddListener(() =>
            {
                BSingleton<PokerManager>.Instance.Hub.FlipCards();
                BtnFlipCard.gameObject.SetActive(false);
            });

            // All three toggles share one handler, which re-sends the whole auto choice on any
            // change.
            TgCall.onValueChanged.AddListener(a => OnCheckAuto());
            TgCheck.onValueChanged.AddListener(a => OnCheckAuto());
            TgFold.onValueChanged.AddListener(a => OnCheckAuto());
        }

        /// <summary>
        /// Hides or disables every control, including the betting slider panel, so nothing can be
        /// sent until the next ShowAction or ShowAuto.
        /// </summary>
        public void DisableButton()
        {
            BtnAllin.Disable();
            BtnRaise.Disable();
            BtnBet.Disable();
            BtnConfirm.gameObject.SetActive(false);
            BettingManager.gameObject.SetActive(false);
            BtnFlipCard.gameObject.SetActive(false);
            BtnCall.Disable();
            BtnCheck.Disable();
            BtnFold.Disable();
            TxtCall.gameObject.SetActive(false);
            PanelButton.SetActive(false);
        }

        /// <summary>
        /// Each detail's Valid flag decides whether its toggle is shown, and only the toggle
        /// matching currentAuto is switched on. Setting isOn on a Unity Toggle raises
        /// onValueChanged when the value changes, so this can call OnCheckAuto and register the
        /// choice with the hub again.
        /// </summary>
        public void ShowAuto(PokerAutoDetail[] autos,PokerAuto currentAuto)
        {
            PanelAuto.SetActive(true);
            PanelButton.SetActive(false);
            foreach (var autoDetail in autos)
            {
                switch (autoDetail.Action)
                {
                    case PokerAuto.Call:
                        TgCall.gameObject.SetActive(autoDetail.Valid);
                        TgCall.isOn = currentAuto == PokerAuto.Call;
                        // Shows the amount a call would cost next to the call toggle.
                        TxtCallAuto.text = autoDetail.Value.NumberGroup();
                        break;

                    case PokerAuto.Check:
                        TgCheck.isOn = currentAuto == PokerAuto.Check;
                        TgCheck.gameObject.SetActive(autoDetail.Valid);
                        break;

                    case PokerAuto.Fold:
                        TgFold.isOn = currentAuto == PokerAuto.Fold;
                        TgFold.gameObject.SetActive(autoDetail.Valid);                        
                        break;
                }
            }
        }

        /// <summary>
        /// Each toggle that is on is registered, in the order check, call, fold; None is registered
        /// only when all three are off.
        /// </summary>
        private void OnCheckAuto()
        {
            if (TgCheck.isOn)
                BSingleton<PokerManager>.Instance.Hub.RegisterAuto(PokerAuto.Check);
            if (TgCall.isOn)
                BSingleton<PokerManager>.Instance.Hub.RegisterAuto(PokerAuto.Call);
            if (TgFold.isOn)
                BSingleton<PokerManager>.Instance.Hub.RegisterAuto(PokerAuto.Fold);
            if (!TgCheck.isOn && !TgCall.isOn && !TgFold.isOn)
                BSingleton<PokerManager>.Instance.Hub.RegisterAuto(PokerAuto.None);
        }

        /// <summary>
        /// Actions are handled in list order, and some cases change buttons that other cases set.
        /// Check shows Bet and hides Raise, while Call hides Bet and Check and shows Raise, so the
        /// final layout depends on which entries are present.
        /// </summary>
        public void ShowAction(List<PokerActionDetail> actions)
        {
            PanelButton.SetActive(true);
            PanelAuto.SetActive(false);

            foreach (var actionDetail in actions)
            {
                // Copied per iteration so each click lambda keeps this action's own amounts.
                var min = actionDetail.Min;
                var max = actionDetail.Max;
                var curAction = actionDetail.Action;
                switch (actionDetail.Action)
                {
                    case PokerActions.Bet:
                        BtnBet.gameObject.SetActive(true);
                        BtnRaise.gameObject.SetActive(false);
                        BtnBet.Enable();
                        BtnBet.ClickListener(() =>
                        {
                            // A zero minimum leaves the click with no effect. Otherwise the button
                            // hides itself and the slider opens, using the session's MinBet as
                            // step base and the current pot for the presets.
                            if (min > 0)
                            {
                                BtnBet.gameObject.SetActive(false);
                                BettingManager.Init(BSingleton<PokerManager>.Instance.Session.MinBet, min, max,
                                    BSingleton<PokerManager>.Instance.CurrentPot, curAction);
                            }
                        });
                        break;

                    case PokerActions.Raise:
                        BtnRaise.gameObject.SetActive(true);
                        BtnBet.gameObject.SetActive(false);
                        BtnRaise.Enable();
                        BtnRaise.ClickListener(() =>
                        {
                            if (min > 0)
                            {
                                BtnRaise.gameObject.SetActive(false);
                                BettingManager.Init(BSingleton<PokerManager>.Instance.Session.MinBet, min, max,
                                    BSingleton<PokerManager>.Instance.CurrentPot, curAction);
                            }
                        });
                        break;

                    case PokerActions.Flip:
                        // Flip takes over the bar: the normal buttons are hidden and only the flip
                        // button remains.
                        PanelButton.SetActive(false);
                        BtnFlipCard.gameObject.SetActive(true);
                        break;

                    case PokerActions.AllIn:
                        BtnAllin.gameObject.SetActive(true);
                        BtnAllin.Enable();
                        BtnAllin.ClickListener(() =>
                        {
                            // All-in sends min as its amount, with no slider.
                            BSingleton<PokerManager>.Instance.Hub.Bet(min, PokerActions.AllIn);
                        });
                        break;

                    case PokerActions.Check:
                        BtnCheck.gameObject.SetActive(true);
                        BtnCall.gameObject.SetActive(false);
                        BtnRaise.gameObject.SetActive(false);
                        BtnBet.gameObject.SetActive(true);
                        BtnCheck.Enable();
                        BtnCheck.ClickListener(() =>
                        {
                            BSingleton<PokerManager>.Instance.Hub.Bet(min, PokerActions.Check);
                        });
                        break;

                    case PokerActions.Call:
                        BtnCheck.gameObject.SetActive(false);
                        BtnRaise.gameObject.SetActive(true);
                        BtnBet.gameObject.SetActive(false);
                        BtnCall.gameObject.SetActive(true);
                        BtnCall.Enable();
                        TxtCall.gameObject.SetActive(true);
                        // Shows the call cost taken from the action's Min.
                        TxtCall.text = actionDetail.Min.NumberGroup();
                        BtnCall.ClickListener(() =>
                        {
                            BSingleton<PokerManager>.Instance.Hub.Bet(min, PokerActions.Call);
                        });
                        break;

                    case PokerActions.Fold:
                        BtnFold.Enable();
                        BtnFold.ClickListener(() =>
                        {
                            // Fold also passes min, since the hub's Bet call takes an amount for
                            // every action.
                            BSingleton<PokerManager>.Instance.Hub.Bet(min, PokerActions.Fold);
                        });
                        break;
                }
            }
        }
    }
}
