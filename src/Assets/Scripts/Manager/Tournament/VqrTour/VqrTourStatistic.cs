/*
 * Runs a popup with two paged panels, jackpot winners and the player's own spin history, which
 * share one title, the paging buttons and a loading indicator. ShowJackpotHistory or
 * ShowHistoryIngame picks the panel, restarts at page 1 and sets _isjackpot, so Next and Prev know
 * which request to repeat. Each fetch clears the preset rows, shows Loading and asks the
 * GameManager connector for one page. The callback hides Loading, recomputes _totalPage and fills
 * the rows in result order.
 */
namespace Assets.Scripts.Manager.Tournament.VqrTour
{
    using Assets.Scripts.Model.Tournament;
    using Assets.Scripts.Model.Tournament.HangvangTour;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class VqrTourStatistic : MonoBehaviour
    {


        #region Variables
        public GameObject PanelJackpot;
        public GameObject PanelHistory;
        public Text TxtTitle;
        public Button BtnNext;
        public Button BtnPrev;
        public Button BtnClose;
        public GameObject Loading;
        /// <summary>
        /// These are fixed pools of row widgets filled by index, so each list needs at least as
        /// many rows as a page can return.
        /// </summary>
        public List<VqrTourInGameHistoryEntry> HistoryEntries;
        public List<VqrTourJackpotEntry> JackpotEntries;
        /// <summary>
        /// Pages are 1-based. _totalPage is updated only when a response arrives.
        /// </summary>
        private int _curPage;
        private int _totalPage;
        /// <summary>
        /// Tells OnclickNext and OnClickPrev which request to resend.
        /// </summary>
        private bool _isjackpot;
        #endregion

        #region Mono
        private void Start()
        {
            Utils.ClickListener(this.BtnNext, new UnityAction(this.OnclickNext));
            Utils.ClickListener(this.BtnPrev, new UnityAction(this.OnClickPrev));
            // Close only hides the popup, and the page state is kept until the next Show call
            // resets it.
            BtnClose.onClick.AddListener(() => { gameObject.SetActive(false); });
        }
        #endregion

        #region Panel Jackpot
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
            // Paging stops at the page count taken from the latest response.
            if (_curPage == _totalPage) return;
            _curPage++;
            if (_isjackpot) GetJackpotHistory(_curPage);
            else GetHistoryIngame(_curPage);
        }
        private void OnClickPrev()
        {
            if (_curPage == 1) return;
            _curPage--;
            if (_isjackpot) GetJackpotHistory(_curPage);
            else GetHistoryIngame(_curPage);
        }

        #endregion

        #region Panel History
        public void ShowHistoryIngame()
        {
            _curPage = 1;
            TxtTitle.text = "LỊCH SỬ";
            PanelHistory.SetActive(true);
            PanelJackpot.SetActive(false);
            GetHistoryIngame(1);
            _isjackpot = false;
        }

        #endregion

        #region Get Data
        public void GetJackpotHistory(int page)
        {
            Loading.SetActive(true);
            _curPage = page;
            ClearJackpot();
            BDontDestroySingleton<GameManager>.Instance.Connector.GetHistoryJackpotTour(page, response =>
            {
                Loading.SetActive(false);
                // For example, a Total of 25 gives 25/10+1 = 3 pages, and a Total of 0 still gives
                // 1 page.
                _totalPage = response.Total / 10 + 1;
                for (int i = 0; i < response.Results.Count; i++)
                {
                    JackpotEntries[i].MapData(response.Results[i]);
                }
            });

        }

        public void GetHistoryIngame(int page)
        {
            Loading.SetActive(true);
            _curPage = page;
            ClearHistory();
            // The request uses the current room's session id, and the flag is true only in
            // ETourMode.MultiPlayer.
            BDontDestroySingleton<GameManager>.Instance.Connector.GetHistoryIngameVqrTour(page, SlotManager<TourVqrManager>.Instance.RoomInfo.SessionData.SessionId,
              (SlotManager<TourVqrManager>.Instance.CurMode == ETourMode.MultiPlayer ? true : false), reponse =>
              {
                  Loading.SetActive(false);
                  _totalPage = reponse.Total / 10 + 1;
                  for (int i = 0; i < reponse.Results.Count; i++)
                  {
                      HistoryEntries[i].MapData(reponse.Results[i]);
                  }
              });
        }
        #endregion

        #region Clear
        /// <summary>
        /// Blanking every row first keeps rows beyond the new page's result count empty.
        /// </summary>
        private void ClearJackpot()
        {
            foreach (var jackpot in JackpotEntries)
            {
                jackpot.Init();
            }
        }
        private void ClearHistory()
        {
            foreach (var jackpot in HistoryEntries)
            {
                jackpot.Init();
            }
        }
        #endregion
    }
}
