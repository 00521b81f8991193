/*
 * Drives a VIP tournament detail popup with three tabs for info, participants and rules.
 * MappingRoomInfo is the entry point: it stores the session, fills the info texts, restarts the
 * remaining-time countdown and requests the ranking list. MappingTopPlayer receives that list
 * asynchronously and decides which of the Rebuy and Join buttons to show. The participants tab
 * stays unreachable until the ranking has arrived, and disabling the popup hides both action
 * buttons again, so they reflect only the latest ranking callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Model.Tournament.PokerTournament;

namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    public class PokerRoomVipDetail : MonoBehaviour
    {
        #region Variables

        public GameObject PanelInfo;

        public GameObject PanelTopPlayer;

        public GameObject PanelRule;

        public Button BtnInfo;

        public Button BtnParticipants;

        public Button BtnRule;

        public Button BtnClose;

        public Button BtnRebuy;

        public Button BtnJoinGame;

        public Text TxtTourId;

        public Text TxtStartTime;

        public Text TxtCloseTime;

        public Text TxtRemainTime;

        public Text TxtFee;

        public Text TxtChipStart;

        public Text TxtRemainEnter;

        public Text TxtJackpot;

        public Text TxtNumPlayer;

        public Text TxtColumn1;

        public Text TxtColumn2;

        public Text TxtColumn3;

        public Text TxtColumn4;

        public RectTransform RectTopPlayer;

        public ScrollRect ScrollTopPlayer;

        /// <summary>
        /// Handle of the running countdown, kept so a second MappingRoomInfo call can stop the old
        /// one instead of running two timers on the same text.
        /// </summary>
        private Coroutine _countDownCo;
        private TournamentSession _roomInfo;
        /// <summary>
        /// Null until the top-player request answers; ShowTopPlayer relies on that to ignore clicks
        /// made too early.
        /// </summary>
        private List<Ranking> _listRanking;

        #endregion

        #region Public Methods

        // Use this for initialization
        private void Start()
        {
            BtnClose.onClick.AddListener(ClosePopup);
            BtnRebuy.onClick.AddListener(RebuyTour);
            BtnParticipants.onClick.AddListener(ShowTopPlayer);
            BtnRule.onClick.AddListener(ShowRoomRule);
            BtnInfo.onClick.AddListener(ShowRoomInfo);
            BtnJoinGame.onClick.AddListener(JoinGame);
            // Invoking the Info button runs ShowRoomInfo, so the popup opens on the info tab with
            // its highlight colours set.
            BtnInfo.onClick.Invoke();
        }

        private void OnEnable()
        {
            // Scrolls the participant list back to the top each time the popup is shown.
            ScrollTopPlayer.verticalNormalizedPosition = 1;
        }

        private void RebuyTour()
        {
            GameManager.Instance.PokerTourHub.PlayerRegister(_roomInfo.TournamentID);
        }

        private void JoinGame()
        {
            // The remaining time is handed to the hub before the menu switches to the tournament
            // game.
            GameManager.Instance.PokerTourHub.FakeSession(_roomInfo.RemainTime,_roomInfo.TournamentID);
            GameManager.Instance.MenuManager.ChooseGame(GameManager.EGame.PokerTournament);
        }

        public void ClosePopup()
        {
            gameObject.SetActive(false);
            // Resets the tournament hub, including any state set by Init in MappingRoomInfo.
            GameManager.Instance.PokerTourHub.Reset();
        }

        public void MappingRoomInfo(TournamentVipInfo roomInfo)
        {
            _roomInfo = roomInfo.TourInfo;
            // The hub is initialised only for a session whose countdown, counted in seconds by
            // CountDown, is below 600; a null session skips this and hides the popup below.
            if (_roomInfo != null && _roomInfo.RemainTime<600)
            {
                GameManager.Instance.PokerTourHub.Init((ETourType)_roomInfo.RoomID, _roomInfo.TournamentID);
            }
            if (_roomInfo == null)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            TxtTourId.text = "GIẢI ĐẤU (#" + _roomInfo.TournamentID + ")";
            TxtStartTime.text = _roomInfo.StartTime.Hour + "h:" + _roomInfo.StartTime.ToString("mm") + " " +
                                _roomInfo.StartTime.ToString("dd/MM");
            TxtCloseTime.text = _roomInfo.CloseTime.Hour + "h:" + _roomInfo.CloseTime.ToString("mm") + " " +
                                _roomInfo.CloseTime.ToString("dd/MM");
            TxtFee.text = Utils.NumberGroup(_roomInfo.PrizeValue);
            // The jackpot is the fee times the entry count, e.g. 10,000 × 50 entries = 500,000.
            TxtJackpot.text = Utils.NumberGroup(_roomInfo.PrizeValue*_roomInfo.Entry);
            TxtChipStart.text = Utils.NumberGroup(_roomInfo.Chips);
            if (_countDownCo != null)
            {
                StopCoroutine(_countDownCo);
            }
            _countDownCo = StartCoroutine(CountDown(_roomInfo.RemainTime));
            // The ranking arrives later through MappingTopPlayer, which then sets the action
            // buttons.
            GameManager.Instance.Connector.GetPokerTopPlayerVip(_roomInfo.TournamentID, MappingTopPlayer);
            BtnInfo.onClick.Invoke();
        }

        private void MappingTopPlayer(List<Ranking> listRanking)
        {
            _listRanking = listRanking;
            var myRank = _listRanking.Find(x => x.AccountID == GameManager.Instance.AccountInfo.AccountID);
            if (myRank != null)
            {
                // Remaining entries are 2 minus the player's used entries, so Entry 0 shows 2 and
                // Entry 1 shows 1.
                TxtRemainEnter.text = (2 - myRank.Entry).ToString();
                if (myRank.Entry == 0)
                {
                    // With no entry used and time still left, Rebuy is hidden and Join is offered
                    // only once fewer than 600 seconds remain; otherwise Join stays hidden from
                    // OnDisable.
                    if (_roomInfo.RemainTime > 0)
                    {
                        BtnRebuy.gameObject.SetActive(false);
                        if (_roomInfo.RemainTime<600)
                        {
                            BtnJoinGame.gameObject.SetActive(true);                    
                        }
                    }
                    else
                    {
                        BtnJoinGame.gameObject.SetActive(false);
                        // Once the countdown has run out, Rebuy depends only on the session's
                        // Available flag.
                        BtnRebuy.gameObject.SetActive(_roomInfo.Available);
                    }
                }
                else if (myRank.Entry < 2)
                {
                    BtnJoinGame.gameObject.SetActive(false);
                    BtnRebuy.gameObject.SetActive(_roomInfo.Available);
                }
                else
                {
                    // At two or more entries only a message is shown, and both buttons stay as
                    // OnDisable left them.
                    GameManager.Instance.MessageConfirmer.Show("Bạn đã hết số lượt Re-Buy", null, null);
                }
            }
            else
            {
                // A player missing from the ranking gets neither button.
                BtnJoinGame.gameObject.SetActive(false);
                BtnRebuy.gameObject.SetActive(false);
            }
        }

        private void ShowRoomInfo()
        {
            PanelInfo.SetActive(true);
            PanelTopPlayer.SetActive(false);
            PanelRule.SetActive(false);
            BtnInfo.image.color = Utils.HexToColor("5FEEF1FF");
            BtnParticipants.image.color = Utils.HexToColor("655678FF");
            BtnRule.image.color = Utils.HexToColor("655678FF");
        }

        private void ShowRoomRule()
        {
            PanelInfo.SetActive(false);
            PanelTopPlayer.SetActive(false);
            PanelRule.SetActive(true);
            BtnInfo.image.color = Utils.HexToColor("655678FF");
            BtnParticipants.image.color = Utils.HexToColor("655678FF");
            BtnRule.image.color = Utils.HexToColor("5FEEF1FF");
        }

        private void ShowTopPlayer()
        {
            if (_listRanking == null)
                return;
            PanelInfo.SetActive(false);
            PanelRule.SetActive(false);
            PanelTopPlayer.SetActive(true);
            BtnInfo.image.color = Utils.HexToColor("655678FF");
            BtnParticipants.image.color = Utils.HexToColor("5FEEF1FF");
            BtnRule.image.color = Utils.HexToColor("655678FF");
            TxtNumPlayer.text = "Số lượt đăng ký: "+_roomInfo.Entry+"/1500    "+"Số người chơi: "+_roomInfo.Players+"/1500";
            // The content height grows at 26 per row only past ten rows, e.g. 20 rows give 520;
            // smaller lists keep the prefab height.
            if (_listRanking.Count>10)
            {
                RectTopPlayer.sizeDelta = new Vector2(580,_listRanking.Count*26);
            }
            // The columns are cleared first because the loop appends, and each tab click rebuilds
            // them.
            TxtColumn1.text = string.Empty;
            TxtColumn2.text = string.Empty;
            TxtColumn3.text = string.Empty;
            TxtColumn4.text = string.Empty;
            for (int i = 0; i < _listRanking.Count; i++)
            {
                // The first three rows leave the rank cell as a bare line break; from the fourth
                // row on, the current player's rank and name are coloured yellow.
                TxtColumn1.text += i<3 ? "\n\r" : (_listRanking[i].AccountID != GameManager.Instance.AccountInfo.AccountID ?(i+1)+ "\n\r" : "<color=yellow>" + (i + 1) + "\n\r</color>");
                TxtColumn2.text += _listRanking[i].AccountID != GameManager.Instance.AccountInfo.AccountID ? _listRanking[i].Nickname + "\n\r" : "<color=yellow>" + _listRanking[i].Nickname + "\n\r</color>";
                TxtColumn3.text += Utils.NumberGroup(_listRanking[i].Chips) + "\n\r";
                TxtColumn4.text += Utils.NumberGroup(_listRanking[i].PrizeValue) + "\n\r";
            }
        }

        /// <summary>
        /// Counts down from the given seconds, refreshing the text once per second, and ends by
        /// writing zeros; a time of zero or less writes zeros at once.
        /// </summary>
        private IEnumerator CountDown(int time)
        {
            while (time > 0)
            {
                TxtRemainTime.text = Utils.SecondToDateTime(time);
                time--;
                yield return new WaitForSeconds(1f);
            }
            TxtRemainTime.text = "00:00:00";
        }

        #endregion

        private void OnDisable ()
        {
            // Stopping all coroutines ends the countdown; MappingRoomInfo starts a new one.
            StopAllCoroutines();
            BtnJoinGame.gameObject.SetActive(false);
            BtnRebuy.gameObject.SetActive(false);
        }
    }
}
