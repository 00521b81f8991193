/*
 * Lists the player's tournament history ten rows at a time. Each time the panel is enabled, it
 * requests page 1 with size 100 from the server. MappingData then keeps the whole list and resets
 * to page 1, and the Next and Pre buttons only move _curPage and re-slice that cached list
 * locally. MappingDataByPage hides all ten row elements, re-fills those the page needs, and sets
 * each button's enabled state.
 */
namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    using System.Collections.Generic;

    using Assets.Scripts.Model.Tournament.PokerTournament;
    using UnityEngine;
    using UnityEngine.UI;

    public class PokerAchievementManager : MonoBehaviour
    {
        public Button BtnNext;
        public Button BtnPre;
        public Button BtnClose;
        public Text TxtCurrentPage;
        public List<PokerAchievementElement> ListRoomElement;
        /// <summary>
        /// One-based page index into _listRoom; page n covers items (n-1)*10 through n*10-1.
        /// </summary>
        private int _curPage = 1;
        private List<PokerHistoryDetail> _listRoom;
        private void Start()
        {
            this.BtnNext.onClick.AddListener(this.NextPage);
            this.BtnPre.onClick.AddListener(this.PrePage);
            this.BtnClose.onClick.AddListener(() => { this.gameObject.SetActive(false); });
        }

        private void OnEnable()
        {
            this.GetData();
        }

        private void GetData()
        {
            // Only the first 100 records are fetched, so at most ten local pages exist.
            BDontDestroySingleton<GameManager>.Instance.Connector.GetAccountHistoryPoker(1, 100, this.MappingData);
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

        private void MappingData(List<PokerHistoryDetail> listRoom)
        {
            this._listRoom = listRoom;
            this._curPage = 1;
            this.MappingDataByPage(this._curPage);
        }

        private void MappingDataByPage(int page)
        {
            // Returns early while no response has arrived yet, leaving the rows and page label as
            // they are.
            if (this._listRoom == null)
                return;
            this.TxtCurrentPage.text = page.ToString();
            // ListRoomElement must hold at least ten elements or this loop throws.
            for (var i = 0; i < 10; i++)
                this.ListRoomElement[i].gameObject.SetActive(false);
            Utils.Enable(this.BtnPre, page > 1);
            // The page starts past the end of the list, e.g. an empty list on page 1, so nothing
            // is shown and Next is turned off.
            if (this._listRoom.Count <= (page - 1) * 10)
            {
                Utils.Disable(this.BtnNext);
                return;
            }
            List<PokerHistoryDetail> listPageRoom;
            // On the last page the slice is shortened, e.g. 23 records on page 3: 23 > 20 passes
            // the check above, 23 <= 30 lands here, and GetRange(20, 3) takes the final three.
            if (this._listRoom.Count <= page * 10)
            {
                Utils.Disable(this.BtnNext);
                listPageRoom = this._listRoom.GetRange((page - 1) * 10, this._listRoom.Count - (page - 1) * 10);
            }
            else
            {
                Utils.Enable(this.BtnNext);
                listPageRoom = this._listRoom.GetRange((page - 1) * 10, 10);
            }
            for (var i = 0; i < listPageRoom.Count; i++)
                this.ListRoomElement[i].MappingData(listPageRoom[i]);
        }
    }
}
