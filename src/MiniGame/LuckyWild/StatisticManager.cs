/*
 * Loads ranking or history rows from the connector, keeps the whole response and shows it ten rows
 * per page in column Text fields. GetTopAccount and GetHistory set the state and currency, show
 * the loading indicator and request data. Their callbacks set up the pager and show page 1. Pager
 * clicks and currency buttons go through _state: paging redraws from the kept list, while a
 * currency switch fetches again.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.LuckyWild;
using UnityEngine;
using UnityEngine.UI;

namespace MiniGame.LuckyWild
{
    /// <summary>
    /// Paged panel for Lucky Wild rankings and spin history in two currencies. Type 1 has Normelor
    /// selected, any other type has Xu. Pages hold ten rows each.
    /// </summary>
    public class StatisticManager : BSingleton<StatisticManager>
    {
        /// <summary>
        /// Chooses which kept list and which render method OnClickPage and the currency buttons
        /// use.
        /// </summary>
        private enum State
        {
            Rank,
            History
        }

        public GameObject Container;
        public Button BtnNormelor;
        public Button BtnXu;
        public Text TxtTitle;
        public Button BtnClose;

        public GameObject PanelRank;
        public GameObject PanelHistory;

        /// <summary>
        /// Each column is one Text whose lines form the rows. Every row must add exactly one line
        /// to each column to keep the columns lined up.
        /// </summary>
        public Text TxtRankTime;
        public Text TxtRankName;
        public Text TxtRankBet;
        public Text TxtRankWin;
        public Text TxtRankMultiplier;
        public Text TxtRankType;
        
        public Text TxtHistorySession;
        public Text TxtHistoryTime;
        public Text TxtHistoryBet;
        public Text TxtHistoryWin;
        public Text TxtHistoryMultiplier;

        public Text TxtNotify;

        public GameObject Loading;
        public PageManager PagesManage;

        /// <summary>
        /// The whole responses are kept so page changes can redraw without a new request.
        /// </summary>
        private List<LWRankModel> _rankResponse = new List<LWRankModel>();
        private List<LWHistoryModel> _historyResponse = new List<LWHistoryModel>();

        private State _state;
        private int _rankPage;
        private int _totalRankPages;
        private int _historyPage;
        private int _totalHistoryPages;
        private int _moneyType;

        private void Start()
        {
            BtnNormelor.onClick.AddListener(OnClickNormelor);
            BtnXu.onClick.AddListener(OnClickXu);
            BtnClose.onClick.AddListener(OnClickClose);
            // The pager reports the chosen page number to OnClickPage.
            PagesManage.CallLoadPage = OnClickPage;
        }

        private void OnDisable()
        {
            Reset();
        }

        public void GetTopAccount(int betType)
        {
            Reset();
            Container.SetActive(true);
            Loading.SetActive(true);
            PanelHistory.SetActive(false);
            TxtTitle.text = "BẢNG XẾP HẠNG";
            _state = State.Rank;
            _moneyType = betType;
            SetBtnNormelorXu(betType);
            // Rows are kept only when the response is non-empty. An empty response leaves the
            // older list in place and shows a no-data notice instead.
            GameManager.Instance.Connector.GetTopAccountLuckyWild(betType, 100, response =>
            {
                PanelRank.transform.localPosition = Vector3.zero;

                PanelRank.transform.localScale = Vector3.one;
                PanelRank.SetActive(true);

                // The page count is set before the empty check, so an empty response gives the
                // pager 0 pages.
                _totalRankPages = CalculatePages(response.Count);
                PagesManage.LoadTotalPage(_totalRankPages);
                if (response.Count > 0)
                {
                    _rankResponse.Clear();
                    _rankResponse = response;
                    ShowTopAccount(response, 1);
                }
                else
                {
                    Loading.SetActive(false);
                    TxtNotify.text = "Không có dữ liệu...";
                }
            });
        }

        private void ShowTopAccount(List<LWRankModel> response, int page)
        {
            // Reset runs first because every column is built with +=.
            Reset();
            _rankPage = page;
            try
            {
                // Page p covers indexes (p-1)*10 to (p-1)*10+9, so page 3 is 20 to 29. With 25
                // rows, reading index 25 throws and the empty catch ends the loop, leaving five
                // rows. The throw comes before any append, so no row is half written.
                for (int i = (_rankPage-1)*10; i < (_rankPage - 1) * 10 + 10; i++)
                {
                    TxtRankTime.text += (response[i].DateFormat + "\n");
                    TxtRankName.text += (response[i].Nickname + "\n");
                    TxtRankBet.text += (SetBetValue(response[i].RoomID) + "\n");
                    TxtRankWin.text += (response[i].PrizeValue.NumberGroup() + "\n");
                    // The multiplier shows only when both the multiplier and the prize are
                    // positive. Otherwise a blank line keeps the column lined up.
                    if (response[i].WildMultiplier > 0 && response[i].PrizeValue>0)
                    {
                        TxtRankMultiplier.text += (response[i].WildMultiplier + "x" + "\n");
                    }
                    else
                        TxtRankMultiplier.text += "\n";
                    TxtRankType.text += "Nổ hũ\n";
                }
            }
            catch { }
            
            // This runs even when the loop ended by exception, so the loading indicator clears on
            // short pages too.
            TxtNotify.text = string.Empty;
            Loading.SetActive(false);
        }

        public void GetHistory(int betType)
        {
            Reset();
            Container.SetActive(true);
            Loading.SetActive(true);
            PanelRank.SetActive(false);
            TxtTitle.text = "LỊCH SỬ";
            _state = State.History;
            _moneyType = betType;
            SetBtnNormelorXu(betType);
            GameManager.Instance.Connector.GetHistoryLuckyWild(betType, 100, response =>
            {
                PanelHistory.transform.localPosition = Vector3.zero;

                PanelHistory.transform.localScale = Vector3.one;
                PanelHistory.SetActive(true);

                _totalHistoryPages = CalculatePages(response.Count);
                PagesManage.LoadTotalPage(_totalHistoryPages);
                if (response.Count > 0)
                {
                    _historyResponse.Clear();
                    _historyResponse = response;
                    ShowHistory(response, 1);
                }
                else
                {
                    Loading.SetActive(false);
                    TxtNotify.text = "Không có dữ liệu...";
                }
            });
        }

        private void ShowHistory(List<LWHistoryModel> response, int page)
        {
            Reset();
            _historyPage = page;
            try
            {
                // Same paging as ShowTopAccount, but here any positive multiplier is shown,
                // whatever the prize.
                for (int i = (_historyPage-1)*10; i < (_historyPage - 1) * 10 +10; i++)
                {
                    TxtHistorySession.text += (response[i].SpinID + "\n");
                    TxtHistoryTime.text += (response[i].DateFormat + "\n");
                    TxtHistoryBet.text += (SetBetValue(response[i].RoomID) + "\n");
                    TxtHistoryWin.text += (response[i].PrizeValue.NumberGroup() + "\n");
                    if (response[i].WildMultiplier > 0)
                        TxtHistoryMultiplier.text += (response[i].WildMultiplier + "x" + "\n");
                    else
                        TxtHistoryMultiplier.text += "\n";
                }
            }
            catch { }
            
            TxtNotify.text = string.Empty;
            Loading.SetActive(false);
        }

        private void SetBtnNormelorXu(int type)
        {
            // The selected currency's button is disabled, so only the other one can be clicked.
            if (type == 1)
            {
                BtnNormelor.interactable = false;
                BtnXu.interactable = true;
            }
            else
            {
                BtnNormelor.interactable = true;
                BtnXu.interactable = false;
            }
        }

        /// <summary>
        /// Blanks every column of both panels and the notice. It is called before each render and
        /// on close or disable.
        /// </summary>
        private void Reset()
        {
            TxtRankTime.text = string.Empty;
            TxtRankName.text = string.Empty;
            TxtRankBet.text = string.Empty;
            TxtRankWin.text = string.Empty;
            TxtRankMultiplier.text = string.Empty;
            TxtRankType.text = string.Empty;
            TxtHistorySession.text = string.Empty;
            TxtHistoryTime.text = string.Empty;
            TxtHistoryBet.text = string.Empty;
            TxtHistoryWin.text = string.Empty;
            TxtHistoryMultiplier.text = string.Empty;
            TxtNotify.text = string.Empty;
        }

        private void OnClickNormelor()
        {
            // Fetches the open view again in the new currency, and the callback goes back to page
            // 1.
            _moneyType = 1;
            if (_state == State.Rank)
                GetTopAccount(1);
            else
                GetHistory(1);
        }

        private void OnClickXu()
        {
            _moneyType = 2;
            if (_state == State.Rank)
                GetTopAccount(2);
            else
                GetHistory(2);
        }

        /// <summary>
        /// Redraws from the kept list without a request. A page past the data leaves the columns
        /// empty.
        /// </summary>
        private void OnClickPage(int page)
        {
            if (_state == State.Rank)
                ShowTopAccount(_rankResponse, page);
            else
                ShowHistory(_historyResponse, page);
        }

        public void OnClickClose()
        {
            Reset();
            Container.gameObject.SetActive(false);
        }

        /// <summary>
        /// Rooms 1 to 3 map to fixed labels, and any other room shows an empty bet.
        /// </summary>
        private string SetBetValue(int room)
        {
            if (room == 1)
                return "1.000";
            if (room == 2)
                return "5.000";
            if (room == 3)
                return "10.000";
            return string.Empty;
        }

        private int CalculatePages(int count)
        {
            if (count == 0)
                return 0;
            // Divides by 10 and rounds up: 25 rows give 2 + 1 = 3 pages, and 30 rows give 3.
            return count % 10 != 0 ? count / 10 + 1 : count/10;
        }
    }
}
