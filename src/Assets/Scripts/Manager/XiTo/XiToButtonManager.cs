/*
 * Drives the player's action bar at the Xi To table. Action buttons send a PokerActions value
 * through XiToManager's Hub, while Raise instead opens the XiToBettingManager panel of bet sizes.
 * DisableButton returns everything to off. ShowAction then enables only the actions in the given
 * list. ShowAuto replaces the action panel with auto call and auto fold toggles, and changes to
 * those toggles are registered back through RegisterAuto.
 */
using Assets.Scripts.Model.XiTo;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.XiTo
{
    public class XiToButtonManager : MonoBehaviour
    {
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
        public XiToBettingManager XiToBetting;

        private void Start()
        {
            // Raise sends nothing itself; the bet goes out when a size is picked in the betting
            // panel.
            BtnRaise.onClick.AddListener(() =>
            {
                XiToBetting.gameObject.SetActive(true);
            });
            BtnCeded.onClick.AddListener(() =>
            {
                BSingleton<XiToManager>.Instance.Hub.Bet(PokerActions.Yeild);
            });
            BtnAllIn.onClick.AddListener(() =>
            {
                BSingleton<XiToManager>.Instance.Hub.Bet(PokerActions.AllIn);
            });
            BtnCall.onClick.AddListener(() =>
            {
                BSingleton<XiToManager>.Instance.Hub.Bet(PokerActions.Call);
            });
            BtnFold.onClick.AddListener(() =>
            {
                BSingleton<XiToManager>.Instance.Hub.Bet(PokerActions.Fold);
            });
            // Both toggles share OnCheckAuto, so a change to either one re-registers based on the
            // current state of both.
            TgCall.onValueChanged.AddListener(a =>
            {
                OnCheckAuto();
            });
            TgFold.onValueChanged.AddListener(a =>
            {
                OnCheckAuto();
            });


        }

        /// <summary>
        /// ShowAction only enables buttons and never disables them, so call this first to clear an
        /// earlier turn's buttons. It also puts Raise back in the slot All-in can take and hides
        /// the call amount.
        /// </summary>
        public void DisableButton()
        {
            PanelButton.SetActive(false);
            PanelAuto.SetActive(false);
            Utils.Disable(BtnRaise);
            Utils.Disable(BtnAllIn);
            Utils.Disable(BtnCall);
            Utils.Disable(BtnFold);
            Utils.Disable(BtnCeded);
            BtnAllIn.gameObject.SetActive(false);
            BtnRaise.gameObject.SetActive(true);
            TxtCall.gameObject.SetActive(false);
            XiToBetting.DisableButton();
        }

        /// <summary>
        /// The action panel is hidden here. num counts the valid autos, and the auto panel is shown
        /// only if at least one is valid.
        /// </summary>
        public void ShowAuto(PokerAutoDetail[] autos, PokerAuto currentAuto, long chips)
        {
            int num = 0;
            PanelButton.SetActive(false);
            foreach (var auto in autos)
            {
                if (auto.Valid) num++;
                switch (auto.Action)
                {
                    case PokerAuto.AnyCall:
                        TgCall.gameObject.SetActive(auto.Valid);
                        // When auto call is not valid, an image takes the toggle's place.
                        ImgCall.gameObject.SetActive(!auto.Valid);
                        // Setting isOn to a new value fires onValueChanged, which runs OnCheckAuto
                        // and sends a registration again.
                        TgCall.isOn = (currentAuto == PokerAuto.AnyCall);
                        // For example, with chips 500 and a call value of 800 the label switches
                        // and the amount is hidden. With chips 1000 the label reads "THEO" and the
                        // amount shows as 800.
                        if (chips <= auto.Value)
                        {
                            TxtAction.text = "XẢ LÁNG";
                            TxtCallAuto.gameObject.SetActive(false);
                        }
                        else
                        {
                            TxtAction.text = "THEO";
                            TxtCallAuto.text = Utils.NumberGroup(auto.Value);
                            TxtCallAuto.gameObject.SetActive(true);
                        }
                        break;
                    case PokerAuto.Fold:
                        TgFold.gameObject.SetActive(auto.Valid);
                        TgFold.isOn = (currentAuto == PokerAuto.Fold);
                        break;

                }
            }
            PanelAuto.SetActive((num > 0));
        }

        /// <summary>
        /// If both toggles are on, AnyCall is sent and then Fold. None is sent only when both are
        /// off.
        /// </summary>
        private void OnCheckAuto()
        {
            if (TgCall.isOn)
            {
                BSingleton<XiToManager>.Instance.Hub.RegisterAuto(PokerAuto.AnyCall);
            }
            if (TgFold.isOn)
            {
                BSingleton<XiToManager>.Instance.Hub.RegisterAuto(PokerAuto.Fold);
            }
            if (!TgCall.isOn && !TgFold.isOn)
            {
                BSingleton<XiToManager>.Instance.Hub.RegisterAuto(PokerAuto.None);

            }
        }

        public void ShowAction(List<PokerActionDetail> actions)
        {
            PanelButton.SetActive(true);
            PanelAuto.SetActive(false);
            foreach (var action in actions)
            {
                switch (action.Action)
                {
                    // Any of the bet-size actions enables Raise and passes its amount to the
                    // matching button in the betting panel.
                    case PokerActions.Bet:
                        Utils.Enable(BtnRaise);
                        XiToBetting.SetBet(action.Amount);
                        break;
                    case PokerActions.Bet2:
                        Utils.Enable(BtnRaise);
                        XiToBetting.SetBetD(action.Amount);
                        break;
                    case PokerActions.Bet12:
                        XiToBetting.SetBetH(action.Amount);
                        Utils.Enable(BtnRaise);
                        break;
                    case PokerActions.Bet14:
                        XiToBetting.SetBetQ(action.Amount);
                        Utils.Enable(BtnRaise);
                        break;
                    case PokerActions.BetAll:
                        XiToBetting.SetBetAll(action.Amount);
                        Utils.Enable(BtnRaise);
                        break;
                    case PokerActions.Yeild:
                        Utils.Enable(BtnCeded);
                        break;
                    case PokerActions.AllIn:
                        // All-in replaces Raise in the same slot.
                        BtnAllIn.gameObject.SetActive(true);
                        BtnRaise.gameObject.SetActive(false);
                        Utils.Enable(BtnAllIn);
                        break;
                    case PokerActions.Call:
                        TxtCall.gameObject.SetActive(true);
                        TxtCall.text = Utils.NumberGroup(action.Amount);
                        Utils.Enable(BtnCall);
                        break;
                    case PokerActions.Fold:
                        Utils.Enable(BtnFold);
                        break;
                }
            }
        }
    }

}
