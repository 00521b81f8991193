/*
 * Shows jackpot and battle rankings in one of two layouts, chosen each time the popup opens. When
 * the game data's LockFunction.IsOpenVerifyCaptcha flag is set, a tabbed layout is used: tab 0
 * requests the normal-room jackpot list and tab 1 the battle list. Each of those replies is a
 * semicolon-separated list of comma-separated records. Otherwise an older single panel requests
 * jackpot history as one flat comma list, read six fields per record, then split by reward type
 * and sorted. Each callback hides the loading screen, parses the text, fills rows by reusing panel
 * children or spawning pooled items, then resizes the panel and scrolls to the top.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace BanCa
{
    public class RankPopup : BasePopup
    {
        /// <summary>
        /// Root of the older single-list layout; its rows live under oldPanel and scroll with
        /// oldScroll.
        /// </summary>
        public GameObject                       contentOldVersion;
        public GameObject                       contentCurrentVersion;
        public GameObject                       oldPanel;
        public ScrollRect                       oldScroll;
        /// <summary>
        /// panel[0] and scroll[0] belong to the normal-room tab, and panel[1] and scroll[1] to the
        /// battle tab; the callbacks index them directly.
        /// </summary>
        public GameObject[]                     panel;
        public ScrollRect[]                     scroll;
        public TabManager                       tabManager;

        public override void OnShow()
        {
            base.OnShow();

            gameObject.SetActive(true);
            // The loading screen stays up until one of the callbacks hides it.
            ScreenManager.getInst()
                .ShowLoadingScreen();
            // Each step is null-checked, so missing game data or a missing LockFunction falls back
            // to the older layout.
            if (FishHunterApiConfig.Instance.gameData != null
                && FishHunterApiConfig.Instance.gameData.LockFunction != null
                && FishHunterApiConfig.Instance.gameData.LockFunction.IsOpenVerifyCaptcha
            )
            {
                contentOldVersion.SetActive(false);
                contentCurrentVersion.SetActive(true);
                // Pools of 10 are made for the two tab row prefabs, but only when nothing of that
                // prefab is pooled yet.
                if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.itemRankNormal) == 0)
                {
                    ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.itemRankNormal, 10);
                }
                if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.itemRankBattle) == 0)
                {
                    ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.itemRankBattle, 10);
                }
                // Tab 0 is selected and its data is requested at once.
                tabManager.ClickTab(tabManager.tabs[0]);
                ChangeTab(tabManager.tabs[0]);
            }
            else
            {
                if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.itemRank) == 0)
                {
                    ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.itemRank, 10);
                }

                contentOldVersion.SetActive(true);
                contentCurrentVersion.SetActive(false);
                BDontDestroySingleton<GameManager>.Instance.Connector.GetJackpotHistory(CallBack);
            }
        }

        /// <summary>
        /// Locked tabs are ignored. Otherwise all rows are hidden and the request for tab 0 or tab
        /// 1 is sent; any other id sends nothing.
        /// </summary>
        public void ChangeTab(TabElement tab)
        {
            if (tab.isLock) return;
            ResetInfo();

            if (tab.id == 0)
            {
                BDontDestroySingleton<GameManager>.Instance.Connector.GetListJackpotNormalRoom(CallBackNormal);
            }
            else if (tab.id == 1)
            {
                BDontDestroySingleton<GameManager>.Instance.Connector.GetListJackpotBattleRoom(CallBackBattle);
            }
        }
        /// <summary>
        /// Fills the normal-room tab from the reply; nothing is drawn if the error check fails or
        /// the reply is empty.
        /// </summary>
        private void CallBackNormal(ResponseData responseData)
        {
            ScreenManager.getInst()
                .HiddenLoadingScreen();
            if (!AppUtils.CheckErrorFromServerAPI(responseData))
                return;

            List<JackpotHistoryInfo> listHistory = new List<JackpotHistoryInfo>();
            // Quotes are stripped so that a JSON-quoted string reply can be split as plain text.
            responseData.data = responseData.data
                .Replace("\"", string.Empty);
            string[] array = responseData.data.Split(';');
            // A single record shorter than 5 characters, such as an empty reply, is treated as no
            // data, and the panel's rows stay hidden.
            if (array.Length == 1 && array[0].Length < 5) return;
            for (int i = 0; i < array.Length; i++)
            {
                // Record fields in order: id, room id, time, nickname, jackpot value, date text,
                // type. A field that is not a number makes int.Parse or long.Parse throw, which
                // ends the callback.
                string[] info = array[i].Split(',');
                int id = int.Parse(info[0]);
                int roomid = int.Parse(info[1]);
                long time = long.Parse(info[2]);
                string nickname = info[3];
                long jackpotvalue = long.Parse(info[4]);
                string date = info[5];
                int type = int.Parse(info[6]);
                JackpotHistoryInfo jhi = new JackpotHistoryInfo(roomid, nickname, jackpotvalue, date, type);
                listHistory.Add(jhi);
            }

            int index = 0;
            // One flag per room, indexed by roomId - 1, so roomId is expected to be 1 to 3.
            bool[] alarea = new bool[3];
            alarea[0] = alarea[1] = alarea[2] = false;

            for (int i = 0; i < listHistory.Count; i++)
            {
                GameObject item = null;
                // The row at index reuses an existing child when the panel has one at that
                // position, and otherwise spawns from the normal-room pool.
                if (index < panel[0].transform.childCount)
                {
                    item = panel[0].transform.GetChild(index).gameObject;
                    item.SetActive(true);
                }
                else
                {
                    item = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.itemRankNormal, panel[0].transform);
                }

                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;

                ItemRankNormal rank = item.GetComponent<ItemRankNormal>();
                // Only the first three rows can be marked top, and only the first of them for each
                // room: rooms 1, 1, 2 mark rows 0 and 2 but not row 1.
                bool isTop = i <= 2;
                if(isTop) {
                    if(!alarea[listHistory[i].roomId-1]) {
                        alarea[listHistory[i].roomId-1] = true;
                    }
                    else {
                        isTop = false;
                    }
                }

                rank.Init(
                    index,
                    listHistory[i].roomId,
                    listHistory[i].nickName,
                    listHistory[i].jackpotValue,
                    listHistory[i].createTime,
                    listHistory[i].type,
                    isTop
                );

                rank.transform.SetParent(panel[0].transform);
                index++;
            }

            // Height follows the panel's child count: 20 children give 47 * 20 + 30 = 970.
            panel[0].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(865f, 47 * panel[0].transform.childCount + 30);
            // x is fixed at 5, while y moves 20 lower than its current value on each fill.
            panel[0].transform.localPosition = new Vector2(5, panel[0].transform.localPosition.y - 20);
            panel[0].transform.GetComponent<GridLayoutGroup>().SetLayoutVertical();

            // The scroll view is put back at its top after the layout rebuild.
            scroll[0].verticalNormalizedPosition = 1;
        }

        /// <summary>
        /// Fills the battle tab the same way, but with a five-field record.
        /// </summary>
        private void CallBackBattle(ResponseData responseData)
        {
            ScreenManager.getInst()
                .HiddenLoadingScreen();
            if (!AppUtils.CheckErrorFromServerAPI(responseData))
                return;

            List<JackpotHistoryInfo> listHistory = new List<JackpotHistoryInfo>();
            responseData.data = responseData.data
                .Replace("\"", string.Empty);
            string[] array = responseData.data.Split(';');
            if (array.Length == 1 && array[0].Length < 5) return;
            for (int i = 0; i < array.Length; i++)
            {
                // Battle fields in order: player id, nickname, win count, game sessions, profit.
                string[] info = array[i].Split(',');
                int playerId = int.Parse(info[0]);
                string nickname = info[1];
                long battleWinCount = long.Parse(info[2]);
                long battleGameSession = long.Parse(info[3]);
                long profiltg = long.Parse(info[4]);
                JackpotHistoryInfo jhi = new JackpotHistoryInfo(playerId, nickname, battleWinCount, battleGameSession, (long)profiltg);
                listHistory.Add(jhi);
            }

            int index = 0;

            for (int i = 0; i < listHistory.Count; i++)
            {
                GameObject item = null;
                if (index < panel[1].transform.childCount)
                {
                    item = panel[1].transform.GetChild(index).gameObject;
                    item.SetActive(true);
                }
                else
                {
                    item = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.itemRankBattle, panel[1].transform);
                }

                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;

                ItemRankBattle rank = item.GetComponent<ItemRankBattle>();
                // The rank number is the position in server order plus 1, and the first three rows
                // are flagged top without any room check.
                bool isTop = i <= 2;
                rank.Init(
                    index,
                    i + 1,
                    listHistory[i].nickName,
                    listHistory[i].winCount,
                    listHistory[i].totalGameSession,
                    listHistory[i].profit,
                    isTop
                );

                rank.transform.SetParent(panel[1].transform);
                index++;
            }

            panel[1].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(865f, 47 * panel[1].transform.childCount + 30);
            panel[1].transform.localPosition = new Vector2(5, panel[1].transform.localPosition.y - 20);
            panel[1].transform.GetComponent<GridLayoutGroup>().SetLayoutVertical();

            scroll[1].verticalNormalizedPosition = 1;
        }

        /// <summary>
        /// Rows in both tab panels and in the older panel are deactivated rather than recycled, so
        /// the next fill reuses them by index.
        /// </summary>
        private void ResetInfo()
        {
            for (int j = 0; j < panel[0].transform.childCount; j++)
            {
                panel[0].transform.GetChild(j).gameObject.SetActive(false);
            }
            for (int j = 0; j < panel[1].transform.childCount; j++)
            {
                panel[1].transform.GetChild(j).gameObject.SetActive(false);
            }
            for (int i = 0; i < oldPanel.transform.childCount; i++)
            {
                oldPanel.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hiding deactivates the rows, so the next opening starts with hidden rows.
        /// </summary>
        public override void OnHide()
        {
            base.OnHide();
            ResetInfo();
        }

        public void Hide()
        {
            ScreenManager.getInst().HideRankPopup();
        }

        /// <summary>
        /// Fills the older single-list layout from the jackpot history reply.
        /// </summary>
        private void CallBack(ResponseData responseData)
        {
            ScreenManager.getInst()
                .HiddenLoadingScreen();
            if (!AppUtils.CheckErrorFromServerAPI(responseData))
                return;

            Debug.Log(responseData.data);

            List<JackpotHistoryInfo> listHistory = new List<JackpotHistoryInfo>();
            responseData.data = responseData.data
                .Replace("\"", string.Empty);
            // The older reply is one flat comma list. Records are read six fields at a time and a
            // trailing partial group is dropped, so 14 fields yield 2 records.
            var array = responseData.data.Split(',');

            for (int i = 0; i < array.Length / 6; i++)
            {
                Debug.Log(array[i * 6]);

                // Fields per record: id, nickname, room type text, jackpot value, time, reward
                // type.
                var id = int.Parse(array[i * 6]);
                var nickname = array[i * 6 + 1];
                var type = array[i * 6 + 2];
                var jackpotValue = long.Parse(array[i * 6 + 3]);
                var createTime = long.Parse(array[i * 6 + 4]);
                var rewardType = int.Parse(array[i * 6 + 5]);
                JackpotHistoryInfo jhi =
                    new JackpotHistoryInfo(id, nickname, type, jackpotValue, createTime, rewardType);
                listHistory.Add(jhi);
            }

            // History is ordered by id, highest first, before the split, so each group keeps that
            // order until its own sort.
            listHistory = SortHistory(listHistory);
            List<JackpotHistoryInfo> nohu = new List<JackpotHistoryInfo>();
            List<JackpotHistoryInfo> baosao = new List<JackpotHistoryInfo>();
            for (int i = 0; i < listHistory.Count; i++)
            {
                // Reward type 1 goes to the first group, and every other value goes to the second.
                if (listHistory[i].RewardType == 1)
                {
                    nohu.Add(listHistory[i]);
                }
                else
                {
                    baosao.Add(listHistory[i]);
                }
            }

            // The first group is reordered by jackpot prize, largest first, and is drawn before
            // the second group.
            nohu = SortJackpotValue(nohu);
            int index = 0;
            for (int i = 0; i < nohu.Count; i++)
            {
                GameObject item = null;
                if (index < oldPanel.transform.childCount)
                {
                    item = oldPanel.transform.GetChild(index).gameObject;
                    item.SetActive(true);
                }
                else
                {
                    item = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.itemRank, oldPanel.transform);
                }

                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;

                ItemRank rank = item.GetComponent<ItemRank>();
                rank.Init(
                    index,
                    nohu[i].NickName.ToString(),
                    nohu[i].TakeJackpotTime.ToString(),
                    nohu[i].NormalRoomType,
                    nohu[i].JackpotPrize,
                    1
                );
                rank.transform.SetParent(oldPanel.transform);
                index++;
            }

            // index carries on from the first loop, so second-group rows follow the first group in
            // the same panel; the last Init argument is 1 for the first group and 2 here.
            for (int i = 0; i < baosao.Count; i++)
            {
                GameObject item = null;
                if (index < oldPanel.transform.childCount)
                {
                    item = oldPanel.transform.GetChild(index).gameObject;
                    item.SetActive(true);
                }
                else
                {
                    item = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.itemRank, oldPanel.transform);
                }

                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;

                ItemRank rank = item.GetComponent<ItemRank>();
                rank.Init(
                    index,
                    baosao[i].NickName.ToString(),
                    baosao[i].TakeJackpotTime.ToString(),
                    baosao[i].NormalRoomType,
                    baosao[i].JackpotPrize,
                    2
                );
                rank.transform.SetParent(oldPanel.transform);
                index++;
            }

            // Height is derived from the child count, as in the tab layouts: 8 children give 47 *
            // 8 + 30 = 406.
            oldPanel.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(865f, 47 * oldPanel.transform.childCount + 30);
            oldPanel.transform.localPosition = new Vector2(5, oldPanel.transform.localPosition.y - 20);
            oldPanel.transform.GetComponent<GridLayoutGroup>().SetLayoutVertical();

            oldScroll.verticalNormalizedPosition = 1;
        }

        /// <summary>
        /// Bubble sort by id, highest first, repeating passes until one pass makes no swap. For
        /// example, ids 3, 7, 5 become 7, 5, 3 after one swapping pass, and a second pass confirms
        /// no swaps remain.
        /// </summary>
        private List<JackpotHistoryInfo> SortHistory(List<JackpotHistoryInfo> listHistory)
        {
            bool swap = true;
            while (swap)
            {
                swap = false;
                for (int i = 0; i < listHistory.Count - 1; i++)
                {
                    if (listHistory[i].id < listHistory[i + 1].id)
                    {
                        swap = true;
                        JackpotHistoryInfo t = listHistory[i];
                        listHistory[i] = listHistory[i + 1];
                        listHistory[i + 1] = t;
                    }
                }
            }

            // The argument list is sorted in place as well, and the caller gets a new list holding
            // the same elements in that order.
            List<JackpotHistoryInfo> temp = new List<JackpotHistoryInfo>();
            for (int i = 0; i < listHistory.Count; i++)
            {
                temp.Add(listHistory[i]);
            }

            return temp;
        }

        /// <summary>
        /// The same bubble sort applied to JackpotPrize, largest first; equal prizes are never
        /// swapped, so they keep their incoming order.
        /// </summary>
        private List<JackpotHistoryInfo> SortJackpotValue(List<JackpotHistoryInfo> listHistory)
        {
            bool swap = true;
            while (swap)
            {
                swap = false;
                for (int i = 0; i < listHistory.Count - 1; i++)
                {
                    if (listHistory[i].JackpotPrize < listHistory[i + 1].JackpotPrize)
                    {
                        swap = true;
                        JackpotHistoryInfo t = listHistory[i];
                        listHistory[i] = listHistory[i + 1];
                        listHistory[i + 1] = t;
                    }
                }
            }

            List<JackpotHistoryInfo> temp = new List<JackpotHistoryInfo>();
            for (int i = 0; i < listHistory.Count; i++)
            {
                temp.Add(listHistory[i]);
            }

            return temp;
        }
    }
}
