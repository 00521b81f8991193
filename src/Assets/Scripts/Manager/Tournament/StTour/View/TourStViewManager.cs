/*
 * Drives the tournament slot screen. It wires the spin, quick-spin, X2 and stop buttons, and takes
 * server results for spins, X2, bonus, account info and messages. From those results it sets the
 * flags CanPlayBonus, CanPlayX2Game, CanPlayFreeSpin and FreeSpinCount, which OnSpinDone and
 * OnShowWinDone then read to unlock buttons and choose between bonus, free spin or the next normal
 * play. Each AutoSpinOnce or FreeSpinOnce call starts one spin and counts one down. At the end of
 * a tour it shows the score, or in multiplayer first asks the server whether a rebuy can be
 * offered.
 */
using Assets.Scripts.Manager.Tournament.StTour.Manager;

namespace Assets.Scripts.Manager.Tournament.StTour.View
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Assets.Scripts.Model.Tournament;
    using Assets.Scripts.Model.Tournament.SamTruyenTour;
    using Newtonsoft.Json;
    using Normelor.Slot.Olympia;
    using SoundManager = Assets.Scripts.Manager.Tournament.ST_SamTruyen.Manager.SoundManager;
    using UnityEngine;
    using UnityEngine.Events;

    /// <summary>
    /// Implements IShowMessage so the slot manager can route popups here; ShowStartPlay registers
    /// this instance as that target.
    /// </summary>
    public class TourStViewManager : MonoBehaviour, IShowMessage
    {
        public TourStViewContainer container;
        public TourStSpinView spinView;
        public TourStBonusGameView bonusGameView;
        public TourStX2GameView x2GameView;
        public TourStFreeSpinView freeSpinView;
        public TourStAutoSpinView autoSpinView;
        /// <summary>
        /// Time.time when the X2 spin button went down; the button-up handler subtracts it to tell
        /// a tap from a hold.
        /// </summary>
        private float _btnXSpinPressTime;

        /// <summary>
        /// Set from spin results or account info; while a bonus or free spin is pending, OnSpinDone
        /// keeps the start button locked.
        /// </summary>
        public bool CanPlayBonus;
        public bool CanPlayX2Game;
        public bool CanPlayFreeSpin;

        public bool IsStop;
        public bool IsOnSpinDone;
        public bool IsAutoServer;
        public bool IsShowPanelAuto;

        /// <summary>
        /// Free spins still to play; FreeSpinOnce shows it and decrements it before each spin,
        /// while FreeSpin holds the total the server reported.
        /// </summary>
        public int FreeSpinCount;
        public int FreeSpin;
        public bool IsQuickSpin;


        /// <summary>
        /// Resets the round flags before Start wires the buttons; CanPlayX2Game keeps its default
        /// false.
        /// </summary>
        private void Awake()
        {
            CanPlayFreeSpin = false;
            CanPlayBonus = false;
            IsStop = false;
            IsOnSpinDone = true;
        }

        /// <summary>
        /// Sum of prizes won in one free-spin round; it is cleared when the round's panel opens and
        /// added to in ResultSpin while CanPlayFreeSpin is set.
        /// </summary>
        public long TotalFreeSpinPrize;


        private void Start()
        {
            // Fetches the jackpot once at start, because the repeating call set up in OnEnable
            // only fires after its first five-second delay.
            UpdateJackpot();
            container.BtnStopSpin.ClickListener(StopAutoSpin);

            container.BtnX2.ClickListener(ShowX2Game);


            container.BtnQuickSpinOn.ClickListener(StopQuickSpin);
            container.BtnQuickSpinOff.ClickListener(QuickSpin);
            // auto spin
            _isRebuy = false;
            // Listeners are cleared first so that wiring the button again never stacks handlers
            // that would start extra spins.
            container.BtnXSpin.evtBtnDown.RemoveAllListeners();
            // Press-and-hold: pressing schedules StartAutoSpin in 0.5 s, and the up handler
            // cancels it on a short tap. Example: down at t=10.0 and up at 10.3 gives a hold of
            // 0.3 < 0.4, so the auto spin is cancelled and one spin runs; up at 10.45 cancels
            // nothing, and auto spin starts at 10.5.
            container.BtnXSpin.evtBtnDown.AddListener(() =>
            {
                // Ignored while the start button is not interactable, so neither a spin nor an
                // auto spin can begin during a locked round.
                if (!container.BtnStartSpin.interactable) return;
                {
                    _btnXSpinPressTime = Time.time;
                    Invoke("StartAutoSpin", 0.5f);
                }
            });

            container.BtnXSpin.evtBtnUp.RemoveAllListeners();

            container.BtnXSpin.evtBtnUp.AddListener(() =>
            {
                if (!container.BtnStartSpin.interactable) return;
                var hold = Time.time - _btnXSpinPressTime;
                if (hold < 0.4f)
                {
                    CancelInvoke("StartAutoSpin");
                    // A tap while the auto-spin panel is open closes the panel instead of
                    // spinning.
                    if (!IsShowPanelAuto)
                    {
                        Debug.Log("StartSpin");
                        spinView.StartSpin();
                    }
                    else
                    {
                        HidePanelAuto();
                    }
                }
            });
        }

        private void OnEnable()
        {
            // Refreshes the jackpot every 5 s while enabled; OnDisable cancels the refresh so no
            // calls run while the object is disabled.
            InvokeRepeating(nameof(UpdateJackpot), 5.0f, 5.0f);
        }

        private void OnDisable()
        {
            CancelInvoke(nameof(UpdateJackpot));
        }

        /// <summary>
        /// Quick spin passes speed 35 to the spin manager; StopQuickSpin restores 30.
        /// </summary>
        public void QuickSpin()
        {
            TourStSpinManager.Instance.SetSpeed(35);
            IsQuickSpin = true;
            container.QuickSpinOn();
        }

        public void StopQuickSpin()
        {
            TourStSpinManager.Instance.SetSpeed(30);
            IsQuickSpin = false;
            container.QuickSpinOff();
        }

        /// <summary>
        /// Called when play starts: hides the trial image, labels the bet for the room and makes
        /// this view the manager's message target.
        /// </summary>
        public void ShowStartPlay()
        {
            container.ImgPlayTry.gameObject.SetActive(false);
            MappBetData(SlotManager<TourSamTruyenManager>.Instance.RoomId);
            SlotManager<TourSamTruyenManager>.Instance.SetShowMessage(this);
        }

        /// <summary>
        /// Offers the X2 game on the final winning spin: accepting opens it, and the other choice
        /// ends the tour through the hub. Auto spin is stopped first so no spin runs behind the
        /// popup.
        /// </summary>
        public void HideWhenFinishTour()
        {
            if (spinView.IsAutoSpin)
                StopAutoSpin();
            //Chua choi x2
            container.PanelMask.SetActive(true);
            StartCoroutine(container.PopupNotifyQuit.ShowWithTimer("Bạn có muốn chơi game X2 lượt này?",
                ShowX2Game, () => { SlotManager<TourSamTruyenManager>.Instance.Hub.FinnishTour(); }));
        }

        private void MappBetData(int roomId)
        {
            // Only rooms 1 to 3 are labelled, and any other id leaves the texts unchanged; in each
            // room the total bet shown is 25 times the bet.
            switch (roomId)
            {
                case 1:
                    container.TxtBetValue.setCustomValue("100");
                    container.TxtTotalBetValue.setCustomValue("2500");
                    break;
                case 2:
                    container.TxtBetValue.setCustomValue("1000");
                    container.TxtTotalBetValue.setCustomValue("25.000");
                    break;
                case 3:
                    container.TxtBetValue.setCustomValue("10.000");
                    container.TxtTotalBetValue.setCustomValue("250.000");
                    break;
            }
        }

        public void ShowSpinGame()
        {
            spinView.Show();
        }

        public void ShowBonusGame()
        {
            StartCoroutine(TourStEffectManager.Instance.Show_Bonus());
        }

        public void ShowX2Game()
        {
            x2GameView.Show();
        }

        /// <summary>
        /// Entry point for auto spin: turns auto on, switches the manager's mode, turns quick spin
        /// off, fixes the auto count from the menu and runs the first spin at once.
        /// </summary>
        public void StartAutoSpin()
        {
            spinView.IsAutoSpin = true;
            SlotManager<TourSamTruyenManager>.Instance.PlayAutoSpin();
            container.QuickSpinOff();
            TourStMenuManager.Instance.SetFixedAutoSpinTime();
            autoSpinView.Show();
            AutoSpinOnce();
            SoundManager.Instance.Sound_Button_Auto.Play();
        }

        public void AutoSpinOnce()
        {
            // Needs at least one auto spin left and a positive balance, otherwise auto spin stops.
            // Example: AutoSpinTime 3 with a balance of 500 spins once and shows 2.
            if (TourStMenuManager.Instance.AutoSpinTime >= 1 && SlotManager<TourSamTruyenManager>.Instance.Views
                    .container.TxtNormelorNumber.GetValue() > 0)
            {
                TourStMenuManager.Instance.AutoSpinTime--;

                container.TxtNumAutoSpin.setCustomValue(TourStMenuManager.Instance.AutoSpinTime.ToString());
                spinView.StartSpin();
            }
            else
            {
                StopAutoSpin();
            }
        }

        /// <summary>
        /// Waits one second before the next auto spin and checks IsAutoSpin again, so a stop during
        /// that second cancels the spin.
        /// </summary>
        public IEnumerator IEAutoSpinOnce()
        {
            yield return new WaitForSeconds(1.0f);
            if (spinView.IsAutoSpin)
                AutoSpinOnce();
        }

        /// <summary>
        /// Clears every auto and quick-spin flag, hides the panel and blanks the counter, then
        /// resumes the last game.
        /// </summary>
        public void StopAutoSpin()
        {
            container.QuickSpinDisable();
            IsQuickSpin = false;
            spinView.IsAutoSpin = false;
            HidePanelAuto();
            IsAutoServer = false;
            container.TxtNumAutoSpin.setCustomValue(string.Empty);
            SlotManager<TourSamTruyenManager>.Instance.ResumeLastGame();
            // The play buttons stay disabled if a bonus or free spin is pending or the reels have
            // not finished, so a manual spin cannot cut into that round.
            if (CanPlayBonus || CanPlayFreeSpin || !TourStSpinManager.Instance.IsSpinDone)
            {
                container.DisablePlayButtons();
            }
        }

        /// <summary>
        /// Opens the free-spin panel, switches the manager to free-spin mode, zeroes the running
        /// prize and plays the first free spin.
        /// </summary>
        public void StartFreeSpin()
        {
            container.PanelMask.SetActive(true);
            freeSpinView.Show();
            SlotManager<TourSamTruyenManager>.Instance.PlayFreeSpin();
            TotalFreeSpinPrize = 0;
            FreeSpinOnce();
        }


        public void FreeSpinOnce()
        {
            Debug.Log("FreeSpinTimesNow: " + FreeSpinCount);
            // Handles a free-spin round that resumes without StartFreeSpin: the panel is opened
            // and the prize total reset here.
            if (!container.PanelFreeSpin.activeSelf)
            {
                container.PanelMask.SetActive(true);
                freeSpinView.Show();
                TotalFreeSpinPrize = 0;
            }
            // The label shows the count before it is decremented. Example: FreeSpinCount 2 shows 2
            // and spins (1 left), then shows 1 (0 left), then shows 0 and opens the result with
            // CanPlayFreeSpin cleared.
            container.TxtFreeSpin.text = FreeSpinCount.ToString();
            if (FreeSpinCount > 0)
            {
                spinView.StartSpin();
                FreeSpinCount--;
            }
            else
            {
                freeSpinView.ShowFreeSpinResult();
                CanPlayFreeSpin = false;
            }
        }

        //--------Tichluy

        public void ShowTichluy(bool IsJoinGame)
        {
        }

        private void ShowListView(List<IView> views)
        {
            foreach (var view in views)
            {
                view.Show();
            }
        }

        private void HideListView(List<IView> views)
        {
            foreach (var view in views)
            {
                view.Hide();
            }
        }

        public void OnSpinDone()
        {
            // The start button comes back only when no bonus or free spin is pending, and the X2
            // button is left alone while a bonus is pending.
            if (!CanPlayBonus && !CanPlayFreeSpin)
            {
                container.BtnStartSpin.interactable = true;
            }
            if (!CanPlayBonus)
            {
                container.BtnX2.interactable = CanPlayX2Game;
            }
            spinView.ShowPrizeValues();
            spinView.ShowWinPrize();
            
            // Status 3 ends the tour after this spin: a non-zero prize outside free spins first
            // offers X2, and any other case finishes the tour at once.
            if (SlotManager<TourSamTruyenManager>.Instance.GamePlayer.Status == 3)
            {
                if (SlotManager<TourSamTruyenManager>.Instance.GamePlayer.SpinData.PrizeValue > 0 &&
                    !CanPlayFreeSpin)
                {
                    HideWhenFinishTour();
                }
                else
                {
                    SlotManager<TourSamTruyenManager>.Instance.Hub.FinnishTour();
                }
            }
        }

        /// <summary>
        /// Runs after the win display and picks the next step: bonus first, then free spins if this
        /// spin started them and the X2 panel is closed, otherwise the manager's next normal play.
        /// </summary>
        public void OnShowWinDone()
        {
            if (CanPlayBonus)
            {
                container.DisablePlayButtons();
                ShowBonusGame();
            }
            else if (SlotManager<TourSamTruyenManager>.Instance.GamePlayer.SpinData.IsFreeSpin &&
                     !container.PanelX2Game.activeSelf)
            {
                StartFreeSpin();
            }
            else
            {
                SlotManager<TourSamTruyenManager>.Instance.PlayCurGameOnce();
            }
        }


        /// <summary>
        /// Clears the per-spin X2 and bonus flags and the prize text; CanPlayFreeSpin is kept so a
        /// free-spin round carries across spins.
        /// </summary>
        public void ResetAtNewSpin()
        {
            CanPlayX2Game = false;
            CanPlayBonus = false;
            container.TxtPrizeValue.SetToNull();
        }

        //Auto Panel
        private void HidePanelAuto()
        {
            // Closes both the auto-spin view and its settings panel and clears the flag that the
            // X2 spin button's tap handler checks.
            IsShowPanelAuto = false;
            autoSpinView.Hide();
            container.PanelAutoSetting.SetActive(false);
        }


        //---------------------
        public void FinishTour()
        {
            // An exception while stopping auto spin is caught and dropped, so the end-of-tour
            // popup still appears.
            try
            {
                if (spinView.IsAutoSpin)
                {
                    StopAutoSpin();
                }
            }
            catch (Exception e)
            {
            }

            // Only multiplayer tours can offer a rebuy; other modes show the score, and both popup
            // buttons return to the lobby.
            if (SlotManager<TourSamTruyenManager>.Instance.CurMode == ETourMode.MultiPlayer)
            {
                CheckRebuy();
            }
            else
            {
                container.PopupConfirm.Show(
                    "Kết thúc phiên chơi!" +
                    "\n Điểm của bạn : <color=#FF00E2FE>" + container.TxtWin.text + "</color>" +
                    "\n Xếp hạng: Xem trong bảng thành tích.", TourStMenuManager.Instance.ReturnLobby,
                    TourStMenuManager.Instance.ReturnLobby);
            }
        }

        public void CheckRebuy()
        {
            // Two chained server calls: room info for the current tour and room, then the
            // top-player list for that session. Only the first room entry is read.
            BDontDestroySingleton<GameManager>.Instance.Connector.GetRoomInfo(
                BDontDestroySingleton<GameManager>.Instance.CurTourGame,
                (ETourType) SlotManager<TourSamTruyenManager>.Instance.RoomId, response =>
                {
                    var data = response[0];
                    var rebuy = 0;
                    BDontDestroySingleton<GameManager>.Instance.Connector.GetTopPlayerTour(data.GameSessionId,
                        result =>
                        {
                            // Counts the ranking entries whose AccountId matches the logged-in
                            // account.
                            foreach (var t in result)
                            {
                                if (t.AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID)
                                    rebuy++;
                            }

                            // A rebuy needs RemainTime above 600 and fewer than 6 matching
                            // entries. Example: RemainTime 900 with 2 entries offers it in a timed
                            // popup given 20 as its timer; RemainTime 500 shows the plain result
                            // popup instead.
                            _isRebuy = (data.RemainTime > 600 && rebuy < 6);
                            if (_isRebuy)
                            {
                                //popup Rebuy
                                StartCoroutine(container.PopupNotifyQuit.ShowWithTimer(
                                    "Kết thúc phiên chơi!" +
                                    "\n Điểm của bạn : <color=#FF00E2FE>" + container.TxtWin.text + "</color>" +
                                    "\n Xếp hạng: Xem trong bảng thành tích" +
                                    "\n Bạn có muốn chơi lại không?",
                                    Rebuy, TourStMenuManager.Instance.ReturnLobby, 20));
                            }
                            else
                            {
                                container.PopupConfirm.Show(
                                    "Kết thúc phiên chơi!" +
                                    "\n Điểm của bạn : <color=#FF00E2FE>" + container.TxtWin.text + "</color>" +
                                    "\n Xếp hạng: Xem trong bảng thành tích.", TourStMenuManager.Instance.ReturnLobby,
                                    TourStMenuManager.Instance.ReturnLobby);
                            }
                        }, false);
                });
        }


        private bool _isRebuy;

        /// <summary>
        /// Resets the screen for another go: hides sub-game views, clears round flags, re-inits the
        /// rank rows, hides big-win and jackpot effects, zeroes the win text, re-enables the
        /// buttons and joins the same room again.
        /// </summary>
        private void Rebuy()
        {
            HideAllView();
            CanPlayX2Game = false;
            CanPlayFreeSpin = false;
            CanPlayBonus = false;
            foreach (var rank in SlotManager<TourSamTruyenManager>.Instance.RankEntries)
            {
                rank.Init();
            }

            TourStEffectManager.Instance.Hide_Bigwin();
            TourStEffectManager.Instance.Hide_Jackpot();
            container.TxtWin.text = "0";
            container.EnablePlayButtons();
            SlotManager<TourSamTruyenManager>.Instance.Hub.JoinRoom(
                (ETourType) SlotManager<TourSamTruyenManager>.Instance.RoomId);
        }


        /// <summary>
        /// Returns the screen to normal spin: hides the free-spin and bonus views, zeroes the
        /// free-spin count and stops auto spin, falling back to a forced reel stop if stopping
        /// throws.
        /// </summary>
        public void HideAllView()
        {
            freeSpinView.Hide();
            freeSpinView.PlayReset();
            SlotManager<TourSamTruyenManager>.Instance.PlayNormalSpin();
            FreeSpinCount = 0;
            bonusGameView.Hide();
            if (spinView.IsAutoSpin)
            {
                try
                {
                    StopAutoSpin();
                }
                catch (Exception e)
                {
                    TourStSpinManager.Instance.ForceStopSpin();
                }
            }
        }

        public void QuitApp()
        {
            Application.Quit();
        }

        /// <summary>
        /// On a failed connection the popup is shown, the manager is told the game lost its
        /// connection, and the stop flags are set.
        /// </summary>
        public void ShowConnectFail()
        {
            ShowMessage("Không thể kết nối tới server. Xin kiểm tra lại kết nối mạng!", 3f);
            SlotManager<TourSamTruyenManager>.Instance.CurGameLostConnect();

            SlotManager<TourSamTruyenManager>.Instance.Views.IsStop = true;
            IsOnSpinDone = false;
        }

        /// <summary>
        /// Turns the comma list from the spin data into 15 ints; null or empty input returns null,
        /// not an empty list. The string must hold at least 15 values or the index throws, and any
        /// values beyond 15 are ignored.
        /// </summary>
        public List<int> ConvertSlot(string slots)
        {
            var result = new List<int>();
            if (string.IsNullOrEmpty(slots))
            {
                return null;
            }

            for (var i = 0; i < 15; i++)
            {
                result.Add(int.Parse(slots.Split(',')[i]));
            }

            return result;
        }

        /// <summary>
        /// Applies a spin result in order: the game is stored on the manager, the reels get their
        /// symbols, and the prize data is converted before the spin view reads it.
        /// </summary>
        public void ResultSpin(StJoinGameSucess game)
        {
            Debug.Log(JsonConvert.SerializeObject(game));
            SlotManager<TourSamTruyenManager>.Instance.GamePlayer = game;
            SlotManager<TourSamTruyenManager>.Instance.AccountInfo = game.Account;
            TourStSpinManager.Instance.GetData(ConvertSlot(game.SpinData.Slots));
            game.SpinData.ConvertPrizeData(game.SpinData.PrizesData, game.SpinData.PositionData);
            spinView.GetDataSpin(game.SpinData);
            container.TxtNormelorNumber.StartIncreaseTo(game.Balance);
            // X2 is allowed only when the spin carries an X2 game with a positive start bet.
            CanPlayX2Game = game.SpinData.X2Game != null && game.SpinData.X2Game.StartBetValue > 0;
            // Inside a free-spin round, each result's prize is added to the running total.
            if (CanPlayFreeSpin)
            {
                TotalFreeSpinPrize += game.SpinData.PrizeValue;
            }

            // Free-spin status is read only when no round is running or when this spin is itself a
            // free spin. The remaining count is the server's total minus the spin's count; for
            // example, FreeSpin 10 with FreeSpinCount 3 leaves 7.
            if (!CanPlayFreeSpin || game.SpinData.IsFreeSpin)
            {
                foreach (var playerInGameStatus in game.PlayerStatus)
                {
                    if (playerInGameStatus.GameStatus == GameStatus.FreeSpin)
                    {
                        CanPlayFreeSpin = true;
                        FreeSpinCount = playerInGameStatus.FreeSpin - game.SpinData.FreeSpinCount;
                        FreeSpin = playerInGameStatus.FreeSpin;
                        SlotManager<TourSamTruyenManager>.Instance.PlayFreeSpin();
                    }
                }
            }

            if (game.SpinData.IsBonus)
            {
                CanPlayBonus = true;
                SlotManager<TourSamTruyenManager>.Instance.PlayBonusGame();
            }

            IsStop = true;
        }

        public void SetWinValue(long value)
        {
        }

        /// <summary>
        /// Stores the X2 result on the manager, starts the view's result check, then shows the
        /// total score with number grouping.
        /// </summary>
        public void ResultX2Game(StResultX2Game data)
        {
            Debug.Log("ResultX2Game");
            SlotManager<TourSamTruyenManager>.Instance.X2Data = data.ResultX2Game.SpinData.X2Game;
            x2GameView.CheckResult();
            SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtWin.text =
                Utils.NumberGroup(data.ResultX2Game.TotalScore);
        }

        /// <summary>
        /// Bonus results are ignored while IsAutoServer is set; StopAutoSpin clears that flag.
        /// </summary>
        public void ResultBonusGame(StResultBonus data)
        {
            if (!IsAutoServer)
            {
                TourStBonusManager.Instance.CheckResultBonusGame(data);
            }
        }

        /// <summary>
        /// Player10 tours read the single-tournament jackpot and every other mode reads the
        /// multi-tournament one; both animate the label toward the response.
        /// </summary>
        public void UpdateJackpot()
        {
            if (SlotManager<TourSamTruyenManager>.Instance.CurMode == ETourMode.Player10)
            {
                BDontDestroySingleton<GameManager>.Instance.Connector.GetJackpotTournament(response =>
                {
                    container.TxtJackpot.StartIncreaseTo(response);
                });
            }
            else
            {
                BDontDestroySingleton<GameManager>.Instance.Connector.GetJackpotMultiTournament(response =>
                {
                    container.TxtJackpot.StartIncreaseTo(response);
                });
            }
        }

        /// <summary>
        /// Only turns the X2 button off; turning it back on is left to OnSpinDone.
        /// </summary>
        public void UpdateSlotAccountInfo(SlotAccountInfo info)
        {
            CanPlayX2Game = info.CanPlayX2Game;
            if (!CanPlayX2Game)
            {
                container.BtnX2.interactable = false;
            }

            CanPlayBonus = info.CanPlayBonusGame;
        }

        //Hien thong bao tu server
        public void Message(int id, string message, int timeout)
        {
            // Every id except 34 shows the text in a popup. All ids then mark the connection lost
            // and set the stop flags; id 36 also opens the bonus game, and id 34 force-stops the
            // reels.
            if (id != 34)
            {
                ShowMessage(message, 3f);
            }


            SlotManager<TourSamTruyenManager>.Instance.CurGameLostConnect();
            IsOnSpinDone = false;
            IsStop = true;

            //Bonus Game
            if (id == 36)
            {
                container.DisablePlayButtons();
                ShowBonusGame();
                SlotManager<TourSamTruyenManager>.Instance.PlayBonusGame();
            }

            if (id == 34)
            {
                TourStSpinManager.Instance.ForceStopSpin();
            }
        }


        //IShowMessage
        public void ShowMessage(string message, float time = 3.0f)
        {
            // The popup's confirm action does nothing, and auto spin is stopped so it does not
            // keep spinning behind the message.
            container.PopupConfirm.Show(message, () => { }, null);
            if (spinView.IsAutoSpin)
                StopAutoSpin();
        }

        public void HideMessage()
        {
            container.PopupConfirm.Hide();
        }

        public void ClearMessage()
        {
            container.PopupConfirm.Hide();
        }
    }
}
