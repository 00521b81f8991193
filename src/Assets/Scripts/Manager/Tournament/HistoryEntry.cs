/*
 * Fills one row of the tournament history list from an AccountHistory record and decides what its
 * action button does. Init clears the texts, listeners and countdown so a row can be reused. It
 * must run before each MappData, because ConvertStatus adds listeners without removing old ones.
 * MappData writes the texts and the status label and, while time remains, runs a once-per-second
 * countdown. Clicking the button resumes the game through the lobby's slot hub, opens the room
 * view or opens the session details, each fetched through the shared connector and handed to
 * LobbyTournamentManager.
 */
using System.Collections;
using Assets.Scripts.Model.Tournament;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament
{
    public class HistoryEntry : MonoBehaviour
    {
        public Text TxtGameType;
        
        public Text TxtBetValue;
        
        public Text TxtTime;

        public Text TxtRank;
        
        public Text TxtPrize;

        public Text TxtLabelDetail;

        public Text TxtStatus;

        private Coroutine _countdown;

        private AccountHistory _history;

        public Button BtnAction;

        public GameObject PanelDetail;

        public long SessionId;
        
        public long RoomId;

        private int _retry;

        public string GameName;
        
        /// <summary>
        /// Stops the countdown and closes the detail panel whenever the row is disabled.
        /// </summary>
        private void OnDisable()
        {
            if (_countdown != null) StopCoroutine(_countdown);
            PanelDetail.SetActive(false);
        }

        public void Init()
        {
            TxtPrize.text = string.Empty;
            TxtTime.text = string.Empty;
            GameName = string.Empty;
            SessionId = 0;
            _retry = 0;
            RoomId = 0;
            TxtGameType.text = string.Empty;
            TxtRank.text = string.Empty;
            TxtStatus.text = string.Empty;
            TxtBetValue.text = string.Empty;
            BtnAction.onClick.RemoveAllListeners();
            if(_countdown != null) StopCoroutine(_countdown);
        }

        /// <summary>
        /// stHistory is used only by ConvertStatus, as a second record whose remaining time and
        /// status also decide the label.
        /// </summary>
        public void MappData(AccountHistory history, AccountHistory stHistory)
        {
            _history = history;
            GameName = ConvertGameType(history.GameId);
            _retry = history.Retry;
            SessionId = history.GameSessionId;
            RoomId = history.RoomId;
            TxtGameType.text = ConvertGameType(history.GameId) + "\n(#" + history.GameSessionId + ")";
            // RoomId doubles as the tour type when asking the lobby for the room fee.
            TxtBetValue.text =
                Utils.NumberGroup(BSingleton<LobbyTournamentManager>.Instance.ConvertRoomFee((ETourType)history.RoomId));
            TxtPrize.text = Utils.NumberGroup(history.PrizeValue);
            // Rank shows position over player count, so position 3 of 10 gives "3/10"; a position
            // of 0 or below leaves it blank.
            TxtRank.text = (history.Position <= 0) ? string.Empty : (history.Position + "/" + history.Players);
            // Entries with no time left show the join time in the general date-time format; others
            // show the remaining time in the highlight colour, which the countdown keeps updating.
            TxtTime.text = history.RemainTime <= 0 ? history.JoinTime.ToString("g") : "<color=#FFCD00FF>" + Utils.SecondToDateTime(history.RemainTime) + "</color>";
            TxtStatus.text = ConvertStatus(history, stHistory);
            if(history.RemainTime <= 0) return;
            _countdown = StartCoroutine(CountDown(history.RemainTime));
        }

        /// <summary>
        /// The connector response is stored on the lobby before the lobby is told to show the
        /// detail view with the given retry count.
        /// </summary>
        private void ShowDetail(int retry)
        {
            PanelDetail.SetActive(true);
            TxtLabelDetail.text = GameName + " (#" + SessionId + ")";
            BDontDestroySingleton<GameManager>.Instance.Connector.GetDetailSessionTour(SessionId, (response) =>
            {
                BSingleton<LobbyTournamentManager>.Instance.GameDetailData = response;
                BSingleton<LobbyTournamentManager>.Instance.ShowGameDetail(1, retry);
            });
        }

        private void ViewRoom(AccountHistory data)
        {
            PanelDetail.SetActive(true);
            TxtLabelDetail.text = GameName + " (#" + SessionId + ")";
            // Multi-player sessions use the normal room-view request and other modes use the
            // Mode10 one. Both pass a flag that is true only for the Vqr game, and both store the
            // response and show the view with the current retry count.
            if (data.Mode == ETourMode.MultiPlayer)
            {
                BDontDestroySingleton<GameManager>.Instance.Connector.GetTourViewRoom(SessionId, (response) =>
                {
                    BSingleton<LobbyTournamentManager>.Instance.GameViewData = response;
                    BSingleton<LobbyTournamentManager>.Instance.ShowGameView(1, _retry);
                }, _history.GameId == ETourGame.Vqr);
            }
            else
            {
                BDontDestroySingleton<GameManager>.Instance.Connector.GetTourViewRoomMode10(SessionId, (response) =>
                {
                    Debug.Log(JsonConvert.SerializeObject(response));
                    BSingleton<LobbyTournamentManager>.Instance.GameViewData = response;
                    BSingleton<LobbyTournamentManager>.Instance.ShowGameView(1, _retry);
                }, _history.GameId == ETourGame.Vqr);
            }
        }
        
        /// <summary>
        /// Counts down from the given seconds, redrawing once a second; starting from 3 it shows 3,
        /// 2 and 1, then ends without drawing 0.
        /// </summary>
        private IEnumerator CountDown(long time)
        {
            while (time > 0)
            {
                TxtTime.text = "<color=#FFCD00FF>" + Utils.SecondToDateTime(time) + "</color>";
                time--;
                yield return new WaitForSeconds(1);
            }
        }

        /// <summary>
        /// Only St and Vqr have display names; any other game gives an empty string, which also
        /// leaves GameName empty.
        /// </summary>
        private string ConvertGameType(ETourGame game)
        {
            switch (game)
            {
                case ETourGame.St:
                    return "Sấm Truyền";
                case ETourGame.Vqr:
                    return "Vương quốc Normelor";
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets both the label and the button listener from the room status. A Continue room counts
        /// as running if either record has time left while its player status is Continue;
        /// &amp;&amp; binds tighter than ||, so each pair is tested on its own. Cancel only sets a
        /// label, End acts only when the second record has also ended, and any other status gives
        /// an empty label and no listener.
        /// </summary>
        private string ConvertStatus(AccountHistory vqrHistory, AccountHistory stHistory)
        {
            var status = string.Empty;
                switch (vqrHistory.Status)
                {
                    case RoomStatus.Continue:
                        var isCountinue = vqrHistory.RemainTime > 0 && vqrHistory.PlayerStatus == PlayerStatus.Continue ||
                                          stHistory.RemainTime > 0 && stHistory.PlayerStatus == PlayerStatus.Continue;
                                status = !isCountinue ? "Kết thúc" : "Tiếp tục";
                                // A record from a mode other than the lobby's current one is
                                // labelled "Xem" whatever its state, while the listener still
                                // follows isCountinue.
                                if (vqrHistory.Mode != BSingleton<LobbyTournamentManager>.Instance.CurMode)
                                {
                                    status = "Xem";
                                } 
                                
                                
                                if (isCountinue)
                                {
                                    
                                    // Resuming picks the St hub, or the Vqr hub for any other
                                    // game. It then sets the lobby's tour type from RoomId and the
                                    // current tour game before initialising the chosen hub.
                                    BtnAction.onClick.AddListener(() =>
                                    {
                                        if (vqrHistory.GameId == ETourGame.St)
                                        {
                                            BDontDestroySingleton<GameManager>.Instance.CurSlotHub = BSingleton<LobbyTournamentManager>.Instance.StHub;
                                        }
                                        else
                                        {
                                            BDontDestroySingleton<GameManager>.Instance.CurSlotHub = BSingleton<LobbyTournamentManager>.Instance.VqrHub;
                                        }
                                        BSingleton<LobbyTournamentManager>.Instance.CurType = (ETourType)(int)vqrHistory.RoomId;
                                        BDontDestroySingleton<GameManager>.Instance.CurTourGame = vqrHistory.GameId;
                                        BDontDestroySingleton<GameManager>.Instance.CurSlotHub.Init();
                                    });
                                }
                                else
                                {
                                    // A Continue room that is no longer running opens the room
                                    // view instead.
                                    BtnAction.onClick.AddListener(() =>
                                    {
                                        ViewRoom(vqrHistory);
                                    });
                                }

                        break;
                    case RoomStatus.Cancel:
                                status = "Hủy phiên";
                                break;
                    case RoomStatus.End:
                                if (stHistory.Status == RoomStatus.End)
                                {
                                    status = "Kết thúc";
                                    // Details open with the retry value the row holds at click
                                    // time.
                                    BtnAction.onClick.AddListener(() =>
                                    {
                                        ShowDetail(_retry);
                                    });
                                }
                                break;
                }
            return status;
        }
    }
}
