/*
 * Client side of a SignalR hub for a tournament slot game. Init picks the hub URL from the lobby's
 * tournament mode, connects with the login cookie and registers the server-push handlers. InitDone
 * then hides the loading screen and calls PlayNow. Server pushes store the joined game and room in
 * this object's fields and forward ranks, balance and countdown to the TourSamTruyenManager
 * singleton. The player actions (spin, bonus, X2, leave) call hub methods by name, re-encode each
 * reply to JSON, read its Code and pass the result to the game views or managers.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Tournament;
using Assets.Scripts.Manager.Tournament.StTour.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Model.SlotTournament;
using Assets.Scripts.Model.Tournament;
using Assets.Scripts.Model.Tournament.SamTruyenTour;
using BestHTTP.SignalR.Messages;
using BestHTTP.SignalR.Hubs;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace Assets.Scripts.Server
{
    /// <summary>
    /// Hub client for the tournament mode; the constructor gives the base class the hub name
    /// "gameHub".
    /// </summary>
    public class TourStHub : SlotHub
    {
        /// <summary>
        /// Set only in the two joinRoomSuccess branches that accept the room; otherwise it keeps
        /// its old value.
        /// </summary>
        public int Roomid;

        #region Model

        /// <summary>
        /// Last joinGameSuccess payload; the same object is also handed to the game manager as its
        /// GamePlayer.
        /// </summary>
        public StJoinGameSucess GameInfo;
        public StJoinRoomSucess RoomInfo;
        /// <summary>
        /// Copied from the lobby once, at Init, and used only to choose the hub URL.
        /// </summary>
        public ETourMode CurMode;

        #endregion

        #region Constructers

        public TourStHub() : base("gameHub")
        {
        }

        #endregion

        #region Base

        public override void Init()
        {
            // Stops a second call from reconnecting and registering every server handler twice.
            if (IsInit)
            {
                return;
            }
            CurMode = LobbyTournamentManager.Instance.CurMode;
            GameManager.Instance.ShowLoading();
            // For example, mode Player10 connects to TourStHubUrl, and every other mode connects
            // to TourStMultiHubUrl.
            var hubUrl = CurMode != ETourMode.Player10 ? GameManager.Instance.DomainInfo.TourStMultiHubUrl : GameManager.Instance.DomainInfo.TourStHubUrl;
            InitClient(Name, hubUrl, GameManager.Instance.Connector.AuthenCookie, this);
            // Handlers are registered right after the client is set up, so they are in place
            // before InitDone triggers PlayNow.
            AddListenFromServer();
        }

        /// <summary>
        /// Runs after the base setup finishes: it hides the loading screen shown in Init and starts
        /// play.
        /// </summary>
        public override void InitDone()
        {
            base.InitDone();
            GameManager.Instance.HideLoading();
            PlayNow();
        }

        #endregion


        #region public

        public void AddListenFromServer()
        {
            On<StJoinGameSucess>("joinGameSuccess", gameInfo =>
            {
                Debug.Log(JsonConvert.SerializeObject(gameInfo));
                GameInfo = gameInfo;
                if (SlotManager<TourSamTruyenManager>.Instance != null)
                    SlotManager<TourSamTruyenManager>.Instance.GamePlayer = gameInfo;
            });

            // Three cases. If the room id equals the lobby's CurType cast to int, the room is
            // accepted, and the tournament game is opened first when no game manager exists. If it
            // does not match but a game manager is running, the room is still taken as current. If
            // neither holds, the player is told to finish the other room, and the hub is reset.
            On<StJoinRoomSucess>("joinRoomSuccess", room =>
            {
                if (LobbyTournamentManager.Instance != null &&
                    room.RoomId == (int) LobbyTournamentManager.Instance.CurType)
                {
                    if (SlotManager<TourSamTruyenManager>.Instance == null)
                        GameManager.Instance.MenuManager.ChooseGame(GameManager.EGame.Tournament);
                    Roomid = room.RoomId;
                    RoomInfo = room;
                    if (SlotManager<TourSamTruyenManager>.Instance != null)
                    {
                        // Refreshes only if the manager exists after ChooseGame; otherwise only
                        // the fields are stored.
                        SlotManager<TourSamTruyenManager>.Instance.UpdateRank(room.SessionData.TopPlayers);
                        SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtNormelorNumber.SetTo(room.PlayerData
                            .Balance);
                        
                    }
                }
                else if (SlotManager<TourSamTruyenManager>.Instance != null)
                {
                    Roomid = room.RoomId;
                    RoomInfo = room;
                    SlotManager<TourSamTruyenManager>.Instance.UpdateRank(room.SessionData.TopPlayers);
                    SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtNormelorNumber.SetTo(room.PlayerData
                        .Balance);
                    // Only this branch updates the session label and the manager's player balance.
                    SlotManager<TourSamTruyenManager>.Instance.TxtSession.text = "#" + room.SessionData.SessionId;
                    SlotManager<TourSamTruyenManager>.Instance.GamePlayer.Balance = room.PlayerData.Balance;
                }
                else
                {
                    GameManager.Instance.ShowMessage("Bạn đang chơi ở phòng khác, hoàn thành màn chơi để tiếp tục!", 3f);
                    if (LobbyTournamentManager.Instance != null)
                    {
                        // Closes the lobby dialog before the reset so it does not stay open after
                        // the join was refused.
                        LobbyTournamentManager.Instance.PanelDialog.SetActive(false);
                    }
                    Reset();
                }
            });
            
            
            // Replaces the ranking shown in game with the pushed list; ignored when no game is
            // open.
            On<List<DataUser>>("dataTopUser", data =>
            {
                if (SlotManager<TourSamTruyenManager>.Instance != null)
                {
                    SlotManager<TourSamTruyenManager>.Instance.UpdateRank(data);
                }
            });

            // Each tick updates the countdown. At zero or below, all views close and a popup shows
            // the player's total score, and both of its buttons return to the lobby.
            On<long>("timeRemaining", time =>
            {
                if (SlotManager<TourSamTruyenManager>.Instance != null)
                {
                    SlotManager<TourSamTruyenManager>.Instance.UpdateCountDown(time);
                    if (time <= 0)
                    {
                        SlotManager<TourSamTruyenManager>.Instance.Views.HideAllView();
                        SlotManager<TourSamTruyenManager>.Instance.Views.container.PopupConfirm.Show(
                                "Hết thời gian\nĐiểm của bạn: " +
                                SlotManager<TourSamTruyenManager>.Instance.GamePlayer.TotalScore.NumberGroup(),
                                TourStMenuManager.Instance.ReturnLobby, TourStMenuManager.Instance.ReturnLobby);
                    }
                }
            });
            // Session-cancelled push: closes the game views and offers only a return to the lobby.
            On<object>("errorSessionRoom", data =>
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.HideAllView();
                SlotManager<TourSamTruyenManager>.Instance.Views.container.PopupConfirm.Show(
                        "Phiên chơi bị hủy", TourStMenuManager.Instance.ReturnLobby,
                        TourStMenuManager.Instance.ReturnLobby);
            });
            // Sent when the account is used elsewhere: the hub is reset and the menu scene is
            // loaded with no prompt.
            On<object>("playerOtherDevice", data =>
            {
                Reset();
                GameManager.Instance.LoadScene("MenuScene");
            });
        }

        /// <summary>
        /// Only failures are handled here; on success the room data arrives through
        /// joinRoomSuccess. A negative Code shows a message: codes -51, -9999 and -1001 get fixed
        /// local texts in place of the server's Msg. The hub is then reset, and if a game is open
        /// the menu is reloaded three seconds later.
        /// </summary>
        public void JoinRoom(ETourType roomId)
        {
            Call("JoinRoom", (hub, originalMessage, result) =>
            {
                JoinRoomStatus status = JsonConvert.DeserializeObject<JoinRoomStatus>(DefaultEncoder.Encode(result.ReturnValue));
                if (status.Code < 0)
                {
                    if (status.Code == -51)
                        status.Msg = "Bạn không đủ tiền để vào phòng";
                    if (status.Code == -9999 || status.Code == -1001)
                        status.Msg =
                            "Bạn đã hết lượt rebuy hoặc đã hết thời gian vào phiên, vui lòng đợi phiên mới";
                    GameManager.Instance.ShowMessage(status.Msg);
                    Reset();
                    if (SlotManager<TourSamTruyenManager>.Instance)
                    {
                        StartCoroutine(RestartGame());
                    }
                }
            }, roomId);
        }

        /// <summary>
        /// The three-second wait leaves time to read the error message before the scene changes.
        /// </summary>
        IEnumerator RestartGame()
        {
            yield return new WaitForSeconds(3);
            GameManager.Instance.LoadScene("MenuScene");
        }

        public void RegLeaveRoom(bool isLeave)
        {
            // Sends the leave flag; the reply is ignored.
            Call("RegLeaveRoom", (hub, originalMessage, result) => { }, isLeave);
        }

        public void LeaveRoom()
        {
            Call("LeaveRoom", (hub, originalMessage, result) =>
            {
                
            });
            // Logged as soon as the call is sent, not when the server replies.
            Utils.Log("Call Finish");
        }

        /// <summary>
        /// A Code of zero or more sends the spin result to the views; -1004 ends the tour, and
        /// -1003 closes all views. Any other negative Code shows the server's Msg in a popup with
        /// no callbacks.
        /// </summary>
        public void Spin()
        {
            Call("Spin", (hub, originalMessage, result) =>
            {
                var res = JsonConvert.DeserializeObject<StResultSpin>(DefaultEncoder.Encode(result.ReturnValue));
                if (res.Code >= 0)
                    SlotManager<TourSamTruyenManager>.Instance.Views.ResultSpin(res.ResultSpin);
                else if (res.Code == -1004)
                    FinnishTour();
                else if (res.Code == -1003)
                {
                    SlotManager<TourSamTruyenManager>.Instance.Views.HideAllView();
                }
                else
                    SlotManager<TourSamTruyenManager>.Instance.Views.container.PopupConfirm.Show(res.Msg, null, null);
            });
        }
        
        /// <summary>
        /// Plays one bonus item. -1000 turns the bonus buttons back on so the player can pick
        /// again, and -1003 closes the views. Other negative codes give no feedback.
        /// </summary>
        public void PlayBonus(int itemId)
        {
            Call("PlayBonus", (hub, originalMessage, result) =>
            {
                var res = JsonConvert.DeserializeObject<StResultBonus>(DefaultEncoder.Encode(result.ReturnValue));
                if (res.Code >= 0)
                    SlotManager<TourSamTruyenManager>.Instance.Views.ResultBonusGame(res);
                else
                {
                    if (res.Code == -1003)
                    {
                        SlotManager<TourSamTruyenManager>.Instance.Views.HideAllView();
                    }
                    if (res.Code == -1000)
                        TourStBonusManager.Instance.Enable_All_Bonus_Button();
                }
            }, itemId);
        }

        public void PlayBonusAll()
        {
            Call("PlayBonusAll", (hub, originalMessage, result) =>
            {
                var res = JsonConvert.DeserializeObject<StResultBonus>(DefaultEncoder.Encode(result.ReturnValue));
                if (res.Code >= 0)
                    StartCoroutine(TourStBonusManager.Instance.CheckResultPlayAll(res));
                else
                {
                    if (res.Code == -1003)
                    {
                        SlotManager<TourSamTruyenManager>.Instance.Views.HideAllView();
                    }
                    // Shown for every failure, including -1003 after the views close.
                    GameManager.Instance.ShowMessage(res.Msg);
                }
            });
            Utils.Log("Call PlayBonusGameAll");
        }

        public void FinnishTour()
        {
            // The client method is spelled FinnishTour, but the hub method called is "FinishTour".
            // The end screen is shown whenever a reply arrives, whatever it contains.
            Call("FinishTour", (hub, originalMessage, result) =>
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.FinishTour();
            });
            Utils.Log("Call Finish");
        }

        public void PlayX2()
        {
            Call("PlayX2", (hub, originalMessage, result) =>
            {
                var res = JsonConvert.DeserializeObject<StResultX2Game>(DefaultEncoder.Encode(result.ReturnValue));
                // The reply goes to the views without its Code being checked.
                SlotManager<TourSamTruyenManager>.Instance.Views.ResultX2Game(res);
            });
            Utils.Log("PlayX2");
        }
        
        public void StopX2()
        {
            Call("StopX2", (hub, originalMessage, result) =>
            {
                // The X2 manager's stop handler runs only once the server replies.
                TourStX2Manager.Instance.OnClick_StopX2Game();
            });
        }
        
        public void ViewRoom(long roomId)
        {
        }

        #endregion
    }
}
