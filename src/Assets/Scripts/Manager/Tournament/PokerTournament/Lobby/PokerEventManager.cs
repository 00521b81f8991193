/*
 * Drives the poker event leaderboard panel, which has a day tab, a month tab and a rules tab. Each
 * time the panel is enabled, it switches to the day tab. Both ranking tabs call Init, which resets
 * the selection to today, rebuilds the day, month and year dropdowns, and requests charts for the
 * current tab and date, page 1, size 100. Changes to the dropdowns update the matching date field
 * and request again. Each response replaces _listCharts and goes back to page 1, and paging then
 * slices that cached list ten rows at a time into ListRankingElements, passing _typeTab so each
 * row can pick its prize text.
 */
namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    using System;
    using System.Collections.Generic;

    using Assets.Scripts.Model.Tournament.PokerTournament;
    using UnityEngine;
    using UnityEngine.UI;

    public class PokerEventManager : MonoBehaviour
    {
        public Dropdown DrDay;
        public Dropdown DrMonth;
        public Dropdown DrYear;
        public Button BtnDay;
        public Button BtnMonth;
        public Button BtnClose;
        public Button BtnPre;
        public Button BtnNext;
        public Button BtnRule;
        public GameObject PanelRanking;
        public GameObject PanelRule;
        public Text TxtCurrentPage;
        public Text TxtRuleContent;
        public List<PokerEventElement> ListRankingElements;
        private int _curPage = 1;
        /// <summary>
        /// Selected day, month and year; the dropdown handlers and Init keep these in step with the
        /// dropdown selections.
        /// </summary>
        private int _curDay = 1;
        private int _curMonth = 1;
        private int _curYears = 2017;
        /// <summary>
        /// The date string last sent to the server, built in GetData.
        /// </summary>
        private string _curDate;
        /// <summary>
        /// 1 for the day tab and 3 for the month tab; it is sent to the server and passed to each
        /// row to choose its prize table.
        /// </summary>
        private int _typeTab = 1;
        private List<TournamentCharts> _listCharts;

        private void Start()
        {
            this.DrDay.onValueChanged.AddListener(this.OnDrDayChanged);
            this.DrMonth.onValueChanged.AddListener(this.OnDrMonthChanged);
            this.DrYear.onValueChanged.AddListener(this.OnDrYearChanged);

            this.BtnNext.onClick.AddListener(this.NextPage);
            this.BtnPre.onClick.AddListener(this.PrePage);

            this.BtnDay.onClick.AddListener(this.ShowRankingByDay);
            this.BtnMonth.onClick.AddListener(this.ShowRankingByMonth);

            this.BtnClose.onClick.AddListener(() => { this.gameObject.SetActive(false); });
            this.BtnRule.onClick.AddListener(this.ShowRule);
            // The rules text comes from the game config and is set once here rather than each time
            // the panel opens.
            this.TxtRuleContent.text = GameManager.GameConfig.EventConfig.PokerTourEventRule;
        }

        private void OnEnable()
        {
            // OnEnable runs before Start on the first activation, so this first load happens
            // before the button and dropdown listeners are attached.
            this.ShowRankingByDay();
        }

        /// <summary>
        /// Puts the selection back on today's date each time a tab is chosen, then fills the
        /// dropdowns before fetching, so their selections match the date sent.
        /// </summary>
        private void Init()
        {
            this._curDay = DateTime.Now.Day;
            this._curMonth = DateTime.Now.Month;
            this._curYears = DateTime.Now.Year;

            this.CreateDrDay();
            this.CreateDrMonth();
            this.CreateDrYears();
            this.GetData();
        }

        private void GetData()
        {
            // The order is month/day/year with no zero padding; the day is included even on the
            // month tab, where its dropdown is hidden.
            this._curDate = this._curMonth + "/" + this._curDay + "/" + this._curYears;
            BDontDestroySingleton<GameManager>.Instance.Connector.GetChartsPoker(this._typeTab, this._curDate, 1, 100, this.MappingData);
        }

        private void MappingData(List<TournamentCharts> data)
        {
            this._listCharts = data;
            this._curPage = 1;
            this.MappingDataByPage(this._curPage);
        }

        private void NextPage()
        {
            this._curPage++;
            this.MappingDataByPage(this._curPage);
        }

        private void PrePage()
        {
            this._curPage--;
            this.MappingDataByPage(this._curPage);
        }

        /// <summary>
        /// Same paging as the history list: ten rows per page, Next turned off on the last page or
        /// past the end, Pre turned off on page 1.
        /// </summary>
        private void MappingDataByPage(int page)
        {
            if (this._listCharts == null)
                return;
            this.TxtCurrentPage.text = page.ToString();
            // ListRankingElements must hold at least ten elements.
            for (var i = 0; i < 10; i++)
                this.ListRankingElements[i].gameObject.SetActive(false);
            Utils.Enable(this.BtnPre, page > 1);
            if (this._listCharts.Count <= (page - 1) * 10)
            {
                Utils.Disable(this.BtnNext);
                return;
            }
            List<TournamentCharts> listPageRoom;
            if (this._listCharts.Count <= page * 10)
            {
                Utils.Disable(this.BtnNext);
                listPageRoom = this._listCharts.GetRange((page - 1) * 10, this._listCharts.Count - (page - 1) * 10);
            }
            else
            {
                Utils.Enable(this.BtnNext);
                listPageRoom = this._listCharts.GetRange((page - 1) * 10, 10);
            }
            for (var i = 0; i < listPageRoom.Count; i++)
                this.ListRankingElements[i].MappingData(listPageRoom[i], this._typeTab);
        }

        private void ShowRule()
        {
            this.PanelRanking.SetActive(false);
            this.PanelRule.SetActive(true);
            // The active tab's button gets the first colour and the other two get the second, and
            // each tab method repeats this pattern.
            this.BtnRule.image.color = Utils.HexToColor("00D9F8FF");
            this.BtnMonth.image.color = Utils.HexToColor("38195FFF");
            this.BtnDay.image.color = Utils.HexToColor("38195FFF");
        }

        private void ShowRankingByDay()
        {
            this.PanelRanking.SetActive(true);
            this.PanelRule.SetActive(false);
            this._typeTab = 1;
            this.BtnDay.image.color = Utils.HexToColor("00D9F8FF");
            this.BtnMonth.image.color = Utils.HexToColor("38195FFF");
            this.BtnRule.image.color = Utils.HexToColor("38195FFF");
            this.DrDay.gameObject.SetActive(true);
            this.DrMonth.gameObject.SetActive(true);
            this.Init();
        }

        private void ShowRankingByMonth()
        {
            this.PanelRanking.SetActive(true);
            this.PanelRule.SetActive(false);
            this._typeTab = 3;
            this.BtnDay.image.color = Utils.HexToColor("38195FFF");
            this.BtnMonth.image.color = Utils.HexToColor("00D9F8FF");
            this.BtnRule.image.color = Utils.HexToColor("38195FFF");
            // The month tab hides only the day dropdown; the year dropdown is never toggled here.
            this.DrDay.gameObject.SetActive(false);
            this.DrMonth.gameObject.SetActive(true);
            this.Init();
        }

        private void OnDrDayChanged(int value)
        {
            // Dropdown indices are zero-based, so index 0 is day 1.
            this._curDay = value + 1;
            this.GetData();
        }

        private void OnDrMonthChanged(int value)
        {
            this._curMonth = value + 1;
            // Changing the month rebuilds the day list because the number of days differs, e.g. 31
            // options for month 1 and 30 for month 4.
            this.CreateDrDay();
            this.GetData();
        }

        private void OnDrYearChanged(int value)
        {
            // Index 0 maps to 2017, matching the first option built by CreateDrYears.
            this._curYears = value + 2017;
            // The year matters for the day list only when February is selected, where a leap year
            // adds day 29.
            this.CreateDrDay();
            this.GetData();
        }

        private void CreateDrDay()
        {
            this.DrDay.ClearOptions();
            // DateTime.DaysInMonth takes year then month and returns 28 to 31.
            var numDays = DateTime.DaysInMonth(this._curYears, this._curMonth);
            var dropdownOption = new List<Dropdown.OptionData>();
            for (var i = 1; i <= numDays; i++)
            {
                var dropdown = new Dropdown.OptionData();
                dropdown.text = "Ngày " + (i < 10 ? "0" + i : i.ToString());
                dropdownOption.Add(dropdown);
            }
            this.DrDay.AddOptions(dropdownOption);
            // Restores the selection to the stored day after the options are replaced.
            this.DrDay.value = this._curDay - 1;
        }

        private void CreateDrMonth()
        {
            this.DrMonth.ClearOptions();
            var dropdownOption = new List<Dropdown.OptionData>();
            for (var i = 1; i <= 12; i++)
            {
                var dropdown = new Dropdown.OptionData();
                dropdown.text = "Tháng " + (i < 10 ? "0" + i : i.ToString());
                dropdownOption.Add(dropdown);
            }
            this.DrMonth.AddOptions(dropdownOption);
            this.DrMonth.value = this._curMonth - 1;
        }

        private void CreateDrYears()
        {
            this.DrYear.ClearOptions();
            var dropdownOption = new List<Dropdown.OptionData>();
            // Builds eleven options, from 2017 to 2027, so option index = year - 2017.
            for (var i = 2017; i <= 2027; i++)
            {
                var dropdown = new Dropdown.OptionData();
                dropdown.text = "Năm " + i;
                dropdownOption.Add(dropdown);
            }
            this.DrYear.AddOptions(dropdownOption);
            this.DrYear.value = this._curYears - 2017;
        }
    }
}
