/*
 * Drives the tournament slot screen from the results handed over by the TourVqrManager singleton.
 * ResultSpin stores each result and sets the bonus and free-spin flags. OnSpinDone then locks or
 * unlocks the controls based on those flags, and OnShowWinDone picks what runs next: bonus game,
 * free spins, or the next round through the manager. Auto spin is a loop of AutoSpinOnce calls
 * that counts down AutoSpinTime, and free spin counts down FreeSpinCount the same way. At the end
 * of a tour, FinishTour shows a closing popup or, in multiplayer, checks whether a rebuy can be
 * offered. The jackpot is polled every five seconds while the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Manager.Tournament.VqrTour.Manager;
using Normelor.Slot.VuongQuocNormelor;
using UnityEngine;
using Assets.Scripts.Model.Tournament;
using Assets.Scripts.Model.Tournament.HangvangTour;
using System;
using DG.Tweening;
namespace Assets.Scripts.Manager.Tournament.VqrTour.View
{
    /// <summary>
    /// Because it implements IShowMessage and registers itself in ShowStartPlay, messages from the
    /// manager appear in PopupConfirm.
    /// </summary>
    public class VqrTourViewManager : MonoBehaviour, IShowMessage
    {
        public VqrTourViewContainer container;
        public VqrTourTopHeaderview topHeaderView;
        public VqrTourSpinView spinView;
        public VqrTourMenuPlayView menuPlayView;
        public VqrTourBonusGameView bonusGameView;
        public VqrTourFreeSpinView freeSpinView;
        public VqrTourAutoSpinView autoSpinView;
        public VqrTourEffectManager effect;

        /// <summary>
        /// ResultSpin sets this from whether BonusGameData is non-empty, and ResetAtNewSpin clears
        /// it. It decides which controls OnSpinDone locks.
        /// </summary>
        public bool CanPlayBonus;
        public bool CanPlayFreeSpin;
        public bool IsFreeSpin;
        /// <summary>
        /// Only OnSpinDone sets this true. StopAutoSpin re-enables the spin buttons only while it
        /// is true, so a spin still running is left for OnSpinDone to finish.
        /// </summary>
        public bool IsSpinDone;
        /// <summary>
        /// Stays true until the first ResultSpin. Until then, OnSpinDone skips the win effects.
        /// </summary>
        public bool IsNewRoom;
        /// <summary>
        /// FreeSpinCount is the number of free spins still to play, and FreeSpinOnce lowers it.
        /// CountFree counts the free spins already started. Both return to zero when the run ends.
        /// </summary>
        public int FreeSpinCount;
        public int CountFree;
        public long TotalFreeSpinPrize;
        public int lastLinesCount;
        public List<int> LastLines;
        public string StrLastLines;
        public bool IsJoinGame;
        public int CountJackpot;

        private void Awake()
        {
            // Only the menu, spin and bonus views go into this list; the free-spin and auto-spin
            // views are handled on their own.
            GamePlayViews = new List<IView>();
            GamePlayViews.Add(menuPlayView);
            GamePlayViews.Add(spinView);
            GamePlayViews.Add(bonusGameView);
            CanPlayFreeSpin = false;
            CanPlayBonus = false;
            IsFreeSpin = false;
            IsSpinDone = true;
            IsNewRoom = true;
            IsJoinGame = true;
            container.BtnBet.interactable = false;
            CountFree = 0;
        }

        private void Start()
        {
            isRebuy = false;
            UpdateJackpot();
            container.BtnAutoSpinStop.ClickListener(StopAutoSpin);
            container.BtnAutoSpin.ClickListener(StartAutoSpin);
        }

        private void OnEnable()
        {
            // The first jackpot poll comes 5 s after enabling, then one every 5 s. The method is
            // looked up by its name string, so renaming UpdateJackpot would make both this call
            // and the CancelInvoke in OnDisable stop working without any compile error.
            InvokeRepeating("UpdateJackpot", 5, 5.0f);
        }

        private void OnDisable()
        {
            CancelInvoke("UpdateJackpot");
        }
        private List<IView> GamePlayViews;

        public void ShowStartPlay()
        {

            menuPlayView.Show();
            topHeaderView.Show();
            ShowSpinGame();
            // Fills in the bet texts for the current room.
            MappBetData(SlotManager<TourVqrManager>.Instance.RoomID);

            SlotManager<TourVqrManager>.Instance.SetShowMessage(this);
            // Animates the balance counter up to the balance reported in the room info.
            container.TxtNormelorNumber.StartIncreaseTo(SlotManager<TourVqrManager>.Instance.RoomInfo.PlayerData.Balance);
        }
        void MappBetData(int roomId)
        {
            // In each room the total bet is 20 times the line bet. For example, room 2 shows 1.000
            // and 20.000. Any other room id leaves both texts as they were.
            switch (roomId)
            {
                case 1:
                    container.TxtBetValue.text = "100";
                    container.TxtTotalBet.text = "2.000";
                    break;
                case 2:
                    container.TxtBetValue.text = "1.000";
                    container.TxtTotalBet.text = "20.000";
                    break;
                case 3:
                    container.TxtBetValue.text = "10.000";
                    container.TxtTotalBet.text = "200.000";
                    break;
            }
        }
        public void ShowSpinGame()
        {
            spinView.Show();
        }

        public void ShowBonusGame()
        {
            bonusGameView.Show();
        }

        /// <summary>
        /// Hides only the flows whose flag says they are active. If StopAutoSpin throws while
        /// stopping auto spin, the spin manager is forced to stop so the reels are not left
        /// running.
        /// </summary>
        public void HideAllView()
        {
            if (IsFreeSpin)
            {
                freeSpinView.Hide();
            }

            if (CanPlayBonus)
            {
                bonusGameView.Hide();
            }

            if (spinView.IsAutoSpin)
            {
                try
                {
                    StopAutoSpin();
                }
                catch (Exception)
                {
                    VqrTourSpinManager.Instance.ForceStopSpin();
                }

            }
        }
        /// <summary>
        /// Bat dau tu dong quay
        /// </summary>
        public void StartAutoSpin()
        {
            container.On_BtnStopAutoSpin();
            spinView.IsAutoSpin = true;
            // Each auto-spin run is capped at 50 spins.
            menuPlayView.AutoSpinTime = 50;
            container.PanelMashAuto.SetActive(true);
            SlotManager<TourVqrManager>.Instance.PlayAutoSpin();
            autoSpinView.Show();
            AutoSpinOnce();
        }
        /// <summary>
        /// Quay tu dong, moi lan quay se tru so lan quay toi khi het so lan quay tu dong
        /// </summary>
        public void AutoSpinOnce()
        {
            // The balance here is the value currently shown on the counter. With AutoSpinTime 1
            // and a positive balance, this call lowers the count to 0 and spins, and the next call
            // stops auto spin.
            if (menuPlayView.AutoSpinTime >= 1
                && SlotManager<TourVqrManager>.Instance.Views.container.TxtNormelorNumber.GetValue() > 0)
            {
                menuPlayView.AutoSpinTime--;
                spinView.StartSpin();
            }
            else
            {
                StopAutoSpin();
            }
        }
        /// <summary>
        /// Ham Stop AutoSpin thi tat ca cac button dang sang di chi con lai button AutoSpin inactive
        /// </summary>
        public void StopAutoSpin()
        {
            container.Off_BtnStopAutoSpin();
            container.Off_BtnAutoSpin();
            spinView.IsAutoSpin = false;
            container.PanelMashAuto.SetActive(false);
            autoSpinView.Hide();
            // The spin buttons are re-enabled one second later only when no spin is in flight;
            // otherwise OnSpinDone unlocks them.
            if (IsSpinDone)
            {
                StartCoroutine(container.IE_On_BtnSpin());
                StartCoroutine(container.IE_On_BtnAutoSpin());
            }
            autoSpinView.PlayReset();
            // Puts the manager back into normal single-spin mode after the auto run ends.
            SlotManager<TourVqrManager>.Instance.SetNormalSpinGame(spinView);
            Debug.Log("Done");
        }
        /// <summary>
        /// Bat dau quay mien phi
        /// </summary>
        public void StartFreeSpin()
        {
            freeSpinView.Show();
            // The total starts at zero here and OnSpinDone adds each free spin's prize to it.
            TotalFreeSpinPrize = 0;
            SlotManager<TourVqrManager>.Instance.PlayFreeSpin();
        }


        /// <summary>
        /// Mien phi quay moi lan se tru di so luot cac so luot con lai
        /// </summary>
        public void FreeSpinOnce()
        {
            // With FreeSpinCount 3, three calls spin and display 2, 1 and 0 while CountFree goes 1
            // to 3. The fourth call ends the run and resets all the free-spin fields.
            if (FreeSpinCount > 0)
            {
                spinView.StartSpin();
                FreeSpinCount--;
                CountFree++;
                container.TxtFreeSpin.text = FreeSpinCount.ToString();
            }
            else
            {
                StopFreeSpin();
                IsFreeSpin = false;
                CanPlayFreeSpin = false;
                CountFree= 0 ;
                FreeSpinCount = 0;
            }
        }

        public void StopFreeSpin()
        {
            IsFreeSpin = false;
            CanPlayFreeSpin = false;
            // StopFreeSpin clears the flags but leaves the counters alone; FreeSpinOnce resets
            // those itself.
            freeSpinView.ShowFreeSpinUpdate();
        }

        IEnumerator showFreeSpin()
        {
            yield return new WaitForSeconds(5.0f);
            freeSpinView.Show();
        }

        private void ShowListView(List<IView> views)
        {
            foreach (IView v in views)
            {
                v.Show();
            }
        }

        private void HideListView(List<IView> views)
        {
            foreach (IView v in views)
            {
                v.Hide();
            }
        }

        /// <summary>
        /// Thhi Spin xong thi check xem ca co an thuong ko, c bonus ko, check tat ca.
        /// </summary>
        public void OnSpinDone()
        {
            IsSpinDone = true;
            if (!IsNewRoom)
            {
                // The win effects and prize texts are skipped for the first result after joining a
                // room.
                spinView.ShowEffectAfterSpinDone();
                spinView.ShowWinPrize();
                spinView.ShowPrizeValues();
            }

            // When the server marks the game as ended, the hub is told to finish the tour.
            if (SlotManager<TourVqrManager>.Instance.GamePlayer.Status == (int)GameServiceStatus.End)
            {
                SlotManager<TourVqrManager>.Instance.Hub.FinnishTour();
            }
            // During a bonus, all three controls are locked. During auto spin, only spin and auto
            // are locked, so the stop button still works. During free spins, all three are locked
            // and the spin's prize is added to the total. The controls come back only when none of
            // these states is active.
            if (CanPlayBonus)
            {
                container.Off_BtnSpin();
                container.Off_BtnAutoSpin();
                container.Off_BtnStopAutoSpin();
            }
            else if (spinView.IsAutoSpin)
            {
                container.Off_BtnSpin();
                container.Off_BtnAutoSpin();
            }

            if (IsFreeSpin)
            {
                container.Off_BtnSpin();
                container.Off_BtnAutoSpin();
                container.Off_BtnStopAutoSpin();
                TotalFreeSpinPrize += SlotManager<TourVqrManager>.Instance.GamePlayer.SpinData.PrizeValue;
            }

            if (!CanPlayBonus && !spinView.IsAutoSpin && !IsFreeSpin)
            {
                StartCoroutine(container.IE_On_BtnSpin());
                StartCoroutine(container.IE_On_BtnAutoSpin());
            }
        }

        /// <summary>
        /// Kiem tra xem ean Bonus ko, neu an bonus thi play game bonus, check FreeSpin
        /// </summary>
        public void OnShowWinDone()
        {
            // The bonus game comes first, then free spins. Otherwise the manager plays the next
            // round.
            if (CanPlayBonus)
            {
                container.DisablePlayButtons();
                ShowBonusGame();
            }
            else if (CanPlayFreeSpin)
            {
                // The flag is cleared before starting, so a later call to OnShowWinDone does not
                // restart free spins.
                CanPlayFreeSpin = false;
                StartFreeSpin();
            }
            else
            {
                SlotManager<TourVqrManager>.Instance.PlayCurGameOnce();
            }
        }
		
        public void FinishTour()
        {
			// Any error from stopping auto spin is ignored here, so the end-of-session popup still
			// appears.
			try {
				if (spinView.IsAutoSpin) {
					StopAutoSpin();
				}
			} catch (Exception) {
			}

			
			// Only multiplayer mode checks for a rebuy; every other mode goes straight to the
			// popup that returns to the lobby.
			if (SlotManager<TourVqrManager>.Instance.CurMode == ETourMode.MultiPlayer)
			{
				CheckRebuy();
			}
			else
			{
				container.PopupConfirm.Show("Kết thúc phiên chơi!\n Tổng điểm: <color=#FF00E2FE>"+container.TxtWin.text+"</color>\nXếp hạng: Xem trong bảng thành tích", menuPlayView.ReturnLobby, menuPlayView.ReturnLobby);
			}
        }

		bool isRebuy = false;

		public void CheckRebuy()
		{
			BDontDestroySingleton<GameManager>.Instance.Connector.GetRoomInfo(BDontDestroySingleton<GameManager>.Instance.CurTourGame, (ETourType)SlotManager<TourVqrManager>.Instance.RoomID,
				delegate(List<MultiRoomInfo> response)
				{
					// Takes the first room returned and counts how many times the player's own
					// account appears in that session's top-player list.
					MultiRoomInfo data = response[0];
					int rebuy = 0;
					BDontDestroySingleton<GameManager>.Instance.Connector.GetTopPlayerTour(data.GameSessionId, (List<DataUser> result) =>
						{
						foreach (DataUser user in result)
						{
							if (user.AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID)
							{
								rebuy++;
							}
						}
	                    // A rebuy is offered when more than 600 of RemainTime is left and the
	                    // account appears fewer than 6 times. For example, RemainTime 900 with 2
	                    // entries offers it, while exactly 600 does not. The offer popup closes
	                    // after 20 s; accepting calls Rebuy and declining returns to the lobby.
	                    isRebuy = data.RemainTime > 600 && rebuy < 6;
	                    if (isRebuy)
	                    {
	                        StartCoroutine(container.PopupNotifyQuit.ShowWithTimer("Kết thúc phiên chơi!\nTổng điểm: <color=#FF00E2FE>" + container.TxtWin.text + "</color>\nXếp hạng: Xem trong bảng thành tích\n Bạn có muốn chơi lại không?", Rebuy, menuPlayView.ReturnLobby,20.0f));
	                    }
	                    else
	                    {
	                        container.PopupConfirm.Show("Kết thúc phiên chơi!\n Tổng điểm: <color=#FF00E2FE>"+container.TxtWin.text+"</color>\nXếp hạng: Xem trong bảng thành tích", menuPlayView.ReturnLobby, menuPlayView.ReturnLobby);
	                    }
						}, true);
				});
		}
		void Rebuy()
		{
			// Clears the running flows, effects, rankings and win text, then rejoins a room of the
			// same type as the current RoomID.
			HideAllView ();

			effect.Hide_Trung_Lon();
			effect.Hide_No_Quy();
			foreach (RankEntry i in SlotManager<TourVqrManager>.Instance.RankEntries)
			{
				i.Init();
			}
			
			container.TxtWin.text = "0";
			
			container.TxtWin.text = "0";

			container.EnablePlayButtons();
			SlotManager<TourVqrManager>.Instance.Hub.JoinRoom((ETourType)SlotManager<TourVqrManager>.Instance.RoomID);

		}
        /// <summary>
        /// Khi spin tiep thi tat bonus, prizevalues
        /// </summary>
        public void ResetAtNewSpin()
        {
            // Called before a new spin, so the previous bonus flag and prize value do not carry
            // over.
            CanPlayBonus = false;
            container.TxtPrizeValue.SetToNull();
        }

        public void QuitApp()
        {
            Application.Quit();
        }

        public void ShowConnectFail()
        {
            ShowMessage("Không thể kết nối tới server. Xin kiểm tra lại kết nối mạng!", 3.0f);
            // After showing the message, tells the manager that the current game lost its
            // connection.
            SlotManager<TourVqrManager>.Instance.CurGameLostConnect();
        }

        public void ResultSpin(JoinGameModel game)
        {
			// The raw slot and prize data are converted before the spin manager and spin view read
			// game.SpinData.
			SlotManager<TourVqrManager>.Instance.GamePlayer = game;
			SlotManager<TourVqrManager>.Instance.AccountInfo = game.Account;
			game.SpinData.convertSlot(game.SpinData.Slots);
			game.SpinData.ConvertPrizeData(game.SpinData.PrizesData,game.SpinData.PositionData);
			VqrTourSpinManager.Instance.GetData(game.SpinData.listSlot);
			spinView.GetData(game.SpinData);
			container.TxtNormelorNumber.StartIncreaseTo(game.Balance);
			IsNewRoom = false;
			// A bonus is expected whenever the bonus data string is not empty.
			CanPlayBonus = game.SpinData.BonusGameData!=string.Empty;

			if(game.SpinData.IsFreeSpin){
				foreach (PlayerInGameStatus pi in game.PlayerStatus) {
					if(pi.GameStatus==GameStatus.FreeSpin){
						// For example, a player FreeSpin of 10 and a spin FreeSpinCount of 3 give
						// 7. Every player entry in FreeSpin status sets this again, so the last
						// match wins.
						FreeSpinCount = pi.FreeSpin - game.SpinData.FreeSpinCount;
						CanPlayFreeSpin = true;
						IsFreeSpin = true;
						SlotManager<TourVqrManager>.Instance.PlayFreeSpin();
					}
				}
			}
			if (game.SpinData.IsBonus) {
				SlotManager<TourVqrManager>.Instance.PlayBonusGame ();
			}
        }

        public void ResultBonusGame(BonusGameData data)
        {
        }

        /// <summary>
        /// Ham cap nhat jackpot
        /// </summary>
        public void UpdateJackpot()
        {
            // Player10 mode reads the single-tournament jackpot and every other mode reads the
            // multi-tournament one; both animate the same counter.
            if (SlotManager<TourVqrManager>.Instance.CurMode == ETourMode.Player10)
            {
                BDontDestroySingleton<GameManager>.Instance.Connector.GetJackpotTournament(delegate(long response)
                {
                    container.TxtJackpot.StartIncreaseTo(response);
                });
            }
            else
            {
                BDontDestroySingleton<GameManager>.Instance.Connector.GetJackpotMultiTournament(delegate(long response)
                  {
                      container.TxtJackpot.StartIncreaseTo(response);
                  });
            }
        }

        public void ShowMessage(string message, float time = 3.0f)
        {
            // The popup's confirm action does nothing. An open message also ends any auto spin in
            // progress.
            container.PopupConfirm.Show(message, () => {}, null);
            if (spinView.IsAutoSpin)
            {
                StopAutoSpin();
            }

        }

        public void HideMessage()
        {
            container.PopupConfirm.Hide();
        }

        /// <summary>
        /// Does the same as HideMessage: it hides the popup.
        /// </summary>
        public void ClearMessage()
        {
            container.PopupConfirm.Hide();
        }
    }
}
