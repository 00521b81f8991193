/*
 * Drives the statistics popup with two tables, jackpot wins and bet history, plus a jackpot detail
 * view. CallJackPot_One and CallHistory_One open a table at page 1 from a response, and
 * OnClickNext and OnclickPrev request other pages through VQRNew_Statistic. ShowJackPotPage and
 * ShowHistoryPage fill the rows and hide the Loading overlay, which is shown on enable and on each
 * page request. The page number, page count, row count and detail entry count are shared state
 * that these handlers read and change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using Assets.Scripts.SlotsGame.VuongQuocNormelorNew.Managers;
using Normelor.Slot.VuongQuocNormelor;
using DG.Tweening;

namespace Normelor.Slot.VuongQuocNormelorNew
{
    public class StatisticManager : BSingleton<StatisticManager>
    {
        public GameObject PanelContentJackpot;
        public GameObject PanelContentHistory;
        public JackPotEntry[] ListJackpotEntry;
        public VQRHistoryEntry[] ListHistoryEntry;

        public GameObject PanelJackPot;
        public GameObject PanelHistory;

        public Text TxtTitle;
        public Text TxtSessionId;

        public Button BtnClose;
        public Button BtnNext;
        public Button BtnPrev;

        private int _pageCount;
        private int _pageNum;
        private int _linePerPage;
        /// <summary>
        /// Caps the page count taken from any response, so paging stops at page 10 even when more
        /// pages are reported.
        /// </summary>
        private readonly int _maxPageCount = 10;

        public GameObject PanelJackpotDetail;
        public GameObject PanelContentDetail;
        public JackpotDetailEntry JackpotDetailPrefab;
        public Button BtnDetailBack;
        /// <summary>
        /// Pool of detail rows that are created on first need and then reused, so one jackpot
        /// detail can show at most 20 lines.
        /// </summary>
        private readonly JackpotDetailEntry[] _listJackpotDetail = new JackpotDetailEntry[20];
        /// <summary>
        /// Number of pool entries the last detail view filled; ResetDetailPanel clears only those.
        /// </summary>
        private int _detailEntryCount;

        private void Start()
        {
            Reset();


            BtnDetailBack.onClick.AddListener(OnClickDetailBack);
            BtnClose.onClick.AddListener(OnClickClose);
            BtnNext.onClick.AddListener(OnClickNext);
            BtnPrev.onClick.AddListener(OnclickPrev);
        }

        public GameObject Loading;
        /// <summary>
        /// Each time the popup is activated the overlay shows until ShowJackPotPage or
        /// ShowHistoryPage hides it.
        /// </summary>
        void OnEnable()
        {
            Loading.SetActive(true);
        }

        /// <summary>
        /// Called from Start and OnClickClose, so every opening starts at page 1 with seven rows,
        /// both tables hidden and cleared, and the title and paging buttons restored.
        /// </summary>
        private void Reset()
        {
            _pageNum = 1;
            _linePerPage = 7;

            SetLineInPage();

            PanelJackPot.SetActive(false);
            PanelHistory.SetActive(false);
            TxtTitle.text = "Hũ Normelor";
            BtnNext.gameObject.SetActive(true);
            BtnPrev.gameObject.SetActive(true);
            ResetTextStatistic();
            ResetTextHistory();
        }

        private void ResetTextStatistic()
        {
            for (int i = 0; i < ListJackpotEntry.Length; i++)
            {
                ListJackpotEntry[i].Reset();
            }
        }

        private void ResetTextHistory()
        {
            for (int i = 0; i < ListHistoryEntry.Length; i++)
            {
                ListHistoryEntry[i].Reset();
            }
        }

        private void SetLineInPage()
        {
            // Hides rows from index 9 down to _linePerPage, so with seven rows the entries 7, 8
            // and 9 are hidden; both row arrays need at least ten entries.
            for (int i = 9; i >= _linePerPage; i--)
            {
                ListHistoryEntry[i].gameObject.SetActive(false);
                ListJackpotEntry[i].gameObject.SetActive(false);
            }
        }

        public void CallJackPot_One(StatisticModel response)
        {
            PanelJackPot.SetActive(true);
            PanelHistory.SetActive(false);
            TxtTitle.text = "Hũ Normelor";
            _pageNum = 1;
            // Example: a reported totalPage of 25 becomes 10.
            _pageCount = response.totalPage;
            if (_pageCount > _maxPageCount)
            {
                _pageCount = _maxPageCount;
            }
            ShowJackPotPage(response);
        }


        public void ShowJackPotPage(StatisticModel response)
        {


            List<StatisticModel.ListData> data = response.lst;


            // The row count follows the response, so the list must not hold more items than
            // ListJackpotEntry has rows.
            _linePerPage = data.Count;
            for (int i = 0; i < _linePerPage; i++)
            {
                // Index lets OnClickJackpotDetail map a clicked row back to this entry.
                ListJackpotEntry[i].Index = i;
                ListJackpotEntry[i].RoomId = data[i].roomID;
                ListJackpotEntry[i].SpinID = data[i].spinID.ToString();
                ListJackpotEntry[i].TxtTime.text = data[i].createdTime.FormatDateTime();
                ListJackpotEntry[i].TxtRoom.text = SetRoomName(data[i].roomID);
                ListJackpotEntry[i].TxtUsername.text = data[i].username;
                ListJackpotEntry[i].TxtJackNum.text = data[i].jackNum.ToString();
                ListJackpotEntry[i].TextPrizeValue.text = data[i].prizeValue.NumberGroup();
                // The raw prize, line and slot strings stay on the row for the detail view and the
                // replay.
                ListJackpotEntry[i].PrizeData = data[i].prizeData;
                ListJackpotEntry[i].LineData = data[i].lineData;
                ListJackpotEntry[i].SlotData = data[i].slotData;
                ListJackpotEntry[i].ButtonDetail.onClick.AddListener(() => { OnClickJackpotDetail(); });
            }
            Loading.SetActive(false);
        }

        public void CallHistory_One(HistoryModel response)
        {
            PanelJackPot.SetActive(false);
            PanelHistory.SetActive(true);
            TxtTitle.text = "Lịch Sử";
            _pageNum = 1;
            _pageCount = response.totalPage;
            if (_pageCount > _maxPageCount)
            {
                _pageCount = _maxPageCount;
            }
            ShowHistoryPage(response);
        }

        public void ShowHistoryPage(HistoryModel response)
        {
            List<HistoryModel.ListData> data = response.lst;
            _linePerPage = data.Count;

            for (int i = 0; i < _linePerPage; i++)
            {
                ListHistoryEntry[i].TxtTime.text = data[i].createdDate.FormatDateTime();
                ListHistoryEntry[i].TxtRoom.text = SetRoomName(data[i].roomID);
                ListHistoryEntry[i].TxtNormelor.text = data[i].betValue.NumberGroup();
                // The result column is the number of paying lines followed by a fixed label.
                ListHistoryEntry[i].TxtResult.text = data[i].result.payLines.Length.ToString() + " dòng";
                // The win column adds the bonus game prizes to the spin's winChips; for example,
                // 1000 chips plus bonus data "1,2,3,500" shows the grouped form of 1500.
                ListHistoryEntry[i].TxtWin.text = (data[i].result.winChips + TotalPrizeBonus(data[i].bonusGameData)).NumberGroup();
            }

            Loading.SetActive(false);
        }

        public void OnClickJackpotDetail()
        {
            // The clicked button is found through the event system's current selection, and its
            // parent JackPotEntry gives the row index.
            GameObject obj = SlotManager<VQRNewManager>.Instance.EventSys.currentSelectedGameObject;
            JackPotEntry jackEntry = obj.GetComponentInParent<JackPotEntry>();
            ShowJackpotDetail(ListJackpotEntry[jackEntry.Index].LineData, ListJackpotEntry[jackEntry.Index].PrizeData, ListJackpotEntry[jackEntry.Index].SpinID);
            // The same row data also goes to ReplayJackpotManager to set up the replay.
            ReplayJackpotManager.Instance.MapDataJackpot(ListJackpotEntry[jackEntry.Index].LineData, ListJackpotEntry[jackEntry.Index].PrizeData, ListJackpotEntry[jackEntry.Index].SlotData, ListJackpotEntry[jackEntry.Index].RoomId);
        }

        private void ShowJackpotDetail(string lineData, string prizeData, string session)
        {
            // With no prize data the detail view is not opened at all.
            if (string.IsNullOrEmpty(prizeData))
                return;

            TxtSessionId.text = "PHIÊN: #" + session;
            List<string> listLine = new List<string>(lineData.Split(',').ToList());
            List<string> listPrize = new List<string>(prizeData.Split(';').ToList());
            _detailEntryCount = listLine.Count;
            for (int i = 0; i < _detailEntryCount; i++)
            {
                if (_listJackpotDetail[i] == null)
                {
                    // Scale is set to one after parenting, because SetParent keeps the world scale
                    // by adjusting the local scale.
                    _listJackpotDetail[i] = Instantiate(JackpotDetailPrefab);
                    _listJackpotDetail[i].transform.SetParent(PanelContentDetail.transform);
                    _listJackpotDetail[i].transform.localScale = new Vector3(1f, 1f, 1f);
                }

                if (_listJackpotDetail[i] != null)
                {
                    // Local z is set to 0 so that every reused row lies in the panel's plane.
                    _listJackpotDetail[i].transform.localPosition = new Vector3(_listJackpotDetail[i].transform.localPosition.x, _listJackpotDetail[i].transform.localPosition.y, 0);
                    _listJackpotDetail[i].TxtLine.text = listLine[i];
                    _listJackpotDetail[i].TxtWin.text = "0";
                }

                for (int j = 0; j < listPrize.Count; j++)
                {
                    // If several prize records share a line number, the last one wins; both sides
                    // go through int.Parse, so a non-numeric field throws.
                    if (int.Parse(listLine[i]) == int.Parse(listPrize[j].Split(',')[0]))
                        _listJackpotDetail[i].TxtWin.text = listPrize[j].Split(',')[2].NumberGroup();
                }
            }
            // Moves the jackpot table to local x -1280 over 0.3 seconds, and OnClickDetailBack
            // moves it back to 0; paging is hidden while the detail is shown.
            PanelJackPot.transform.DOLocalMoveX(-1280, 0.3f);
            BtnNext.gameObject.SetActive(false);
            BtnPrev.gameObject.SetActive(false);
            TxtTitle.text = "Chi tiết hũ";

        }

        public void OnClickDetailBack()
        {
            ResetDetailPanel();
            PanelJackPot.transform.DOLocalMoveX(0, 0.3f);
            TxtTitle.text = "Hũ Normelor";
            BtnNext.gameObject.SetActive(true);
            BtnPrev.gameObject.SetActive(true);
        }

        private void ResetDetailPanel()
        {
            for (int i = 0; i < _detailEntryCount; i++)
            {
                _listJackpotDetail[i].Reset();
            }
        }


        public void OnClickClose()
        {
            ResetDetailPanel();
            // This sets the world x, not the local x, back to 0 before the reset.
            PanelJackPot.transform.position = new Vector2(0, PanelJackPot.transform.position.y);
            Reset();
            gameObject.SetActive(false);
        }

        public void OnClickNext()
        {
            Loading.SetActive(true);
            // At the last page Next hides itself, but the current page is still requested again,
            // since the request below runs in both branches.
            if (_pageNum < _pageCount)
            {
                _pageNum++;
                BtnPrev.gameObject.SetActive(true);
            }
            else
            {
                BtnNext.gameObject.SetActive(false);
            }
            // The active table decides which request is sent, and the matching row set is cleared
            // first.
            if (PanelHistory.activeSelf)
            {
                ResetTextHistory();
                VQRNew_Statistic.Instance.ShowHistory(_pageNum);
            }
            else if (PanelJackPot.activeSelf)
            {
                ResetTextStatistic();
                VQRNew_Statistic.Instance.ShowHistoryJackPot(_pageNum);
            }
        }

        public void OnclickPrev()
        {
            Loading.SetActive(true);
            // Mirrors OnClickNext: at page 1 Prev hides itself and page 1 is requested again.
            if (_pageNum > 1)
            {
                _pageNum--;
                BtnNext.gameObject.SetActive(true);
            }
            else
            {
                BtnPrev.gameObject.SetActive(false);
            }
            if (PanelHistory.activeSelf)
            {
                ResetTextHistory();
                VQRNew_Statistic.Instance.ShowHistory(_pageNum);
            }
            else if (PanelJackPot.activeSelf)
            {
                ResetTextStatistic();
                VQRNew_Statistic.Instance.ShowHistoryJackPot(_pageNum);
            }
        }

        public string SetRoomName(int roomId)
        {
            string str = string.Empty;
            // Room ids 0 to 3 get fixed names; any other id gives an empty string.
            if (roomId == 0)
                str = "Đào Vàng";
            if (roomId == 1)
                str = "Cổ Mộ";
            if (roomId == 2)
                str = "Bí Ngô";
            if (roomId == 3)
                str = "Kẹo Ngọt";
            return str;
        }

        public int CaculatePageCount(int count)
        {
            // Ceiling division: with 7 rows per page, 15 items give 15 / 7 = 2 plus one for the
            // remainder, so 3 pages. _linePerPage must be above zero.
            return count % _linePerPage == 0 ? (count / _linePerPage) : (count / _linePerPage + 1);
        }


        private long TotalPrizeBonus(string bonusData)
        {
            if (string.IsNullOrEmpty(bonusData))
                return 0;

            List<string> data = new List<string>(bonusData.Split(';').ToList());
            long totalPrize = 0;
            foreach (string s in data)
            {
                // The fourth comma field of each ';' record is parsed as int and summed into a
                // long, so "1,2,3,500;1,2,3,250" gives 750; null or empty data gives 0.
                totalPrize = totalPrize + int.Parse(s.Split(',')[3]);
            }

            return totalPrize;
        }
    }
}
