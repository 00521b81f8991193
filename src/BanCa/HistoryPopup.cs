/*
 * Shows the player's game history and cash-in/cash-out history, with one list panel per tab.
 * OnShow returns old rows to the pool, selects the first tab and requests game history. Each Load
 * method shows the loading screen and asks the connector for data. The matching callback hides the
 * loading screen and fills the panel of whichever tab is current when the reply arrives. Rows
 * reuse the panel's existing children by index, and pooled items are spawned for any extra rows.
 * The panel is then resized and the scroll view moved to the top, and OnHideComplete returns the
 * rows to the pool.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class HistoryPopup : BasePopup
    {
        public TabManager tabManager;

        /// <summary>
        /// Indexed by tab id, in step with scroll: panel[id] holds the rows for tab id and
        /// scroll[id] scrolls them.
        /// </summary>
        public GameObject[] panel;
        public ScrollRect[] scroll;

        /// <summary>
        /// A pool of 30 is created for each row prefab only when the pooled count for that prefab
        /// is zero, so a later Awake does not add more while pooled items remain.
        /// </summary>
        private void Awake()
        {
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.itemHistory) == 0)
            {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.itemHistory, 30);
            }

            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.itemCash) == 0)
            {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.itemCash, 30);
            }
        }

        public override void OnShow()
        {
            base.OnShow();

            // Rows from the previous showing go back to the pool before the first tab is selected,
            // so the new reply starts from empty panels.
            ResetInfo();

            gameObject.SetActive(true);

            tabManager.ClickTab(tabManager.tabs[0]);
            // Game history is requested only after tab 0 is selected, because SetInfoGame writes
            // into the current tab's panel.
            LoadInfoGame();
        }

        public void LoadInfoGame()
        {
            ScreenManager.getInst().ShowLoadingScreen(null, string.Empty);
            BDontDestroySingleton<GameManager>.Instance.Connector.GetHistoryGame(CallBackInfoGame);
        }

        /// <summary>
        /// Cash-in and cash-out both reply to CallBackInfoCash, so they share one row layout; only
        /// the connector request differs.
        /// </summary>
        public void LoadInfoGetIn()
        {
            ScreenManager.getInst().ShowLoadingScreen(null, string.Empty);
            BDontDestroySingleton<GameManager>.Instance.Connector.GetHistoryCashIn(CallBackInfoCash);
        }

        public void LoadInfoGetOut()
        {
            ScreenManager.getInst().ShowLoadingScreen(null, string.Empty);
            BDontDestroySingleton<GameManager>.Instance.Connector.GetHistoryCashOut(CallBackInfoCash);
        }

        /// <summary>
        /// WebGL entry points receive the raw JSON string and skip the server error check that the
        /// ResponseData callbacks run.
        /// </summary>
        public void CallBackInfoGameWebGl(string content)
        {
            ScreenManager.getInst().HiddenLoadingScreen();
            SetInfoGame(content);
        }

        public void CallBackInfoCashWebGl(string content)
        {
            ScreenManager.getInst().HiddenLoadingScreen();
            SetInfoCash(content);
        }

        private void CallBackInfoGame(ResponseData responseData)
        {
            ScreenManager.getInst().HiddenLoadingScreen();

            // When the error check fails, the loading screen is already hidden and the panel is
            // left as it was.
            if (!AppUtils.CheckErrorFromServerAPI(responseData)) return;
            SetInfoGame(responseData.data);
        }

        private void CallBackInfoCash(ResponseData responseData)
        {
            ScreenManager.getInst().HiddenLoadingScreen();
            if (!AppUtils.CheckErrorFromServerAPI(responseData)) return;
            SetInfoCash(responseData.data);
        }

        /// <summary>
        /// Parses a JSON array of HistoryModel, and element i becomes row i with its action time,
        /// game type, amount and description.
        /// </summary>
        private void SetInfoGame(string data)
        {
            HistoryModel[] responses = JsonConvert.DeserializeObject<HistoryModel[]>(data);
            for (int i = 0; i < responses.Length; i++)
            {
                GameObject item = null;

                // Child i is reused and reactivated when the panel already has at least i + 1
                // children; otherwise a pooled item is spawned under the panel.
                if (i < panel[tabManager.currentTab.id].transform.childCount)
                {
                    item = panel[tabManager.currentTab.id].transform.GetChild(i).gameObject;
                    item.SetActive(true);
                }
                else
                {
                    item = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.itemHistory, panel[tabManager.currentTab.id].transform);
                }

                // Reused or pooled items may carry an old scale and position, so both are reset
                // before the layout group places them.
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;

                ItemHistory j = item.GetComponent<ItemHistory>();

                j.Init(
                    i,
                    responses[i].Action_time,
                    responses[i].Game_type,
                    responses[i].Amount,
                    responses[i].Description
                    );
                j.transform.SetParent(panel[tabManager.currentTab.id].transform);
            }

            // Height comes from the panel's total child count, not the reply length: 12 children
            // give 47 * 12 + 30 = 594.
            panel[tabManager.currentTab.id].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(865f, 47 * panel[tabManager.currentTab.id].transform.childCount + 30);
            // x is fixed at 5, while y moves 20 lower than its current value on each call.
            panel[tabManager.currentTab.id].transform.localPosition = new Vector2(5, panel[tabManager.currentTab.id].transform.localPosition.y - 20);

            // A normalized position of 1 puts the scroll view at its top, and the grid layout is
            // then rebuilt for the new rows.
            scroll[tabManager.currentTab.id].verticalNormalizedPosition = 1;
            panel[tabManager.currentTab.id].transform.GetComponent<GridLayoutGroup>().SetLayoutHorizontal();
            panel[tabManager.currentTab.id].transform.GetComponent<GridLayoutGroup>().SetLayoutVertical();
        }

        private void SetInfoCash(string data)
        {
            // Cash rows also use ItemHistory, passing the creation time, description, raw amount
            // and the balance formatted by formatMoney4.
            HistoryTransaction[] responses = JsonConvert.DeserializeObject<HistoryTransaction[]>(data);
            for (int i = 0; i < responses.Length; i++)
            {
                GameObject item = null;

                if (i < panel[tabManager.currentTab.id].transform.childCount)
                {
                    item = panel[tabManager.currentTab.id].transform.GetChild(i).gameObject;
                    item.SetActive(true);
                }
                else
                {
                    // Spawns from the cash prefab, which needs an ItemHistory component for the
                    // GetComponent call below.
                    item = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.itemCash, panel[tabManager.currentTab.id].transform);
                }

                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;

                ItemHistory j = item.GetComponent<ItemHistory>();

                j.Init(
                    i,
                    responses[i].CreatedTime.ToString(),
                    responses[i].Description,
                    responses[i].Amount.ToString(),
                    AppUtils.formatMoney4(responses[i].Balance));

                j.transform.SetParent(panel[tabManager.currentTab.id].transform);
            }

            panel[tabManager.currentTab.id].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(865f, 47 * panel[tabManager.currentTab.id].transform.childCount + 30);
            panel[tabManager.currentTab.id].transform.localPosition = new Vector2(5, panel[tabManager.currentTab.id].transform.localPosition.y - 20);

            scroll[tabManager.currentTab.id].verticalNormalizedPosition = 1;
            panel[tabManager.currentTab.id].transform.GetComponent<GridLayoutGroup>().SetLayoutHorizontal();
            panel[tabManager.currentTab.id].transform.GetComponent<GridLayoutGroup>().SetLayoutVertical();
        }

        /// <summary>
        /// Hands the panels' children back to the object pool, visiting them by child index.
        /// </summary>
        private void ResetInfo()
        {
            for (int i = 0; i < panel.Length; i++)
            {
                for (int j = 0; j < panel[i].transform.childCount; j++)
                {
                    ObjectPool.Recycle(panel[i].transform.GetChild(j).gameObject);
                }
            }
        }

        public override void OnHideComplete()
        {
            base.OnHideComplete();

            ResetInfo();
        }

        /// <summary>
        /// Closing goes through ScreenManager rather than calling OnHide here.
        /// </summary>
        public void Hide()
        {
            ScreenManager.getInst().HideHistoryPopup();
        }


    }
}
