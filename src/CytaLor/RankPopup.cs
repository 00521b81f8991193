/*
 * Shows jackpot and ranking lists in one of two layouts, chosen in OnShow from the
 * IsOpenVerifyCaptcha flag in the API game data. With the flag set, the tabbed layout is used:
 * ChangeTab hides every row and asks the connector for the tab's list, then CallBackNormal,
 * CallBackBattle or CallBackTopWin fills panel 0, 1 or 2 and its scroll. Otherwise CallBack fills
 * the older single list from the jackpot history. Every callback hides the loading screen shown in
 * OnShow, and every filler reuses child rows by position before spawning pooled ones, relying on
 * ResetInfo having hidden the previous rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CytaLor
{
    public class RankPopup : BasePopup
    {
        /// <summary>
        /// Root objects of the two layouts; OnShow turns exactly one of them on.
        /// </summary>
        public GameObject contentOldVersion;
        public GameObject contentCurrentVersion;
        /// <summary>
        /// Container and scroll view of the older single list, filled by CallBack with normal
        /// jackpot rows first and the rest after them.
        /// </summary>
        public GameObject oldPanel;
        public UnityEngine.UI.ScrollRect oldScroll;

        /// <summary>
        /// Parallel arrays indexed by list kind: 0 normal jackpots, 1 battle ranking, 2 top
        /// winners, matching the tab ids handled in ChangeTab.
        /// </summary>
        public GameObject[] panel;
        public UnityEngine.UI.ScrollRect[] scroll;
        public TabManager tabManager;
        public override void OnShow()
        {
            base.OnShow();
            this.gameObject.SetActive(true);
            ScreenManager.getInst().ShowLoadingScreen();
            // The tabbed layout needs gameData, LockFunction and IsOpenVerifyCaptcha all present
            // and true; any missing link falls back to the older layout.
            if (FishHunterApiConfig.Instance.gameData != null && FishHunterApiConfig.Instance.gameData.LockFunction != null && FishHunterApiConfig.Instance.gameData.LockFunction.IsOpenVerifyCaptcha)
            {
                contentOldVersion.SetActive(false);
                contentCurrentVersion.SetActive(true);
                // A prefab gets a pool of 10 only when none of it is pooled yet, so repeated opens
                // do not keep adding pools.
                if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.itemRankNormal) == 0)
                {
                    ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.itemRankNormal, 10);
                }
                if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.itemRankBattle) == 0)
                {
                    ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.itemRankBattle, 10);
                }
                if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.itemRankTopWin) == 0)
                {
                    ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.itemRankTopWin, 10);
                }
                // Opens on the third tab, id 2 in ChangeTab, the top-win list; ClickTab selects it
                // in the tab bar and ChangeTab starts the request.
                tabManager.ClickTab(tabManager.tabs[2]);
                this.ChangeTab(tabManager.tabs[2]);
            }
            else
            {
                if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.itemRank) == 0)
                {
                    ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.itemRank, 10);
                }
                contentOldVersion.SetActive(true);
                contentCurrentVersion.SetActive(false);
                // The older layout loads once per open; its result arrives in CallBack.
                GameManager.Instance.Connector.GetJackpotHistory(CallBack);
            }
        }
        /// <summary>
        /// A locked tab is ignored entirely. Otherwise every panel's rows are hidden first so the
        /// callback can reuse them from index 0; ids other than 0, 1 and 2 hide the rows but
        /// request nothing.
        /// </summary>
        public void ChangeTab(TabElement tab)
        {
            if (tab.isLock)
                return;
            ResetInfo();
            if (tab.id == 0)
            {
                GameManager.Instance.Connector.GetListJackpotNormalRoom(CallBackNormal);
            }
            else if (tab.id == 1)
            {
                GameManager.Instance.Connector.GetListJackpotBattleRoom(CallBackBattle);
            }
            else if (tab.id == 2)
            {
                GameManager.Instance.Connector.GetRankTopWin(CallBackTopWin);
            }
        }

        /// <summary>
        /// Data is a list of records separated by ';', each with seven comma-separated fields: id,
        /// room id, a time value, nickname, jackpot value, creation time and type. Only room id,
        /// nickname, value, creation time and type reach the row.
        /// </summary>
        private void CallBackNormal(ResponseData responseData)
        {
            ScreenManager.getInst().HiddenLoadingScreen();
            // On a server error the method returns after hiding the loading screen, leaving the
            // rows ResetInfo hid.
            if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE))
            {
                return;
            }
            List<JackpotHistoryInfo> listHistory = new List<JackpotHistoryInfo>();
            // Quotes are stripped before splitting, which removes a JSON string wrapper around the
            // records and any quotes inside the fields as well.
            responseData.data = responseData.data.Replace("\"", string.Empty);
            string[] items = responseData.data.Split(new char[] { ';' });

            // An empty or very short payload splits into one item under 5 characters and counts as
            // no records, so the panel stays empty.
            if (items.Length == 1 && items[0].Length < 5)
                return;

            for (int i = 0; i < items.Length; i++)
            {
                string[] infos = items[i].Split(new char[] { ',' });
                int id = int.Parse(infos[0]);
                int roomId = int.Parse(infos[1]);
                long TimeTaked = long.Parse(infos[2]);
                string nickName = infos[3];
                long jackpotValue = long.Parse(infos[4]);
                string createTime = infos[5];
                int type = int.Parse(infos[6]);
                JackpotHistoryInfo JHI = new JackpotHistoryInfo(roomId, nickName, jackpotValue, createTime, type);
                listHistory.Add(JHI);
            }

            int index = 0;
            // One slot per room id 1 to 3, indexed by roomId - 1, so this list expects room ids in
            // that range.
            bool[] flag = new bool[] { false, false, false };
            for (int i = 0; i < listHistory.Count; i++)
            {
                GameObject itemGO = null;
                // Rows are reused by position: with 4 existing children and 6 records, children 0
                // to 3 are reactivated and 2 more are spawned from the pool into the panel.
                if (index < panel[0].transform.childCount)
                {
                    itemGO = panel[0].transform.GetChild(index).gameObject;
                    itemGO.SetActive(true);
                }
                else
                    itemGO = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.itemRankNormal, panel[0].transform);

                // Every row starts from the same scale and position so the GridLayoutGroup alone
                // decides where it sits.
                itemGO.transform.localScale = Vector3.one;
                itemGO.transform.localPosition = Vector3.zero;
                ItemRankNormal itemTile = itemGO.GetComponent<ItemRankNormal>();
                bool top = false;
                // Only the first three records can be marked top, and only the first of each room
                // among them: room ids 2, 2, 3 mark rows 0 and 2.
                if (i <= 2)
                {
                    if (flag[listHistory[i].roomId - 1] == false)
                    {
                        flag[listHistory[i].roomId - 1] = true;
                        top = true;
                    }
                }
                itemTile.Init(index, listHistory[i].roomId, listHistory[i].nickName, listHistory[i].jackpotValue, listHistory[i].createTime, listHistory[i].type, top);
                itemTile.transform.SetParent(panel[0].transform);
                index++;
            }

            // Height is 47 per child plus 30, counting every child including hidden ones: 10
            // children give 47 * 10 + 30 = 500.
            panel[0].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(865, 47 * panel[0].transform.childCount + 30);
            // Each fill pins x to 5 and moves the panel 20 units below its current y before the
            // layout is rebuilt.
            panel[0].transform.localPosition = new Vector2(5, panel[0].transform.localPosition.y - 20);
            panel[0].transform.GetComponent<GridLayoutGroup>().SetLayoutVertical();
            // A normalized position of 1 is the top, so the list always opens at its first row.
            scroll[0].verticalNormalizedPosition = 1.0f;
        }
        /// <summary>
        /// Battle records are "id,nickname,winCount,totalGameSession,profit". Profit is parsed as
        /// long.
        /// </summary>
        private void CallBackBattle(ResponseData responseData)
        {
            ScreenManager.getInst().HiddenLoadingScreen();
            if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE))
            {
                return;
            }
            List<JackpotHistoryInfo> listHistory = new List<JackpotHistoryInfo>();
            responseData.data = responseData.data.Replace("\"", string.Empty);
            string[] items = responseData.data.Split(new char[] { ';' });

            if (items.Length == 1 && items[0].Length < 5)
                return;

            for (int i = 0; i < items.Length; i++)
            {
                string[] infos = items[i].Split(new char[] { ',' });
                int id = int.Parse(infos[0]);
                string nickname = infos[1];
                long winCount = long.Parse(infos[2]);
                long totalGameSession = long.Parse(infos[3]);
                long profit = long.Parse(infos[4]);
                JackpotHistoryInfo JHI = new JackpotHistoryInfo(id, nickname, winCount, totalGameSession, profit);
                listHistory.Add(JHI);
            }

            int index = 0;
            for (int i = 0; i < listHistory.Count; i++)
            {
                GameObject itemGO = null;
                if (index < panel[1].transform.childCount)
                {
                    itemGO = panel[1].transform.GetChild(index).gameObject;
                    itemGO.SetActive(true);
                }
                else
                    itemGO = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.itemRankBattle, panel[1].transform);

                itemGO.transform.localScale = Vector3.one;
                itemGO.transform.localPosition = Vector3.zero;
                ItemRankBattle itemTile = itemGO.GetComponent<ItemRankBattle>();
                bool top = false;
                // The first three rows are always marked top here, unlike the per-room rule of the
                // normal list.
                if (i <= 2)
                    top = true;
                // The rank shown is the list position i + 1 rather than the record id, so the
                // server's order is the ranking order.
                itemTile.Init(index, (i+1), listHistory[i].nickName, listHistory[i].winCount, listHistory[i].totalGameSession, listHistory[i].profit, top);
                itemTile.transform.SetParent(panel[1].transform);
                index++;
            }

            panel[1].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(865, 47 * panel[1].transform.childCount + 30);
            panel[1].transform.localPosition = new Vector2(5, panel[1].transform.localPosition.y - 20);
            panel[1].transform.GetComponent<GridLayoutGroup>().SetLayoutVertical();
            scroll[1].verticalNormalizedPosition = 1.0f;
        }
        /// <summary>
        /// Unlike the other lists, top-win data is a JSON array deserialized by Newtonsoft into
        /// TopWinData, then copied into a new list through the three-value constructor.
        /// </summary>
        private void CallBackTopWin(ResponseData responseData)
        {
            ScreenManager.getInst().HiddenLoadingScreen();
            if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE))
            {
                return;
            }
            List<TopWinData> listHistory = new List<TopWinData>();


            TopWinData[] topWinArray = JsonConvert.DeserializeObject<TopWinData[]>(responseData.data);
            for (int i = 0; i < topWinArray.Length; i++)
            {
                TopWinData JHI = new TopWinData(topWinArray[i].rank, topWinArray[i].NickName, topWinArray[i].PrizeValue);
                listHistory.Add(JHI);
            }


            int index = 0;
            for (int i = 0; i < listHistory.Count; i++)
            {
                GameObject itemGO = null;
                if (index < panel[2].transform.childCount)
                {
                    itemGO = panel[2].transform.GetChild(index).gameObject;
                    itemGO.SetActive(true);
                }
                else
                    itemGO = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.itemRankTopWin, panel[2].transform);

                itemGO.transform.localScale = Vector3.one;
                itemGO.transform.localPosition = Vector3.zero;
                ItemRankTopWin itemTile = itemGO.GetComponent<ItemRankTopWin>();
                bool top = false;
                if (i <= 2)
                    top = true;
                // The rank shown is the position i + 1, not the rank field copied above.
                itemTile.Init((i + 1), listHistory[i].NickName, listHistory[i].PrizeValue, top);
                itemTile.transform.SetParent(panel[2].transform);
                index++;
            }

            panel[2].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(865, 47 * panel[2].transform.childCount + 30);
            panel[2].transform.localPosition = new Vector2(5, panel[2].transform.localPosition.y - 20);
            panel[2].transform.GetComponent<GridLayoutGroup>().SetLayoutVertical();
            scroll[2].verticalNormalizedPosition = 1.0f;
        }
        /// <summary>
        /// Hides, but keeps, every row under the three tab panels and the old panel, so fillers can
        /// reactivate them by index instead of spawning; rows are not returned to the pool.
        /// </summary>
        void ResetInfo()
        {
            for (int i = 0; i < panel[0].transform.childCount; i++)
            {
                panel[0].transform.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < panel[1].transform.childCount; i++)
            {
                panel[1].transform.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < panel[2].transform.childCount; i++)
            {
                panel[2].transform.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < oldPanel.transform.childCount; i++)
            {
                oldPanel.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        public override void OnHide()
        {
            base.OnHide();
            // The next open therefore starts from hidden rows.
            this.ResetInfo();
        }

        public void Hide()
        {
            ScreenManager.getInst().HideRankPopup();
        }

        /// <summary>
        /// The older history is one flat comma-separated list with six fields per record: id,
        /// nickname, creation time, take time, jackpot value and type. The record count is the
        /// token count divided by 6, so 13 tokens give 2 records and the last token is ignored.
        /// </summary>
        private void CallBack(ResponseData responseData)
        {
            
            ScreenManager.getInst().HiddenLoadingScreen();
            if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE))
            {
                return;
            }
            List<JackpotHistoryInfo> listHistory = new List<JackpotHistoryInfo>();
            responseData.data = responseData.data.Replace("\"", string.Empty);
            string[] infos = responseData.data.Split(new char[] { ',' });
            for (int i = 0; i < infos.Length / 6; i++)
            {
                int id = int.Parse(infos[i * 6]);
                string nickname = infos[i * 6 + 1];
                string createTime = infos[i * 6 + 2];
                long TimeTaked = long.Parse(infos[i * 6 + 3]);
                long jackpotValue = long.Parse(infos[i * 6 + 4]);
                int type = int.Parse(infos[i * 6 + 5]);
                JackpotHistoryInfo JHI = new JackpotHistoryInfo(id, nickname, createTime,  TimeTaked, jackpotValue, type);
                listHistory.Add(JHI);
            }

            // Records are first ordered by id, highest first, then split by reward type: type 1
            // goes to the normal list and every other type to the second list.
            listHistory = SortHistory(listHistory);

            List<JackpotHistoryInfo> listHistoryNomal = new List<JackpotHistoryInfo>();
            List<JackpotHistoryInfo> listHistoryVs = new List<JackpotHistoryInfo>();

            int index = 0;

            for(int i = 0; i<listHistory.Count; i++)
            {
                if(listHistory[i].RewardType == 1)
                {
                    listHistoryNomal.Add(listHistory[i]);
                }else
                {
                    listHistoryVs.Add(listHistory[i]);
                }
            }

            // Only the normal group is re-sorted by prize, largest first; the second group keeps
            // the id order from SortHistory.
            listHistoryNomal = SortJackpotValue(listHistoryNomal);

            // Normal rows come first and are tagged 1 in Init; the second group continues from the
            // same index and is tagged 2, so both share one panel.
            for (int i = 0; i< listHistoryNomal.Count; i++)
            {
                GameObject itemGO = null;
                if (index < oldPanel.transform.childCount)
                {
                    itemGO = oldPanel.transform.GetChild(index).gameObject;
                    itemGO.SetActive(true);
                }
                else
                    itemGO = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.itemRank, oldPanel.transform);

                itemGO.transform.localScale = Vector3.one;
                itemGO.transform.localPosition = Vector3.zero;
                ItemRank itemTile = itemGO.GetComponent<ItemRank>();
                itemTile.Init(index, "" + listHistoryNomal[i].NickName, "" + (listHistoryNomal[i].TakeJackpotTime), listHistoryNomal[i].NormalRoomType, listHistoryNomal[i].JackpotPrize,1);
                itemTile.transform.SetParent(oldPanel.transform);
                index++;
            }

            for (int i = 0; i < listHistoryVs.Count; i++)
            {
                GameObject itemGO = null;
                if (index < oldPanel.transform.childCount)
                {
                    itemGO = oldPanel.transform.GetChild(index).gameObject;
                    itemGO.SetActive(true);
                }
                else
                    itemGO = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.itemRank, oldPanel.transform);

                itemGO.transform.localScale = Vector3.one;
                itemGO.transform.localPosition = Vector3.zero;
                ItemRank itemTile = itemGO.GetComponent<ItemRank>();
                itemTile.Init(index, "" + listHistoryVs[i].NickName, "" + (listHistoryVs[i].TakeJackpotTime), listHistoryVs[i].NormalRoomType, listHistoryVs[i].JackpotPrize,2);
                itemTile.transform.SetParent(oldPanel.transform);
                index++;
            }

            oldPanel.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(865, 47 * oldPanel.transform.childCount + 30);
            oldPanel.transform.localPosition = new Vector2(5, oldPanel.transform.localPosition.y - 20);
            oldPanel.transform.GetComponent<GridLayoutGroup>().SetLayoutVertical();
            oldScroll.verticalNormalizedPosition = 1.0f;
        }
        /// <summary>
        /// Bubble sort on id, highest first, repeated until a pass makes no swap: ids 3, 7, 5
        /// become 7, 5, 3. The strict comparison keeps equal ids in their arrival order. The input
        /// list is reordered in place and a new list with the same items is returned.
        /// </summary>
        List<JackpotHistoryInfo> SortHistory(List<JackpotHistoryInfo> listHistory)
        {
            bool flag = true;
            while (flag)
            {
                flag = false;
                for (int i = 0; i < listHistory.Count - 1; i++)
                {
                    if (listHistory[i].id < listHistory[(i + 1)].id)
                    {
                        flag = true;
                        JackpotHistoryInfo temp = listHistory[i];
                        listHistory[i] = listHistory[(i + 1)];
                        listHistory[(i + 1)] = temp;
                    }
                }
            }
            List<JackpotHistoryInfo> re = new List<JackpotHistoryInfo>();
            for (int i = 0; i < listHistory.Count; i++)
            {
                re.Add(listHistory[i]);
            }
            return re;
        }
        /// <summary>
        /// Same bubble sort as SortHistory but on JackpotPrize, largest first, so equal prizes keep
        /// the id order they arrived in.
        /// </summary>
        List<JackpotHistoryInfo> SortJackpotValue(List<JackpotHistoryInfo> listHistory)
        {
            bool flag = true;
            while (flag)
            {
                flag = false;
                for (int i = 0; i < listHistory.Count - 1; i++)
                {
                    if (listHistory[i].JackpotPrize < listHistory[(i + 1)].JackpotPrize)
                    {
                        flag = true;
                        JackpotHistoryInfo temp = listHistory[i];
                        listHistory[i] = listHistory[(i + 1)];
                        listHistory[(i + 1)] = temp;
                    }
                }
            }
            List<JackpotHistoryInfo> re = new List<JackpotHistoryInfo>();
            for (int i = 0; i < listHistory.Count; i++)
            {
                re.Add(listHistory[i]);
            }
            return re;
        }
    }
}
