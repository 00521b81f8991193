/*
 * Drives a tabbed event panel with four views: golden tickets, the ticket chart, the player's own
 * tickets and the rules. The open view is kept in _curType and the chosen day in the date string.
 * Picking a tab or a calendar day goes through the same click handlers, which switch panels, set
 * the label, close the calendar and request that day's data from the game connector. Each response
 * callback blanks the old values and then writes straight into Text fields or row entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Assets.Scripts.Model.MiniPoker;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.MiniGame.MiniPoker.Event
{
    public class MiniPokerEventManager : MonoBehaviour
    {
        /// <summary>
        /// None has no branch in ShowFeature or ChangeValueDropDown, so passing it changes no
        /// panel.
        /// </summary>
        private enum ETypeRank
        {
            None = 0,
            GoldenTicket = 1,
            SieuCay = 2,
            MyTicket = 3,
            Guide = 4
        }

        public Text TxtLabel;
        public Text TxtDay;
        public Text TxtSpecialPrize;
        public Text TxtMyTicket;
        public Text TxtMyPrizeTicket;

        public Button BtnGodenTicket;
        public Button BtnSieucay;
        public Button BtnMyTicket;
        public Button BtnGuide;

        public GameObject PanelGodenTicket;
        public GameObject PanelSieuCay;
        public GameObject PanelMyTicket;
        public GameObject PanelGuide;

        /// <summary>
        /// The response callbacks fill these rows in list order, so the number of rows caps how
        /// many results are shown.
        /// </summary>
        public List<GoldenTicketEntry> GoldenTicketEntries;
        public List<EventSieuCayEntry> EventSieuCayEntries;

        public Calendar calendar;
        int _day;
        int _month;
        int _year;

        string date;

        ETypeRank _curType;
        void Start()
        {
            _curType = ETypeRank.GoldenTicket;
            _day = System.DateTime.Today.Day;
            _month = System.DateTime.Today.Month;
            _year = System.DateTime.Today.Year;
            // The string is the zero-padded month, then the day, then the full year, joined by
            // slashes; a day of 5 becomes 05. LoadWhenChooseDay builds the same format.
            date = _month.ToString("00") + "/" + _day.ToString("00") + "/" + _year.ToString();

            // Opens the golden-ticket tab and fetches its data before any click listeners are
            // attached.
            ChangeValueDropDown(_curType);

            // This is registered after the first load, so the first request always uses today's
            // date.
            calendar.CallWhenChooseDay = LoadWhenChooseDay;

            BtnGodenTicket.onClick.AddListener(OnClickGoldenTicket);
            BtnSieucay.onClick.AddListener(OnClickSieuCay);
            BtnMyTicket.onClick.AddListener(OnClickMyTicket);
            BtnGuide.onClick.AddListener(OnClickGuide);
        }

        void LoadWhenChooseDay(int day, int month, int year)
        {
            _day = day;
            _month = month;
            _year = year;
            date = month.ToString("00") + "/" + day.ToString("00") + "/" + year.ToString();
            // Re-runs the current tab's click handler, which also closes the calendar and requests
            // data for the new date.
            ChangeValueDropDown(_curType);
        }

        void OnDisable()
        {
            calendar.Close();
        }

        void EnableButton()
        {
            BtnGuide.interactable = true;
            BtnGodenTicket.interactable = true;
            BtnMyTicket.interactable = true;
            BtnSieucay.interactable = true;
        }
        /// <summary>
        /// All four buttons are enabled first. Then only the panel for this type is shown and its
        /// button is disabled, so the open tab can't be clicked again. A type with no case leaves
        /// every panel as it was.
        /// </summary>
        void ShowFeature(ETypeRank type)
        {
            EnableButton();
            switch (type)
            {
                case ETypeRank.GoldenTicket:
                    PanelGodenTicket.SetActive(true);
                    PanelMyTicket.SetActive(false);
                    PanelSieuCay.SetActive(false);
                    PanelGuide.SetActive(false);
                    BtnGodenTicket.interactable = false;
                    break;

                case ETypeRank.MyTicket:
                    PanelGodenTicket.SetActive(false);
                    PanelMyTicket.SetActive(true);
                    PanelSieuCay.SetActive(false);
                    PanelGuide.SetActive(false);
                    BtnMyTicket.interactable = false;
                    break;

                case ETypeRank.SieuCay:
                    PanelGodenTicket.SetActive(false);
                    PanelMyTicket.SetActive(false);
                    PanelSieuCay.SetActive(true);
                    PanelGuide.SetActive(false);
                    BtnSieucay.interactable = false;
                    break;

                case ETypeRank.Guide:
                    PanelGodenTicket.SetActive(false);
                    PanelMyTicket.SetActive(false);
                    PanelSieuCay.SetActive(false);
                    PanelGuide.SetActive(true);
                    BtnGuide.interactable = false;
                    break;
            }
        }
        /// <summary>
        /// Routes the type to its click handler and then shows the date. The Guide handler makes no
        /// request.
        /// </summary>
        void ChangeValueDropDown(ETypeRank type)
        {
            switch (type)
            {
                case ETypeRank.GoldenTicket:
                    OnClickGoldenTicket();
                    break;

                case ETypeRank.SieuCay:
                    OnClickSieuCay();
                    break;

                case ETypeRank.MyTicket:
                    OnClickMyTicket();
                    break;
                case ETypeRank.Guide:
                    OnClickGuide();
                    break;
            }
            TxtDay.text = date;
        }

        /// <summary>
        /// Every tab handler follows the same order: store the type, switch panels, set the label,
        /// close the calendar, then fetch data for the current date.
        /// </summary>
        void OnClickGoldenTicket()
        {
            _curType = ETypeRank.GoldenTicket;
            ShowFeature(_curType);
            TxtLabel.text = "Vé số vàng";
            calendar.Close();
            MapDataGoldenTicket();
        }

        void OnClickSieuCay()
        {
            _curType = ETypeRank.SieuCay;
            ShowFeature(_curType);
            TxtLabel.text = "Siêu cày";
            calendar.Close();
            MapDataSieuCay();
        }

        void OnClickMyTicket()
        {
            _curType = ETypeRank.MyTicket;
            ShowFeature(_curType);
            TxtLabel.text = "Vé của tôi";
            calendar.Close();
            MapDataMyTicket();
        }

        void OnClickGuide()
        {
            _curType = ETypeRank.Guide;
            ShowFeature(_curType);
            calendar.Close();
            TxtLabel.text = "Thể lệ";
        }

        public void MapDataGoldenTicket()
        {
            // Two separate requests are made for the same date, and each callback updates only its
            // own widgets.
            BDontDestroySingleton<GameManager>.Instance.Connector.GetEventGoldenTicket(date, response =>
            {
                Debug.Log(JsonConvert.SerializeObject(response));
                // Every row is reset, then filled up to the response count. Results beyond the
                // number of rows are not shown.
                for (int i = 0; i < GoldenTicketEntries.Count; i++)
                {
                    GoldenTicketEntries[i].Init();
                    if (i < response.Count)
                        GoldenTicketEntries[i].MapData(response[i]);
                }
            });

            BDontDestroySingleton<GameManager>.Instance.Connector.GetEventResultTicket(date, response =>
            {
                // The placeholder is written first. It is replaced only when the result list is
                // non-null with at least one entry, and only the first entry's ticket name is
                // shown.
                TxtSpecialPrize.text = "Chưa có kết quả";
                Debug.Log(JsonConvert.SerializeObject(response));
                if (response != null && response.Count > 0)
                    TxtSpecialPrize.text = response[0].TicketName;
            });
        }

        public void MapDataSieuCay()
        {
            BDontDestroySingleton<GameManager>.Instance.Connector.GetEventTicketChart(date, response =>
            {
                Debug.Log(JsonConvert.SerializeObject(response));
                // Uses the same fill pattern as the golden-ticket rows: every row is blanked, and
                // only rows whose index is below the response count get data.
                for (int i = 0; i < EventSieuCayEntries.Count; i++)
                {
                    EventSieuCayEntries[i].Init();
                    if (i < response.Count)
                        EventSieuCayEntries[i].MapData(response[i]);
                }
            });
        }

        public void MapDataMyTicket()
        {
            BDontDestroySingleton<GameManager>.Instance.Connector.GetEventAccountTicket(date, response =>
            {
                // Both fields are cleared before appending, so a reload does not add to the
                // previous day's text.
                TxtMyPrizeTicket.text = string.Empty;
                TxtMyTicket.text = string.Empty;
                // Won tickets go to TxtMyPrizeTicket and owned tickets to TxtMyTicket. Each name
                // is followed by "; ", so tickets A and B give "A; B; ".
                foreach(MiniPokerEventTicket item in response.Win)
                {
                    TxtMyPrizeTicket.text += item.TicketName + "; ";
                }

                foreach (MiniPokerEventTicket item in response.MyTicket)
                {
                    TxtMyTicket.text += item.TicketName + "; " ;
                }
            });
        }
    }
}
