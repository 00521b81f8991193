/*
 * Shows a poker tournament's details and its player ranking in one panel with two tabs.
 * MappingTourInfo stores the tournament, opens the panel and requests the ranking, and the reply
 * arrives in MappingTopPlayer. The two buttons switch tabs through ShowInfo and ShowTopPlayer,
 * which read the stored _tourInfo and _topPlayer. Each tab fills its texts from these fields every
 * time it is opened.
 */
using Assets.Scripts.Model.Tournament.PokerTournament;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.PokerTournament
{
    public class TourPokerInfoManager : MonoBehaviour
    {
        #region Holder
        public Button BtnClose;
        public Button BtnInfo;
        public Button BtnRanking;
        public GameObject PanelInfo;
        public GameObject PanelTopPlayer;
        public Text TxtLabel;
        public Text TxtTopPlayer1;
        public Text TxtTopPlayer2;
        public Text TxtTopPlayer3;
        public Text TxtTopPlayer4;
        public Text TxtRemainTime;
        public Text TxtRemainHuman;
        public Text TxtRanking;
        public Text TxtFee;
        public Text TxtTotalRegister;
        public Text TxtCurLevel;
        public Text TxtCurBlinds;
        public Text TxtNextLevel;
        public Text TxtNextBlinds;
        public Text TxtJackpot;
        public RectTransform RectTopPlayer;
        public ScrollRect ScrollTopPlayer;
        #endregion
        #region Variable
        private PokerTournamentInfo _tourInfo;
        private PokerTopPlayer _topPlayer;
        #endregion
        #region Unity Callback
        void Start()
        {
            BtnInfo.onClick.AddListener(ShowInfo);
            BtnRanking.onClick.AddListener(ShowTopPlayer);
        }
        /// <summary>
        /// A normalized position of 1 is the top, so the ranking list starts scrolled up every time
        /// the panel is shown.
        /// </summary>
        void OnEnable()
        {
            ScrollTopPlayer.verticalNormalizedPosition = 1;
        }
        #endregion
        #region Main Method
        public void MappingTourInfo(PokerTournamentInfo info)
        {
            _tourInfo = info;
            // Activating first runs OnEnable on an inactive panel, which resets the scroll before
            // any data arrives.
            gameObject.SetActive(true);
            TxtLabel.text = "POKER (#" + info.TourInfo.TournamentID + ")";
            // MappingTopPlayer is passed as the callback and runs when the ranking reply arrives.
            GameManager.Instance.Connector.GetTopPlayerPoker(_tourInfo.TourInfo.TournamentID, MappingTopPlayer, false, 1, 500);
        }
        private void MappingTopPlayer(PokerTopPlayer topPlayer)
        {
            _topPlayer = topPlayer;
            // When the current account is not in the returned rows, Find gives null and the
            // ranking text keeps its previous value.
            var rank = topPlayer.Data.Find(p => p.AccountID == GameManager.Instance.AccountInfo.AccountID);
            if (rank != null)
            {
                TxtRanking.text = rank.Rank + "/" + _tourInfo.TotalPlayer;
            }
            // Once ranking data arrives, the ranking tab is opened.
            ShowTopPlayer();
        }
        /// <summary>
        /// The active tab's button takes the first colour and the other button the second;
        /// ShowTopPlayer applies the same two colours the other way round.
        /// </summary>
        private void ShowInfo()
        {
            BtnInfo.image.color = Utils.HexToColor("5FEEF1FF");
            BtnRanking.image.color = Utils.HexToColor("655678FF");
            PanelInfo.SetActive(true);
            PanelTopPlayer.SetActive(false);
            if (_tourInfo != null)
            {
                // The jackpot is BetValue times Entry; for example 1000 × 50 shows 50000 after
                // formatting by Utils.NumberGroup.
                TxtJackpot.text = Utils.NumberGroup(_tourInfo.TourInfo.BetValue * _tourInfo.TourInfo.Entry);
                TxtRemainTime.text = Utils.SecondToDateTime(_tourInfo.RemainTime);
                TxtRemainHuman.text = _tourInfo.CurrentPlayer.ToString();
                TxtFee.text = Utils.NumberGroup(_tourInfo.TourInfo.BetValue);
                TxtTotalRegister.text = _tourInfo.TotalPlayer.ToString();

                TxtCurLevel.text = _tourInfo.CurrentLevel.LevelID.ToString();
                TxtCurBlinds.text = "Blind " + _tourInfo.CurrentLevel.SmallBlind + "/" + _tourInfo.CurrentLevel.BigBlind + " Ante " + _tourInfo.CurrentLevel.Ante;

                TxtNextLevel.text = _tourInfo.NextLevel.LevelID.ToString();
                TxtNextBlinds.text = "Blind " + _tourInfo.NextLevel.SmallBlind + "/" + _tourInfo.NextLevel.BigBlind + " Ante " + _tourInfo.NextLevel.Ante;
            }
        }
        private void ShowTopPlayer()
        {
            // Before the first reply the ranking button does nothing and the info tab stays open.
            if (_topPlayer == null) return;
            PanelInfo.SetActive(false);
            PanelTopPlayer.SetActive(true);
            BtnInfo.image.color = Utils.HexToColor("655678FF");
            BtnRanking.image.color = Utils.HexToColor("5FEEF1FF");
            // With more than 10 rows the content grows to 32 units per row, so 25 rows gives a
            // height of 800. It is never reduced for shorter lists.
            if (_topPlayer.Data.Count > 10)
            {
                RectTopPlayer.sizeDelta = new Vector2(819, _topPlayer.Data.Count * 32);
            }
            TxtTopPlayer1.text = string.Empty;
            TxtTopPlayer2.text = string.Empty;
            TxtTopPlayer3.text = string.Empty;
            TxtTopPlayer4.text = string.Empty;
            for (int i = 0; i < _topPlayer.Data.Count; i++)
            {
                // The first three rows get only a line break in the rank column. In this column
                // and the nickname column, the current account's row is wrapped in yellow
                // rich-text tags.
                TxtTopPlayer1.text += i < 3 ? "\n\r" : _topPlayer.Data[i].AccountID != GameManager.Instance.AccountInfo.AccountID ? (i + 1) + "\n\r" : "<color=yellow>" + (i + 1) + "\n\r</color>";
                TxtTopPlayer2.text += _topPlayer.Data[i].AccountID != GameManager.Instance.AccountInfo.AccountID ? _topPlayer.Data[i].Nickname + "\n\r" : "<color=yellow>" + _topPlayer.Data[i].Nickname + "\n\r</color>";
                TxtTopPlayer3.text += Utils.NumberGroup(_topPlayer.Data[i].Chips) + "\n\r";
                TxtTopPlayer4.text += Utils.NumberGroup(_topPlayer.Data[i].PrizeValue) + "\n\r";
            }
        }
        #endregion
    }
}
