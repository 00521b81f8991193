/*
 * Runs a SignalR hub client for one tournament game. Init connects with the player's auth cookie
 * to a URL chosen by the lobby's current mode, then registers handlers for server pushes. InitDone
 * hides the loading screen and starts play. Pushed events store the latest game and room data on
 * this hub and pass ranks, balance, countdown and session errors to the TourVqrManager singleton.
 * The request methods (JoinRoom, Spin, PlayBonus, PlayBonusAll, FinnishTour) each call a hub
 * method and act on the reply's Code, sending successes to the manager's views or bonus manager.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DraleTiaPlugin.Hubs;

namespace Assets.Scripts.Server
{
    /// <summary>
    /// Other code reads the public fields for the latest pushed game and room state; they are only
    /// written from the server event handlers below.
    /// </summary>
    public class TourVqrHub : SlotHub
    {
        /// <summary>
        /// Set only by joinRoomSuccess, and only when that room is accepted by one of its first two
        /// branches.
        /// </summary>
        public int Roomid;

        /// <summary>
        /// Also copied to the manager's GamePlayer when the manager exists, so both refer to the
        /// same pushed object.
        /// </summary>
        public Model.Tournament.HangvangTour.JoinGameModel GameInfo;

        public Model.Tournament.HangvangTour.RoomModel RoomInfo;

        /// <summary>
        /// Captured once in Init and used only there to pick the hub URL.
        /// </summary>
        public Manager.Tournament.ETourMode CurMode;

        /// <summary>
        /// The hub name given to the base constructor is later passed to InitClient as base.Name.
        /// </summary>
        public TourVqrHub() : base("gameHub")
        {
        }

        public override void Init()
        {
            // A second Init call returns here, so a second client is not set up and
            // AddListenFromServer does not register every handler again.
            if (this.IsInit)
            {
                return;
            }
            // The mode must be read before the URL choice below, because it decides which hub URL
            // is used.
            this.CurMode = BSingleton<Manager.Tournament.LobbyTournamentManager>.Instance.CurMode;
            // Shown here and hidden in InitDone, so it stays up for the whole connection setup.
            BDontDestroySingleton<GameManager>.Instance.ShowLoading();
            // Player10 uses TourVqrHubUrl; every other mode uses TourVqrMultiHubUrl.
            string url = (this.CurMode != Manager.Tournament.ETourMode.Player10) ? BDontDestroySingleton<GameManager>.Instance.DomainInfo.TourVqrMultiHubUrl : BDontDestroySingleton<GameManager>.Instance.DomainInfo.TourVqrHubUrl;
            base.InitClient(base.Name, url, BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookie, this);
            // Handlers are registered right after InitClient, before any request method is called.
            this.AddListenFromServer();
        }

        public override void InitDone()
        {
            // Loading is hidden only after base.InitDone has run, and PlayNow comes last.
            base.InitDone();
            BDontDestroySingleton<GameManager>.Instance.HideLoading();
            this.PlayNow();
        }

        public void AddListenFromServer()
        {
            base.On<Model.Tournament.HangvangTour.JoinGameModel>("joinGameSuccess", delegate (Model.Tournament.HangvangTour.JoinGameModel gameInfo)
            {
                this.GameInfo = gameInfo;
                if (SlotManager<Manager.Tournament.TourVqrManager>.Instance != null)
                {
                    SlotManager<Manager.Tournament.TourVqrManager>.Instance.GamePlayer = gameInfo;
                }
            });
            base.On<Model.Tournament.HangvangTour.RoomModel>("joinRoomSuccess", delegate (Model.Tournament.HangvangTour.RoomModel room)
            {
                // The room is accepted for the lobby when the lobby exists and the room id equals
                // its CurType as an int, e.g. CurType cast to 3 and RoomId 3.
                if (BSingleton<Manager.Tournament.LobbyTournamentManager>.Instance != null && room.RoomId == (int) BSingleton<Manager.Tournament.LobbyTournamentManager>.Instance.CurType)
                {
                    // With no game manager yet, the tournament game is opened first; the check
                    // below only updates ranks if the manager exists by then.
                    if (SlotManager<Manager.Tournament.TourVqrManager>.Instance == null)
                    {
                        BDontDestroySingleton<GameManager>.Instance.MenuManager.ChooseGame(GameManager.EGame.Tournament);
                    }
                    this.Roomid = room.RoomId;
                    this.RoomInfo = room;
                    if (SlotManager<Manager.Tournament.TourVqrManager>.Instance != null)
                    {
                        SlotManager<Manager.Tournament.TourVqrManager>.Instance.UpdateRank(room.SessionData.TopPlayers);
                    }
                }
                else if (SlotManager<Manager.Tournament.TourVqrManager>.Instance != null)
                {
                    // Not the lobby's selected room, but a game manager is already running: treat
                    // it as the session in play and refresh ranks, the balance display, the
                    // "#"+SessionId label and GamePlayer.Balance.
                    this.Roomid = room.RoomId;
                    this.RoomInfo = room;
                    SlotManager<Manager.Tournament.TourVqrManager>.Instance.UpdateRank(room.SessionData.TopPlayers);
                    SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.container.TxtNormelorNumber.SetTo(room.PlayerData.Balance);
                    SlotManager<Manager.Tournament.TourVqrManager>.Instance.TxtSession.text = "#" + room.SessionData.SessionId;
                    SlotManager<Manager.Tournament.TourVqrManager>.Instance.GamePlayer.Balance = room.PlayerData.Balance;
                }
                else
                {
                    // No matching lobby room and no running game: show a message for 3 seconds,
                    // close the lobby dialog and reset the hub.
                    BDontDestroySingleton<GameManager>.Instance.ShowMessage("Bạn đang chơi ở phòng khác, hoàn thành màn chơi để tiếp tục!", 3f);
                    if (BSingleton<Manager.Tournament.LobbyTournamentManager>.Instance != null)
                    {
                        BSingleton<Manager.Tournament.LobbyTournamentManager>.Instance.PanelDialog.SetActive(false);
                    }
                    base.Reset();
                }
            });
            base.On<List<Assets.Scripts.Model.Tournament.DataUser>>("dataTopUser", delegate (List<Assets.Scripts.Model.Tournament.DataUser> data)
            {
                if (SlotManager<Manager.Tournament.TourVqrManager>.Instance != null)
                {
                    SlotManager<Manager.Tournament.TourVqrManager>.Instance.UpdateRank(data);
                }
            });
            // Each push updates the countdown; zero or a negative time also ends play.
            base.On<long>("timeRemaining", delegate (long time)
            {
                if (SlotManager<Manager.Tournament.TourVqrManager>.Instance != null)
                {
                    SlotManager<Manager.Tournament.TourVqrManager>.Instance.UpdateCountDown(time);
                    if (time <= 0L)
                    {
                        SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.HideAllView();
                        // The popup shows the player's TotalScore grouped by Utils.NumberGroup,
                        // and both of its actions return to the lobby.
                        SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.container.PopupConfirm.Show("Hết thời gian\nĐiểm của bạn: " + Utils.NumberGroup(SlotManager<Manager.Tournament.TourVqrManager>.Instance.GamePlayer.TotalScore), new System.Action(SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.menuPlayView.ReturnLobby), new System.Action(SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.menuPlayView.ReturnLobby));
                    }
                }
            });
            base.On<object>("errorSessionRoom", delegate (object data)
            {
                SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.HideAllView();
                // Both popup actions return to the lobby, the same as on timeout.
                SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.container.PopupConfirm.Show("Phiên chơi bị hủy", new System.Action(SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.menuPlayView.ReturnLobby), new System.Action(SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.menuPlayView.ReturnLobby));
            });
            base.On<object>("playerOtherDevice", delegate (object data)
            {
                // Resets the hub before loading MenuScene.
                base.Reset();
                BDontDestroySingleton<GameManager>.Instance.LoadScene("MenuScene");
            });
        }

        public void JoinRoom(Manager.Tournament.ETourType roomId)
        {
            base.Call("JoinRoom", delegate (BestHTTP.SignalR.Hubs.Hub hub, BestHTTP.SignalR.Messages.ClientMessage originalMessage, BestHTTP.SignalR.Messages.ResultMessage result)
            {
                // Only a negative Code is acted on; a non-negative reply does nothing here.
                Model.SlotTournament.JoinRoomStatus joinRoomStatus = JsonConvert.DeserializeObject<Model.SlotTournament.JoinRoomStatus>(BaseHub.DefaultEncoder.Encode(result.ReturnValue));
                if (joinRoomStatus.Code < 0L)
                {
                    // Known codes get a fixed client message in place of the server's Msg; other
                    // negative codes show the server's Msg as is.
                    if (joinRoomStatus.Code == -51L)
                    {
                        joinRoomStatus.Msg = "Bạn không đủ tiền để vào phòng";
                    }
                    if (joinRoomStatus.Code == -9999L || joinRoomStatus.Code == -1001L)
                    {
                        joinRoomStatus.Msg = "Bạn đã hết lượt rebuy hoặc đã hết thời gian vào phiên, vui lòng đợi phiên mới";
                    }
                    BDontDestroySingleton<GameManager>.Instance.ShowMessage(joinRoomStatus.Msg, 3f);
                    // After the reset, a game already running is sent back to the menu by
                    // RestartGame; with no manager, only the message is shown.
                    base.Reset();
                    if (SlotManager<Manager.Tournament.TourVqrManager>.Instance)
                    {
                        base.StartCoroutine(RestartGame());
                    }
                }
            }, new object[]
            {
                (int) roomId
            });
        }

        /// <summary>
        /// Waits the same 3 seconds the error message is shown, then loads MenuScene.
        /// </summary>
        private System.Collections.IEnumerator RestartGame()
        {
            yield return new UnityEngine.WaitForSeconds(3f);
            BDontDestroySingleton<GameManager>.Instance.LoadScene("MenuScene");
            yield break;
        }

        public void RegLeaveRoom(bool isLeave)
        {
            // The reply is ignored; only the call with the flag matters.
            base.Call("RegLeaveRoom", delegate (BestHTTP.SignalR.Hubs.Hub hub, BestHTTP.SignalR.Messages.ClientMessage originalMessage, BestHTTP.SignalR.Messages.ResultMessage result)
            {
            }, new object[]
            {
                isLeave
            });
        }

        public void LeaveRoom()
        {
            base.Call("LeaveRoom", delegate (BestHTTP.SignalR.Hubs.Hub hub, BestHTTP.SignalR.Messages.ClientMessage originalMessage, BestHTTP.SignalR.Messages.ResultMessage result)
            {
            }, null, new object[0]);
            // Logged right after sending, not when the reply arrives.
            Utils.Log("Call Finish");
        }

        public void Spin()
        {
            base.Call("Spin", delegate (BestHTTP.SignalR.Hubs.Hub hub, BestHTTP.SignalR.Messages.ClientMessage originalMessage, BestHTTP.SignalR.Messages.ResultMessage result)
            {
                Model.Tournament.HangvangTour.ResultSpinModel resultSpinModel = JsonConvert.DeserializeObject<Model.Tournament.HangvangTour.ResultSpinModel>(BaseHub.DefaultEncoder.Encode(result.ReturnValue));
                // A non-negative Code sends the spin result to the views; -1004 finishes the tour;
                // -1003 hides all views; any other code shows the server's Msg in a popup with no
                // callbacks.
                if (resultSpinModel.Code >= 0)
                {
                    SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.ResultSpin(resultSpinModel.ResultSpin);
                }
                else if (resultSpinModel.Code == -1004)
                {
                    this.FinnishTour();
                }
                else if (resultSpinModel.Code == -1003)
                {
                    SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.HideAllView();
                }
                else
                {
                    SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.container.PopupConfirm.Show(resultSpinModel.Msg, null, null);
                }
            }, null, new object[0]);
        }

        public void PlayBonus(int itemId)
        {
            base.Call("PlayBonus", delegate (BestHTTP.SignalR.Hubs.Hub hub, BestHTTP.SignalR.Messages.ClientMessage originalMessage, BestHTTP.SignalR.Messages.ResultMessage result)
            {
                Model.Tournament.HangvangTour.ResultBonusModel resultBonusModel = JsonConvert.DeserializeObject<Model.Tournament.HangvangTour.ResultBonusModel>(BaseHub.DefaultEncoder.Encode(result.ReturnValue));
                // A result is shown only when Code is non-negative and BonusData has at least one
                // entry; a success with empty BonusData, or any negative code other than -1003,
                // does nothing.
                if (resultBonusModel.Code >= 0 && resultBonusModel.ResultBonus.SpinData.BonusData.Count > 0)
                {
                    UnityEngine.Debug.Log(string.Concat(new object[]
                {
                    "Step:",
                    resultBonusModel.ResultBonus.SpinData.BonusStep,
                    ";curr:",
                    BSingleton<Manager.Tournament.VqrTour.Manager.VqrTourBonusManager>.Instance.CurrentTurn
                }));
                    // ShowResultButton runs while CurrentTurn still holds the previous step;
                    // CurrentTurn is set to the new BonusStep only afterwards.
                    BSingleton<Manager.Tournament.VqrTour.Manager.VqrTourBonusManager>.Instance.ShowResultButton(resultBonusModel);
                    BSingleton<Manager.Tournament.VqrTour.Manager.VqrTourBonusManager>.Instance.CurrentTurn = resultBonusModel.ResultBonus.SpinData.BonusStep;
                }
                else if (resultBonusModel.Code == -1003)
                {
                    SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.HideAllView();
                }
            }, new object[]
            {
                itemId
            });
        }

        public void PlayBonusAll()
        {
            base.Call("PlayBonusAll", delegate (BestHTTP.SignalR.Hubs.Hub hub, BestHTTP.SignalR.Messages.ClientMessage originalMessage, BestHTTP.SignalR.Messages.ResultMessage result)
            {
                Model.Tournament.HangvangTour.ResultBonusModel resultBonusModel = JsonConvert.DeserializeObject<Model.Tournament.HangvangTour.ResultBonusModel>(BaseHub.DefaultEncoder.Encode(result.ReturnValue));
                if (resultBonusModel.Code >= 0)
                {
                    // The bonus manager's hiding sequence runs as a coroutine started on this hub.
                    base.StartCoroutine(BSingleton<Manager.Tournament.VqrTour.Manager.VqrTourBonusManager>.Instance.HideWhenPlayAll(resultBonusModel));
                }
                else if (resultBonusModel.Code == -1003)
                {
                    SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.HideAllView();
                }
            }, null, new object[0]);
        }

        public void FinnishTour()
        {
            // The reply's content is not read; once any reply arrives, the views run FinishTour.
            base.Call("FinishTour", delegate (BestHTTP.SignalR.Hubs.Hub hub, BestHTTP.SignalR.Messages.ClientMessage originalMessage, BestHTTP.SignalR.Messages.ResultMessage result)
            {
                SlotManager<Manager.Tournament.TourVqrManager>.Instance.Views.FinishTour();
            }, null, new object[0]);
            Utils.Log("Call Finish");
        }

        public void ViewRoom(long roomId)
        {
        }
    }
}
