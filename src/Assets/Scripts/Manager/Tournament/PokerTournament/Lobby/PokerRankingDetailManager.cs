/*
 * Shows a player's tournament history rows ten per page in a closeable panel. Show stores the
 * list, opens the panel and renders page one. Next and Pre step the page, and MappingDataByPage
 * hides all ten rows, sets the paging buttons and fills the rows for that page.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.Tournament.PokerTournament;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    public class PokerRankingDetailManager : MonoBehaviour
    {
        public Button BtnPre;
        public Button BtnNext;
        public Button BtnClose;
        public Text TxtCurrentPage;
        /// <summary>
        /// Must hold at least ten elements, since rendering hides indexes 0 to 9.
        /// </summary>
        public List<PokerRankingDetailElement> ListRankingDetail;
        private List<TournamentChartDetail> _listData;
        private int _curPage = 1;

        void Start()
        {
            BtnClose.onClick.AddListener(() => gameObject.SetActive(false));
            BtnNext.onClick.AddListener(NextPage);
            BtnPre.onClick.AddListener(PrePage);
        }

        public void Show(List<TournamentChartDetail> listData)
        {
            // Each Show restarts at page one.
            _curPage = 1;
            gameObject.SetActive(true);
            _listData = listData;
            MappingDataByPage(_curPage);
        }

        private void NextPage()
        {
            // Relies on BtnNext being disabled on the last page to keep the page in range.
            _curPage = _curPage + 1;
            MappingDataByPage(_curPage);
        }

        private void PrePage()
        {
            // Relies on BtnPre being disabled on page one to keep the page at 1 or above.
            _curPage = _curPage - 1;
            MappingDataByPage(_curPage);
        }

        private void MappingDataByPage(int page)
        {
            // Nothing is drawn until Show has supplied a list.
            if (_listData == null) return;
            TxtCurrentPage.text = page.ToString();
            for (var i = 0; i < 10; i++)
            {
                ListRankingDetail[i].gameObject.SetActive(false);
            }
            BtnPre.interactable = page > 1;
            // E.g. with 15 entries, page 1 takes GetRange(0, 10) with Next enabled and page 2
            // takes GetRange(10, 5) with Next disabled; a page past the data shows no rows.
            if (_listData.Count <= (page - 1) * 10)
            {
                BtnNext.interactable = false;
                return;
            }
            List<TournamentChartDetail> curListChartDetails;
            if (_listData.Count <= page * 10)
            {
                BtnNext.interactable = false;
                curListChartDetails = _listData.GetRange((page - 1) * 10, _listData.Count - (page - 1) * 10);
            }
            else
            {
                BtnNext.interactable = true;
                curListChartDetails = _listData.GetRange((page - 1) * 10, 10);
            }
            for (var i = 0; i < curListChartDetails.Count; i++)
            {
                ListRankingDetail[i].MappingData(curListChartDetails[i]);
            }
        }
    }
}
