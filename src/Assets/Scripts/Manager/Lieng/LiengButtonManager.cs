/*
 * Drives the Lieng action bar, where the server-allowed actions become enabled buttons or
 * auto-action toggles. DisableButton hides both panels and the raise slider and disables every
 * button. ShowAction opens the button panel and enables and wires only the allowed actions, baking
 * the turn's bet amounts into click handlers. ShowAuto shows the auto toggles instead. Clicks send
 * bets through LiengManager.Instance.Hub or open LiengBettingManager for raises. ShowAction only
 * enables buttons, so buttons from an earlier turn stay enabled unless DisableButton runs first.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Model.Lieng;
using System.Collections.Generic;

namespace Assets.Scripts.Manager.Lieng {
    public class LiengButtonManager : MonoBehaviour {
        public Button BtnRaise;
        public Button BtnAllIn;
        public Button BtnCall;
        public Button BtnFold;
        public Button BtnCeded;
        public GameObject PanelButton;
        public GameObject PanelAuto;
        public Text TxtCall;
        public Text TxtCallAuto;
        public Text TxtAction;
        public Image ImgCall;
        public Toggle TgCall;
        public Toggle TgFold;
        public LiengBettingManager LiengBetting;

        /// <summary>
        /// Cede and fold always send amount 0 with a fixed action, so they are wired once here.
        /// Both toggles share one handler that re-reads both states.
        /// </summary>
        void Start() {
            BtnCeded.onClick.AddListener(() => {
                LiengManager.Instance.Hub.Bet(0, LiengActionName.TRANSFER_OWNER);
            });
            BtnFold.onClick.AddListener(() => {
                LiengManager.Instance.Hub.Bet(0, LiengActionName.DOWN_GAME);
            });
            TgCall.onValueChanged.AddListener((a) => OnCheckAuto());
            TgFold.onValueChanged.AddListener((a) => OnCheckAuto());
        }

        public void DisableButton() {
            PanelButton.SetActive(false);
            PanelAuto.SetActive(false);
            LiengBetting.gameObject.SetActive(false);
            Utils.Disable(BtnRaise);
            Utils.Disable(BtnAllIn);
            Utils.Disable(BtnCall);
            Utils.Disable(BtnFold);
            Utils.Disable(BtnCeded);
            // Undoes the swap made for all-in actions in ShowAction, so the raise button is back
            // in its slot.
            BtnAllIn.gameObject.SetActive(false);
            BtnRaise.gameObject.SetActive(true);
            TxtCall.gameObject.SetActive(false);
        }

        /// <summary>
        /// Every valid entry counts toward showing PanelAuto, including entries whose Action
        /// matches neither case.
        /// </summary>
        public void ShowAuto(LiengAutoDetail[] autos, LiengAuto currentAuto, long chips) {
            int validCount = 0;
            PanelButton.SetActive(false);
            foreach (LiengAutoDetail detail in autos) {
                if (detail.Valid) {
                    validCount++;
                }
                switch (detail.Action) {
                    case LiengAuto.AnyCall:
                        TgCall.gameObject.SetActive(detail.Valid);
                        ImgCall.gameObject.SetActive(!detail.Valid);
                        // Setting isOn from code raises onValueChanged when the value changes,
                        // which runs OnCheckAuto and registers the choice with the hub again.
                        TgCall.isOn = currentAuto == LiengAuto.AnyCall;
                        // When the call would need at least all the player's chips (chips 300,
                        // value 500), the label switches and the amount is hidden. Otherwise the
                        // amount is shown.
                        if (chips <= detail.Value) {
                            TxtAction.text = "XẢ LÁNG";
                            TxtCallAuto.gameObject.SetActive(false);
                        }
                        else {
                            TxtAction.text = "THEO";
                            TxtCallAuto.gameObject.SetActive(true);
                            TxtCallAuto.text = Utils.NumberGroup(detail.Value);
                        }
                        break;
                    case LiengAuto.Fold:
                        TgFold.gameObject.SetActive(detail.Valid);
                        TgFold.isOn = currentAuto == LiengAuto.Fold;
                        break;
                }
            }
            PanelAuto.SetActive(validCount > 0);
        }

        /// <summary>
        /// With both toggles on, AnyCall is sent first and then Fold. None is sent only when both
        /// are off.
        /// </summary>
        void OnCheckAuto() {
            if (TgCall.isOn) {
                LiengManager.Instance.Hub.RegisterAuto(LiengAuto.AnyCall);
            }
            if (TgFold.isOn) {
                LiengManager.Instance.Hub.RegisterAuto(LiengAuto.Fold);
            }
            if (!TgCall.isOn && !TgFold.isOn) {
                LiengManager.Instance.Hub.RegisterAuto(LiengAuto.None);
            }
        }

        public void ShowAction(long minBet, long maxBet, long totalBetted, long playerChip, List<LiengActionName> allowActions) {
            PanelButton.SetActive(true);
            PanelAuto.SetActive(false);
            foreach (LiengActionName action in allowActions) {
                // The lambdas capture this per-iteration local, so each handler sends the action
                // of its own case.
                LiengActionName temp = action;
                switch (action) {
                    case LiengActionName.TRANSFER_OWNER:
                        Utils.Enable(BtnCeded);
                        break;
                    case LiengActionName.TO:
                        Utils.Enable(BtnRaise);
                        Utils.ClickListener(BtnRaise, delegate {
                            // A first raise opens the slider from minBet up to the player's chips,
                            // stepping by minBet.
                            LiengBetting.Init(minBet, minBet, playerChip, temp);
                        });
                        break;
                    case LiengActionName.TO_THEM:
                        Utils.Enable(BtnRaise);
                        Utils.ClickListener(BtnRaise, delegate {
                            // The lower limit is the amount needed to call plus one step. For
                            // example, with maxBet 500, totalBetted 200 and minBet 100, the slider
                            // starts at 400.
                            LiengBetting.Init(minBet, (maxBet - totalBetted) + minBet, playerChip, temp);
                        });
                        break;
                    case LiengActionName.DOWN_GAME:
                        Utils.Enable(BtnFold);
                        break;
                    case LiengActionName.THEO:
                        // The call amount is the gap to the highest bet. When that gap is 0, the
                        // button is not enabled and no amount is shown.
                        if (maxBet - totalBetted > 0) {
                            Utils.Enable(BtnCall);
                            TxtCall.gameObject.SetActive(true);
                            TxtCall.text = Utils.NumberGroup(maxBet - totalBetted);
                        }
                        Utils.ClickListener(BtnCall, delegate {
                            LiengManager.Instance.Hub.Bet((maxBet - totalBetted), temp);
                        });
                        break;
                    case LiengActionName.TO_ALL:
                    case LiengActionName.THEO_ALL:
                        // All-in takes the raise button's place on screen.
                        BtnAllIn.gameObject.SetActive(true);
                        BtnRaise.gameObject.SetActive(false);
                        Utils.Enable(BtnAllIn);
                        Utils.ClickListener(BtnAllIn, delegate {
                            // All-in sends the player's whole chip count as the amount.
                            LiengManager.Instance.Hub.Bet(playerChip, temp);
                        });
                        break;
                }
            }
        }
    }
}
