/*
 * Drives the ranking popup, which has two tabs: top wins and top jackpots. Awake finds the child
 * references, then CreateTable clones the template row and page button into ten of each per tab.
 * Choosing a tab swaps the visible panel and tab sprites, shows a loading overlay and asks the
 * connector for that tab's data. The callback hides the overlay, checks for a server error, and
 * parses the data into a list: JSON for top wins, a semicolon and comma text format for jackpots.
 * It then works out the page count and shows page 0. The page buttons and arrows share one
 * currentPage and totalPage, and each SetCurrentPage method fills the ten rows from the matching
 * slice of the list.
 */
namespace ObroTor
{
    using System.Collections.Generic;
    using UnityEngine;
    using TopWinData = CytaLor.TopWinData;
    using DG.Tweening;
    using Newtonsoft.Json;
    using UnityEngine.UI;

    /// <summary>
    /// Handle display rank popup
    /// </summary>
    public class RankPopup : BasePopup
    {
        private GameObject contentTopWin;
        private GameObject contentTopJackpot;

        private Button closeBtn;

        private Button tabTopWinBtn;
        private Button tabTopJackpotBtn;

        private Image tabTopWinImg;
        private Image tabTopJackpotImg;

        private Sprite tabTopWinNormalSprite;
        private Sprite tabTopWinHoverSprite;

        private Sprite tabTopJackpotNormalSprite;
        private Sprite tabTopJackpotHoverSprite;

        private Button pageTopWinBtn;
        private Button pageTopJackpotBtn;

        /// <summary>
        /// Template rows found in each tab; CreateTable keeps each one as row 0 and clones the rest
        /// beside it.
        /// </summary>
        private TopWinElement topWinElement;
        private TopJackpotElement topJackpotElement;

        private Button nextPageTopWinBtn;
        private Button previousPageTopWinBtn;
        private Button nextPageTopJackpotBtn;
        private Button previousrPageTopJackpotBtn;

        private Sprite pageNormalSprite;
        private Sprite pageHoverSprite;

        private List<TopWinElement> listRowTopWin;
        private List<TopJackpotElement> listRowTopJackpot;
        /// <summary>
        /// Index k in these lists is page k, shown with the label k + 1.
        /// </summary>
        private List<Button> listButtonPageTopWin;
        private List<Button> listButtonPageTopJackpot;

        /// <summary>
        /// Rebuilt from scratch on every response, so switching tabs or reopening the popup always
        /// shows fresh data.
        /// </summary>
        private List<TopWinData> listDataTopWin;
        private List<TopJackpotData> listDataTopJackpot;

        /// <summary>
        /// Both tabs share these two fields. Every tab switch triggers a new request whose SetInfo
        /// call resets them for the tab just loaded.
        /// </summary>
        private int currentPage;
        private int totalPage;

        public RankPopup()
        {
        }

        public void CreateReference()
        {
            this.contentTopWin = transform.FindChild("Box/TopWin").gameObject;
            this.contentTopJackpot = transform.FindChild("Box/TopJackpot").gameObject;

            this.closeBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "BtnClose");
            this.closeBtn.onClick.AddListener(this.CloseRankPopup);

            this.tabTopWinBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "BtnTopWin");
            this.tabTopWinBtn.onClick.AddListener(this.ClickTabTopWin);

            this.tabTopWinImg = this.tabTopWinBtn.GetComponent<Image>();
            this.tabTopJackpotBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "BtnTopJackpot");
            this.tabTopJackpotBtn.onClick.AddListener(this.ClickTabTopJackpot);

            this.tabTopJackpotImg = this.tabTopJackpotBtn.GetComponent<Image>();
            // Each tab has a pair of sprites; ClickTabTopWin and ClickTabTopJackpot swap which tab
            // gets which.
            this.tabTopWinNormalSprite = PrefabManager.LoadPopupSprite("Popup_Button_Tab_01");
            this.tabTopWinHoverSprite = PrefabManager.LoadPopupSprite("Popup_Button_Tab_01_Hover");

            this.tabTopJackpotNormalSprite = PrefabManager.LoadPopupSprite("Popup_Button_Tab_03");
            this.tabTopJackpotHoverSprite = PrefabManager.LoadPopupSprite("Popup_Button_Tab_Hover_03");

            this.pageTopWinBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "Box/TopWin/ContentPage/ButtonPage");
            this.pageTopJackpotBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "Box/TopJackpot/ContentPage/ButtonPage");

            this.nextPageTopWinBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "Box/TopWin/BtnNextPage");
            this.nextPageTopWinBtn.onClick.AddListener(this.ClickNextPageTopWin);

            this.previousPageTopWinBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "Box/TopWin/BtnPreviousPage");
            this.previousPageTopWinBtn.onClick.AddListener(this.ClickPreviousePageTopWin);

            this.nextPageTopJackpotBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "Box/TopJackpot/BtnNextPage");
            this.nextPageTopJackpotBtn.onClick.AddListener(this.ClickNextPageTopJackpot);

            this.previousrPageTopJackpotBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "Box/TopJackpot/BtnPreviousPage");
            this.previousrPageTopJackpotBtn.onClick.AddListener(this.ClickPreviousePageTopJackpot);

            this.pageNormalSprite = PrefabManager.LoadPopupSprite("Popup_Button_Page");
            this.pageHoverSprite = PrefabManager.LoadPopupSprite("Popup_Button_Page_Hover");

            this.topWinElement = MiniDragonUtils.FindChildByName<TopWinElement>(this.gameObject, "Box/TopWin/ContentRow/TopWinRow");
            this.topJackpotElement = MiniDragonUtils.FindChildByName<TopJackpotElement>(this.gameObject, "Box/TopJackpot/ContentRow/TopJackpotRow");

            this.CreateTable();
        }

        /// <summary>
        /// Builds 10 row slots and 10 page buttons per tab, once; each page holds at most 10 rows,
        /// so pages past the tenth are reached only with the next button.
        /// </summary>
        private void CreateTable()
        {
            this.topWinElement.CreateReference();
            this.topJackpotElement.CreateReference();

            // Templates are switched off before cloning so the clones start hidden too;
            // SetCurrentPage later turns on only rows that have data.
            this.topWinElement.gameObject.SetActive(false);
            this.topJackpotElement.gameObject.SetActive(false);

            this.listRowTopWin = new List<TopWinElement>();

            this.listRowTopWin.Add(this.topWinElement);
            // Nine clones plus the template give ten rows, which matches the ten entries per page
            // used in SetCurrentPageTopWin.
            for (int i = 0; i < 9; i ++)
            {
                Transform rowCloneTransform = GameObject.Instantiate<GameObject>(this.topWinElement.gameObject).transform;
                rowCloneTransform.SetParent(this.topWinElement.transform.parent);
                rowCloneTransform.transform.localScale = Vector3.one;
                rowCloneTransform.localPosition = Vector3.zero;

                rowCloneTransform.localPosition = new Vector3(rowCloneTransform.localPosition.x, rowCloneTransform.localPosition.y, 0);
                
                this.listRowTopWin.Add(rowCloneTransform.GetComponent<TopWinElement>());
            }

            this.listRowTopJackpot = new List<TopJackpotElement>();

            this.listRowTopJackpot.Add(this.topJackpotElement);
            for (int i = 0; i < 9; i++)
            {
                Transform rowCloneTransform = GameObject.Instantiate<GameObject>(this.topJackpotElement.gameObject).transform;
                rowCloneTransform.SetParent(this.topJackpotElement.transform.parent);
                rowCloneTransform.transform.localScale = Vector3.one;
                rowCloneTransform.localPosition = Vector3.zero;

                this.listRowTopJackpot.Add(rowCloneTransform.GetComponent<TopJackpotElement>());
            }

            this.listButtonPageTopWin = new List<Button>();

            this.listButtonPageTopWin.Add(this.pageTopWinBtn);
            // Clones carry labels 2 to 10 and call back with page indexes 1 to 9; the template
            // keeps its own label and stands for page index 0.
            for (int i = 2; i <= 10; i ++)
            {
                Transform pageButton = GameObject.Instantiate<GameObject>(this.pageTopWinBtn.gameObject).transform;
                pageButton.SetParent(this.pageTopWinBtn.transform.parent);
                pageButton.transform.localScale = Vector3.one;
                pageButton.localPosition = Vector3.zero;

                pageButton.GetComponentInChildren<Text>().text = i.ToString();
                this.listButtonPageTopWin.Add(pageButton.GetComponent<Button>());

                // The copy gives each lambda its own page index instead of the shared loop
                // variable.
                int index = i-1;
                pageButton.GetComponent<Button>().onClick.AddListener(() =>
                {
                    this.ClickPageTopWin(index);
                });
            }


            this.pageTopWinBtn.onClick.AddListener(() =>
            {
                this.ClickPageTopWin(0);
            });

            this.listButtonPageTopJackpot = new List<Button>();

            this.listButtonPageTopJackpot.Add(this.pageTopJackpotBtn);
            for (int i = 2; i <= 10; i++)
            {
                Transform pageButton = GameObject.Instantiate<GameObject>(this.pageTopJackpotBtn.gameObject).transform;
                pageButton.SetParent(this.pageTopJackpotBtn.transform.parent);
                pageButton.transform.localScale = Vector3.one;
                pageButton.localPosition = Vector3.zero;

                pageButton.GetComponentInChildren<Text>().text = i.ToString();
                this.listButtonPageTopJackpot.Add(pageButton.GetComponent<Button>());
                int index = i-1;
                pageButton.GetComponent<Button>().onClick.AddListener(() =>
                {
                    this.ClickPageTopJackpot(index);
                });
            }

            this.pageTopJackpotBtn.onClick.AddListener(() =>
            {
                this.ClickPageTopJackpot(0);
            });

        }

        // Use this for initialization
        private void Awake()
        {
            this.CreateReference();
        }

        public void Show()
        {
            this.OnShow();

            // Each Show opens on the top-win tab, which starts a new request.
            this.ClickTabTopWin();
        }

        private void ClickTabTopWin()
        {
            contentTopWin.SetActive(true);
            contentTopJackpot.SetActive(false);

            // The selected tab takes its normal sprite and the other tab takes its hover sprite;
            // the jackpot tab reverses this.
            this.tabTopWinImg.sprite = this.tabTopWinNormalSprite;
            this.tabTopJackpotImg.sprite = this.tabTopJackpotHoverSprite;

            // LoadInfoFail is handed to the loading overlay. The response callback hides the
            // overlay when the reply arrives.
            Singleton<UIManager>.Instance.PopupPanel.ShowLoading(this.LoadInfoFail);
            BDontDestroySingleton<GameManager>.Instance.Connector.GetTopWinFishing2(CallBackTopWin);
        }

        private void ClickTabTopJackpot()
        {
            this.contentTopWin.SetActive(false);
            this.contentTopJackpot.SetActive(true);

            this.tabTopWinImg.sprite = this.tabTopWinHoverSprite;
            this.tabTopJackpotImg.sprite = this.tabTopJackpotNormalSprite;

            Singleton<UIManager>.Instance.PopupPanel.ShowLoading(this.LoadInfoFail);
            BDontDestroySingleton<GameManager>.Instance.Connector.GetTopJackpotFishing2(CallBackTopJackpot);
        }

        private void LoadInfoFail()
        {
            Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("NOT_LOAD_INFO"), COMMAND_SERVER.CLOSE_POPUP, POPUP_LEVEL_PRIORITY.NONE);
        }

        private void CallBackTopWin(ResponseData responseData)
        {
            // The overlay is hidden before the error check, so it also goes away on a failed
            // reply; in that case the rows keep whatever they showed before.
            Singleton<UIManager>.Instance.PopupPanel.HideLoading();

            if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE, true))
            {
                return;
            }

            this.SetInfoTopWin(responseData.data);
        }

        private void CallBackTopJackpot(ResponseData responseData)
        {
            Singleton<UIManager>.Instance.PopupPanel.HideLoading();

            if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE, true))
            {
                return;
            }

            this.SetInfoTopJackpot(responseData.data);
        }

        private void ClickPageTopWin(int index)
        {
            this.SetCurrentPageTopWin(index);
        }

        private void ClickPageTopJackpot(int index)
        {
            this.SetCurrentPageTopJackpot(index);
        }

        private void SetInfoTopWin(string data)
        {
            this.listDataTopWin = new List<TopWinData>();
            // The reply is a JSON array. Only nickname and prize value are taken from each entry.
            TopWinData[] listTopWin = JsonConvert.DeserializeObject<TopWinData[]>(data);

            for (int i = 0; i < listTopWin.Length; i ++)
            {
                // Rank comes from position in the array, so the third entry is shown as rank 3.
                TopWinData topWinData = new TopWinData(i + 1, listTopWin[i].NickName, listTopWin[i].PrizeValue);
                this.listDataTopWin.Add(topWinData);
            }

            // For 25 entries: (25 - 1) / 10 + 1 = 3 pages. For 0 entries, C# integer division
            // gives -1 / 10 = 0, so the result is 1.
            this.totalPage = (this.listDataTopWin.Count - 1) / 10 + 1;

            // One page, including an empty list, becomes 0. This hides every page button, and
            // SetCurrentPageTopWin then takes its last branch and hides the next arrow.
            if (this.totalPage == 1)
            {
                this.totalPage = 0;
            }

            // Only the first totalPage buttons stay visible; with 3 pages, buttons 1 to 3 are
            // shown.
            for (int i = 0; i < this.listButtonPageTopWin.Count; i ++)
            {
                if (i < this.totalPage)
                {
                    this.listButtonPageTopWin[i].gameObject.SetActive(true);
                }
                else
                {
                    this.listButtonPageTopWin[i].gameObject.SetActive(false);
                }
            }

            this.SetCurrentPageTopWin(0);
        }

        private void SetInfoTopJackpot(string data)
        {
            this.listDataTopJackpot = new List<TopJackpotData>();
            // Quotes are removed from the text, which is then read as records split by ';' with
            // fields split by ','.
            data = data.Replace("\"", string.Empty);

            string[] listTopJackpotString = data.Split(';');

            for (int i = 0; i < listTopJackpotString.Length; i ++)
            {
                string[] listInfoTopJackpot = listTopJackpotString[i].Split(',');

                // A record with fewer than 7 fields stops the loop, so any records after it are
                // skipped. A trailing ';' gives an empty last record that ends the loop here.
                if (listInfoTopJackpot.Length < 7)
                {
                    break;
                }

                string time = listInfoTopJackpot[3];
                // long.Parse and int.Parse throw on text that is not a number, so a malformed
                // money or rank field stops the whole callback.
                long money = long.Parse(listInfoTopJackpot[4]);
                string name = listInfoTopJackpot[5];
                int rank = int.Parse(listInfoTopJackpot[6]);

                TopJackpotData topJackpotData = new TopJackpotData(i, time, money, name, rank);
                this.listDataTopJackpot.Add(topJackpotData);
            }

            // Unlike top wins, one page stays as totalPage 1, so the page 1 button remains
            // visible. An empty list also gives 1.
            this.totalPage = (this.listDataTopJackpot.Count - 1) / 10 + 1;

            for (int i = 0; i < this.listButtonPageTopJackpot.Count; i ++)
            {
                if (i < this.totalPage)
                {
                    this.listButtonPageTopJackpot[i].gameObject.SetActive(true);
                }
                else
                {
                    this.listButtonPageTopJackpot[i].gameObject.SetActive(false);
                }
            }

            this.SetCurrentPageTopJackpot(0);

        }

        private void ClickNextPageTopWin()
        {
            // Both arrows step the shared currentPage; they are only visible when a neighbouring
            // page exists.
            SetCurrentPageTopWin(this.currentPage + 1);
        }

        private void ClickPreviousePageTopWin()
        {
            SetCurrentPageTopWin(this.currentPage - 1);
        }

        private void ClickNextPageTopJackpot()
        {
            SetCurrentPageTopJackpot(this.currentPage + 1);
        }

        private void ClickPreviousePageTopJackpot()
        {
            SetCurrentPageTopJackpot(this.currentPage - 1);
        }

        /// <summary>
        /// Sets the arrows, highlights the current page button and fills the ten rows. For example,
        /// with totalPage 3 and page 2, the previous arrow shows, the next arrow hides, and rows
        /// draw from entry 20.
        /// </summary>
        private void SetCurrentPageTopWin(int currentPage)
        {
            this.currentPage = currentPage;

            if (currentPage == 0)
            {
                this.previousPageTopWinBtn.gameObject.SetActive(false);
            }
            else
            {
                this.previousPageTopWinBtn.gameObject.SetActive(true);
            }

            // With totalPage 0, page 0 never equals -1, so the final else hides the next arrow.
            if (currentPage == this.totalPage - 1)
            {
                this.nextPageTopWinBtn.gameObject.SetActive(false);
            }
            else if (this.totalPage != 0)
            {
                this.nextPageTopWinBtn.gameObject.SetActive(true);
            }
            else
            {
                this.nextPageTopWinBtn.gameObject.SetActive(false);
            }

            for (int i = 0; i < this.listButtonPageTopWin.Count; i++)
            {
                listButtonPageTopWin[i].GetComponent<Image>().sprite = this.pageNormalSprite;
            }

            // Pages past the 10 page buttons have no numbered button to highlight.
            if (currentPage < this.listButtonPageTopWin.Count)
                listButtonPageTopWin[currentPage].GetComponent<Image>().sprite = this.pageHoverSprite;

            for (int i = 0; i < this.listRowTopWin.Count; i ++)
            {
                // Page p shows entries p * 10 to p * 10 + 9. With 25 entries, page 2 fills rows 0
                // to 4 with entries 20 to 24 and hides rows 5 to 9.
                if ((currentPage * 10 + i) < this.listDataTopWin.Count)
                {
                    this.listRowTopWin[i].gameObject.SetActive(true);

                    TopWinData topWinData = this.listDataTopWin[currentPage * 10 + i];
                    this.listRowTopWin[i].SetInfo(topWinData.rank.ToString(), topWinData.NickName, AppUtils.formatMoney4(topWinData.PrizeValue));

                }
                else
                {
                    this.listRowTopWin[i].gameObject.SetActive(false);
                }
            }
        }

        private void SetCurrentPageTopJackpot(int currentPage)
        {
            this.currentPage = currentPage;

            if (currentPage == 0)
            {
                this.previousrPageTopJackpotBtn.gameObject.SetActive(false);
            }
            else
            {
                this.previousrPageTopJackpotBtn.gameObject.SetActive(true);
            }

            // Here the next arrow hides only on the last page, since jackpot totalPage is never 0.
            // With 1 page, page 0 shows neither arrow.
            if (currentPage == this.totalPage - 1)
            {
                this.nextPageTopJackpotBtn.gameObject.SetActive(false);
            }
            else
            {
                this.nextPageTopJackpotBtn.gameObject.SetActive(true);
            }

            for (int i = 0; i < this.listButtonPageTopJackpot.Count; i++)
            {
                listButtonPageTopJackpot[i].GetComponent<Image>().sprite = this.pageNormalSprite;
            }

            // Like top wins, pages past the 10 page buttons have no button to highlight.
            if (currentPage < this.listButtonPageTopJackpot.Count)
                listButtonPageTopJackpot[currentPage].GetComponent<Image>().sprite = this.pageHoverSprite;

            for (int i = 0; i < this.listRowTopJackpot.Count; i++)
            {
                if ((currentPage * 10 + i) < this.listDataTopJackpot.Count)
                {
                    this.listRowTopJackpot[i].gameObject.SetActive(true);

                    TopJackpotData topJackpotData = this.listDataTopJackpot[currentPage * 10 + i];
                    // Each row gets the record's time, name, formatted money, rank and type.
                    this.listRowTopJackpot[i].SetInfo(topJackpotData.time, topJackpotData.name, AppUtils.formatMoney4(topJackpotData.money), topJackpotData.rank, topJackpotData.type);
                }
                else
                {
                    this.listRowTopJackpot[i].gameObject.SetActive(false);
                }
            }
        }

        private void CloseRankPopup()
        {
            // Closing goes through the popup panel rather than deactivating this object directly.
            Singleton<UIManager>.Instance.PopupPanel.HideRankPopup();
        }
    }
}
