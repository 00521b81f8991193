/*
 * Drives a paged statistics popup that shows either jackpot history or the player's in-game
 * history in one shared panel. Each Show method switches panels, resets to page 1 and fetches from
 * the server. Next and Prev step the page within 1.._totalPage and refetch for whichever list
 * _isjackpot selects. Each fetch clears the rows first, then fills them by index when the
 * asynchronous response arrives.
 */
using Assets.Scripts.Manager.Tournament.StTour.Manager;
using Assets.Scripts.Model.Tournament;
using Assets.Scripts.Model.Tournament.SamTruyenTour;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.StTour
{
    public class TourStStatisticManager : MonoBehaviour
    {
        public GameObject PanelJackpot;
        public GameObject PanelHistory;

        public Text TxtTitle;

        public Button BtnNext;
        public Button BtnPrev;
        public Button BtnClose;

        public GameObject Loading;

        public List<TourStJackpotEntry> JackpotEntries;
        public List<TourStHistoryIngameEntry> HistoryEntries;

        /// <summary>
        /// Pages are 1-based; _totalPage is set from each server response.
        /// </summary>
        private int _curPage;
        private int _totalPage;

        /// <summary>
        /// Selects which list the Next and Prev buttons page through.
        /// </summary>
        private bool _isjackpot;

        void Start()
        {
            BtnClose.onClick.AddListener(()=> 
            {
                this.gameObject.SetActive(false);
            });
            BtnNext.ClickListener(OnclickNext);
            BtnPrev.ClickListener(OnClickPrev);
        }

        public void ShowJackpotHistory()
        {
            _curPage = 1;
            TxtTitle.text = "JACKPOT";
            PanelHistory.SetActive(false);
            PanelJackpot.SetActive(true);
            GetJackpotHistory(1);
            _isjackpot = true;
        }

        private void OnclickNext()
        {
            // No request is sent past the last known page.
            if (_curPage == _totalPage) return;
            _curPage++;
            if(_isjackpot)
            {
                GetJackpotHistory(_curPage);
            }else
            {
                GetHistoryIngame(_curPage);
            }
        }

        private void OnClickPrev()
        {
            // No request is sent before page 1.
            if (_curPage == 1) return;
            _curPage--;
            if (_isjackpot)
            {
                GetJackpotHistory(_curPage);
            }
            else
            {
                GetHistoryIngame(_curPage);
            }
        }

        public void ShowHistoryIngame()
        {
            _curPage = 1;
            TxtTitle.text = "LỊCH SỬ";
            PanelHistory.SetActive(true);
            PanelJackpot.SetActive(false);
            GetHistoryIngame(1);
            _isjackpot = false;
        }

        /// <summary>
        /// Shows the loading indicator and blanks the rows before requesting the page, so stale
        /// rows never stay visible while waiting.
        /// </summary>
        public void GetJackpotHistory(int page)
        {
            Loading.SetActive(true);
            _curPage = page;
            ClearJackpot();
            BDontDestroySingleton<GameManager>.Instance.Connector.GetHistoryJackpotTour(page, (response) =>
          {
              Loading.SetActive(false);
              // Assumes 10 results per page; for example, a total of 25 gives 3 pages.
              _totalPage = (response.Total / 10)+1;
              for (int i = 0; i < response.Results.Count; i++)
              {
                  // Rows are filled by position, so JackpotEntries must hold at least as many rows
                  // as one page returns.
                  JackpotEntries[i].MapData(response.Results[i]);
              }
          });
        }

        public void GetHistoryIngame(int page)
        {
            Loading.SetActive(true);
            _curPage = page;
            ClearHistory();
            // History is requested for the current room session and whether the tour is in
            // multiplayer mode.
            BDontDestroySingleton<GameManager>.Instance.Connector.GetHistoryIngameStTour(page, SlotManager<TourSamTruyenManager>.Instance.RoomInfo.SessionData.SessionId, SlotManager<TourSamTruyenManager>.Instance.CurMode == ETourMode.MultiPlayer, (reponse) =>
            {
                Loading.SetActive(false);
                _totalPage = (reponse.Total / 10) + 1;
                for (int i = 0; i < reponse.Results.Count; i++)
                {
                    // Rows are filled by position, so HistoryEntries must hold at least as many
                    // rows as one page returns.
                    HistoryEntries[i].MapData(reponse.Results[i]);
                }
            });
        }

        private void ClearJackpot()
        {
            foreach(var obj in JackpotEntries)
            {
                obj.Init();
            }
        }

        private void ClearHistory()
        {
            foreach (var obj in HistoryEntries)
            {
                obj.Init();
            }
        }

    }
}
