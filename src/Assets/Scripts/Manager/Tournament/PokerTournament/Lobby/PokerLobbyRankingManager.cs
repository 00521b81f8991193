/*
 * Shows a paged poker tournament leaderboard for a chosen day, week, month or year. Each tab
 * button sets the period type, recolors the tabs, shows the matching dropdowns and calls Init,
 * which resets the date fields to today, rebuilds every dropdown and requests the chart through
 * GetData. The reply lands in MappingData, which caches the list and the local player's entry.
 * MappingDataByPage then fills ten rows per page, plus an extra row for the player when their
 * entry is not on the page. Each dropdown change updates one date field and requests the chart
 * again.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Model.Tournament.PokerTournament;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    public class PokerLobbyRankingManager : MonoBehaviour
    {
        public Dropdown DrDay;
        public Dropdown DrWeek;
        public Dropdown DrMonth;
        public Dropdown DrYear;
        public Button BtnDay;
        public Button BtnWeek;
        public Button BtnMonth;
        public Button BtnYears;
        public Button BtnClose;
        public Button BtnPre;
        public Button BtnNext;
        public Text TxtCurrentPage;
        /// <summary>
        /// Needs at least eleven elements: indexes 0 to 9 hold a page and index 10 holds the
        /// player's own row.
        /// </summary>
        public List<PokerLobbyRankingElement> ListRankingElements;

        private string _curDate;
        private int _curPage = 1;
        private int _curDay = 1;
        private int _curMonth = 1;
        private int _curWeek = 1;
        /// <summary>
        /// Year dropdown index 0 stands for 2017, so this base must match CreateDrYears and
        /// OnDrYearChanged.
        /// </summary>
        private int _curYears = 2017;
        /// <summary>
        /// Period type sent to the server: 1 day, 2 week, 3 month, 4 year, as set by the
        /// ShowRankingBy methods.
        /// </summary>
        private int _typeTab = 1;
        private List<TournamentCharts> _listCharts;
        /// <summary>
        /// The player's entry in the full list, or null when absent; kept so it can be pinned when
        /// it is not on the current page.
        /// </summary>
        private TournamentCharts _myChart;

        /// <summary>
        /// On first activation Unity runs OnEnable before Start, so the dropdown values set by that
        /// first Init fire no change handlers.
        /// </summary>
        void Start()
        {
            DrDay.onValueChanged.AddListener(OnDrDayChanged);
            DrWeek.onValueChanged.AddListener(OnDrWeekChanged);
            DrMonth.onValueChanged.AddListener(OnDrMonthChanged);
            DrYear.onValueChanged.AddListener(OnDrYearChanged);
            BtnNext.onClick.AddListener(NextPage);
            BtnPre.onClick.AddListener(PrePage);
            BtnDay.onClick.AddListener(ShowRankingByDay);
            BtnWeek.onClick.AddListener(ShowRankingByWeek);
            BtnMonth.onClick.AddListener(ShowRankingByMonth);
            BtnYears.onClick.AddListener(ShowRankingByYear);
            BtnClose.onClick.AddListener(() => gameObject.SetActive(false));
        }

        void OnEnable()
        {
            // Every enable resets the view to the day tab and today's date.
            ShowRankingByDay();
        }

        private void Init()
        {
            _curDay = DateTime.Now.Day;
            _curMonth = DateTime.Now.Month;
            var cul = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            var cal = cul.Calendar;
            // Week number follows the current culture's week rule and first weekday, the same rule
            // CreateDrWeek uses to count weeks, so the dropdown index lines up.
            _curWeek = cal.GetWeekOfYear(DateTime.Now, cul.CalendarWeekRule, cul.FirstDayOfWeek);
            _curYears = DateTime.Now.Year;
            // Each Create call clears and refills a dropdown, then sets its value; when that value
            // changes, Unity fires the change handler, which can send extra GetData requests
            // before the final one below.
            CreateDrDay();
            CreateDrWeek();
            CreateDrMonth();
            CreateDrYears();
            GetData();
        }

        private void GetData()
        {
            // Week tab sends the first date of the selected week as MM/dd/yyyy; other tabs send
            // month/day/year unpadded, e.g. March 5 2024 becomes "3/5/2024", so the month and year
            // tabs still carry the current day and month fields.
            _curDate = _typeTab == 2 ? Utils.FirstDateOfWeek(_curWeek, _curYears).ToString("MM/dd/yyyy") : _curMonth + "/" + _curDay + "/" + _curYears;
            // MappingData runs as the callback when the reply arrives.
            BDontDestroySingleton<GameManager>.Instance.Connector.GetChartsPoker(_typeTab, _curDate, 1, 100, MappingData);
        }

        private void MappingData(List<TournamentCharts> data)
        {
            _listCharts = data;
            // Matched by AccountID across the whole list, not just one page.
            _myChart = _listCharts.Find(x => x.AccountID == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID);
            // A new reply always restarts at page one.
            _curPage = 1;
            MappingDataByPage(_curPage);
        }

        private void NextPage()
        {
            // Relies on MappingDataByPage disabling BtnNext on the last page to keep the page in
            // range.
            _curPage = _curPage + 1;
            MappingDataByPage(_curPage);
        }

        private void PrePage()
        {
            // Relies on MappingDataByPage disabling BtnPre on page one to keep the page at 1 or
            // above.
            _curPage = _curPage - 1;
            MappingDataByPage(_curPage);
        }

        private void MappingDataByPage(int page)
        {
            // Before the first reply arrives there is nothing to show.
            if (_listCharts == null) return;
            TxtCurrentPage.text = page.ToString();
            // Hides every row, including the pinned row at index 10, so only the rows filled below
            // stay visible.
            for (var i = 0; i < ListRankingElements.Count; i++)
            {
                ListRankingElements[i].gameObject.SetActive(false);
            }
            Utils.Enable(BtnPre, page > 1);
            // A page starts at index (page-1)*10; if the list has no entry there, e.g. 20 entries
            // on page 3, no rows are shown. An empty list shows no rows on page 1.
            if (_listCharts.Count <= (page - 1) * 10)
            {
                Utils.Disable(BtnNext);
                return;
            }
            List<TournamentCharts> curListCharts;
            // Last page: with 23 entries, page 3 takes GetRange(20, 3) and disables Next;
            // otherwise exactly ten entries are taken and Next stays enabled.
            if (_listCharts.Count <= page * 10)
            {
                Utils.Disable(BtnNext);
                curListCharts = _listCharts.GetRange((page - 1) * 10, _listCharts.Count - (page - 1) * 10);
            }
            else
            {
                Utils.Enable(BtnNext);
                curListCharts = _listCharts.GetRange((page - 1) * 10, 10);
            }
            for (var i = 0; i < curListCharts.Count; i++)
            {
                ListRankingElements[i].MappingData(curListCharts[i]);
            }
            // isOnList checks only the current page.
            var isOnList = curListCharts.Find(c => c.AccountID == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID);
            // Pins the player's row in slot 10 only when they are ranked somewhere but not on this
            // page.
            if (_myChart == null || isOnList != null) return;
            ListRankingElements[10].MappingData(_myChart);
        }

        /// <summary>
        /// Day view shows the day and month dropdowns and hides the week one; no tab changes the
        /// year dropdown's visibility.
        /// </summary>
        private void ShowRankingByDay()
        {
            _typeTab = 1;
            BtnDay.image.color = Utils.HexToColor("00D9F8FF");
            BtnMonth.image.color = Utils.HexToColor("38195FFF");
            BtnWeek.image.color = Utils.HexToColor("38195FFF");
            BtnYears.image.color = Utils.HexToColor("38195FFF");
            DrDay.gameObject.SetActive(true);
            DrMonth.gameObject.SetActive(true);
            DrWeek.gameObject.SetActive(false);
            Init();
        }

        private void ShowRankingByMonth()
        {
            // Month tab keeps only the month dropdown among day, week and month.
            _typeTab = 3;
            BtnDay.image.color = Utils.HexToColor("38195FFF");
            BtnMonth.image.color = Utils.HexToColor("00D9F8FF");
            BtnWeek.image.color = Utils.HexToColor("38195FFF");
            BtnYears.image.color = Utils.HexToColor("38195FFF");
            DrDay.gameObject.SetActive(false);
            DrMonth.gameObject.SetActive(true);
            DrWeek.gameObject.SetActive(false);
            Init();
        }

        private void ShowRankingByWeek()
        {
            // Week tab keeps only the week dropdown among day, week and month.
            _typeTab = 2;
            BtnDay.image.color = Utils.HexToColor("38195FFF");
            BtnMonth.image.color = Utils.HexToColor("38195FFF");
            BtnWeek.image.color = Utils.HexToColor("00D9F8FF");
            BtnYears.image.color = Utils.HexToColor("38195FFF");
            DrDay.gameObject.SetActive(false);
            DrMonth.gameObject.SetActive(false);
            DrWeek.gameObject.SetActive(true);
            Init();
        }

        private void ShowRankingByYear()
        {
            // Year tab hides the day, month and week dropdowns.
            _typeTab = 4;
            BtnDay.image.color = Utils.HexToColor("38195FFF");
            BtnMonth.image.color = Utils.HexToColor("38195FFF");
            BtnWeek.image.color = Utils.HexToColor("38195FFF");
            BtnYears.image.color = Utils.HexToColor("00D9F8FF");
            DrDay.gameObject.SetActive(false);
            DrMonth.gameObject.SetActive(false);
            DrWeek.gameObject.SetActive(false);
            Init();
        }

        private void OnDrDayChanged(int value)
        {
            // Dropdown indexes are zero-based, so index 0 is day 1.
            _curDay = value + 1;
            GetData();
        }

        private void OnDrWeekChanged(int value)
        {
            _curWeek = value + 1;
            GetData();
        }

        private void OnDrMonthChanged(int value)
        {
            _curMonth = value + 1;
            // The day list is rebuilt because the month's length changes; if the chosen day
            // exceeds it, e.g. day 31 in February, Unity clamps the dropdown to the last day and
            // its change handler updates _curDay.
            CreateDrDay();
            GetData();
        }

        private void OnDrYearChanged(int value)
        {
            // Index 0 is 2017, so index 3 is 2020.
            _curYears = value + 2017;
            // Both the day count (leap February) and the week count depend on the year.
            CreateDrDay();
            CreateDrWeek();
            GetData();
        }

        private void CreateDrDay()
        {
            DrDay.ClearOptions();
            var newDatass = new List<Dropdown.OptionData>();
            // DaysInMonth makes the list 28 to 31 entries long, e.g. 29 for February 2024.
            var day = DateTime.DaysInMonth(_curYears, _curMonth);
            for (var i = 1; i <= day; i++)
            {
                // Labels zero-pad single digits, e.g. 5 becomes "05".
                var opt = new Dropdown.OptionData
                {
                    text = "Ngày " + (i < 10 ? "0" + i : i.ToString())
                };
                newDatass.Add(opt);
            }
            DrDay.AddOptions(newDatass);
            DrDay.value = _curDay - 1;
        }

        private void CreateDrWeek()
        {
            DrWeek.ClearOptions();
            var cul = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            var cal = cul.Calendar;
            // December 31 falls in the year's last week, so its week number is the count of weeks
            // to offer, usually 52 or 53.
            var yourDate = new DateTime(_curYears, 12, 31);
            var weekNum = cal.GetWeekOfYear(yourDate, cul.CalendarWeekRule, cul.FirstDayOfWeek);
            var newDatass = new List<Dropdown.OptionData>();
            for (var i = 1; i <= weekNum; i++)
            {
                // Each label shows the week number and its first and last dates as dd/MM/yyyy,
                // taken from Utils.
                var opt = new Dropdown.OptionData
                {
                    text = "Tuần " + i + " (" + Utils.FirstDateOfWeek(i, _curYears).ToString("dd/MM/yyyy") + "-" + Utils.LastDateOfWeek(i, _curYears).ToString("dd/MM/yyyy") + ")"
                };
                newDatass.Add(opt);
            }
            DrWeek.AddOptions(newDatass);
            DrWeek.value = _curWeek - 1;
        }

        private void CreateDrMonth()
        {
            DrMonth.ClearOptions();
            var newDatass = new List<Dropdown.OptionData>();
            for (var i = 1; i <= 12; i++)
            {
                var opt = new Dropdown.OptionData
                {
                    text = "Tháng " + (i < 10 ? "0" + i : i.ToString())
                };
                newDatass.Add(opt);
            }
            DrMonth.AddOptions(newDatass);
            DrMonth.value = _curMonth - 1;
        }

        private void CreateDrYears()
        {
            DrYear.ClearOptions();
            var newDatass = new List<Dropdown.OptionData>();
            // Years run from 2017 to the current year, so index = year - 2017.
            for (var i = 2017; i <= _curYears; i++)
            {
                var opt = new Dropdown.OptionData { text = "Năm " + i };
                newDatass.Add(opt);
            }
            DrYear.AddOptions(newDatass);
            DrYear.value = _curYears - 2017;
        }
    }
}
