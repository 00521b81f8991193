/*
 * Shows a three-tab history popup for game plays, cash-in and cash-out. Each tab has ten reusable
 * rows and up to ten numbered page buttons. Awake builds every reference and clones the row and
 * page templates once, and Show then opens the game tab. Choosing a tab shows loading and asks the
 * connector for that tab's records. The callback hides loading, checks the response, deserializes
 * the JSON into listHistory or listTransaction, sets totalPage and renders page 0. Page, next and
 * previous clicks re-render from the stored array using the shared currentPage and totalPage,
 * which describe the tab that was loaded or paged last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace ObroTor
{
	public class HistoryPopup : BasePopup
	{
		private GameObject contentHistoryGame;
		private GameObject contentHistoryCashIn;
		private GameObject contentHistoryCashOut;

		private Button closeBtn;
		private Button tabHistoryGameBtn;
		private Button tabHistoryCashInBtn;
		private Button tabHistoryCashOutBtn;

		private Image tabHistoryGameImg;
		private Image tabHistoryCashInImg;
		private Image tabHistoryCashOutImg;
		private Sprite tabHistoryGameNormalSprite;
		private Sprite tabHistoryGameHoverSprite;
		private Sprite tabHistoryCashInNormalSprite;
		private Sprite tabHistoryCashInHoverSprite;
		private Sprite tabHistoryCashOutNormalSprite;
		private Sprite tabHistoryCashOutHoverSprite;

		private Button pageHistoryGameBtn;
		private Button pageHistoryCashInBtn;
		private Button pageHistoryCashOutBtn;

		/// <summary>
		/// Template rows found in the scene; CreateTable keeps each one as the first entry of its
		/// row list and clones nine more beside it.
		/// </summary>
		private HistoryGameElement historyGameElement;
		private HistoryCashElement historyCashInElement;
		private HistoryCashElement historyCashOutElement;
		private Button nextPageHistoryGameBtn;
		private Button previousPageHistoryGameBtn;
		private Button nextPageHistoryCashInBtn;
		private Button previousrPageHistoryCashInBtn;
		private Button nextPageHistoryCashOutBtn;
		private Button previousePageHistoryCashOutBtn;
		private Sprite pageNormalSprite;
		private Sprite pageHoverSprite;

		/// <summary>
		/// Ten rows per tab, matching the page size of 10 used when mapping a row to an array
		/// index.
		/// </summary>
		private List<HistoryGameElement> listRowHistoryGame;
		private List<HistoryCashElement> listRowHistoryCashIn;
		private List<HistoryCashElement> listRowHistoryCashOut;

		/// <summary>
		/// Index n holds the button for page n+1: the scene template first, then its clones.
		/// </summary>
		private List<Button> listButtonPageHistoryGame;
		private List<Button> listButtonPageHistoryCashIn;
		private List<Button> listButtonPageHistoryCashOut;

		/// <summary>
		/// Both cash tabs deserialize into listTransaction, so it holds whichever of cash-in or
		/// cash-out was fetched last.
		/// </summary>
		private HistoryPlayModel[] listHistory;
		private HistoryTransaction[] listTransaction;

		/// <summary>
		/// Zero-based page of the active tab; the next and previous handlers step from it, and
		/// totalPage comes from the last deserialized array.
		/// </summary>
		private int currentPage;
		private int totalPage;

		public HistoryPopup()
		{

		}

		/// <summary>
		/// Looks up children by name and path, wires click handlers, loads tab and page sprites,
		/// then calls CreateTable. It runs from Awake, so each listener is added once per popup
		/// instance.
		/// </summary>
		public void CreateReference()
		{
			// Content
			contentHistoryGame = transform.FindChild("Box/HistoryGame").gameObject;
			contentHistoryCashIn = transform.FindChild("Box/HistoryCashIn").gameObject;
			contentHistoryCashOut = transform.FindChild("Box/HistoryCashOut").gameObject;

			// Find close button in child object
			closeBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "BtnClose");
			closeBtn.onClick.AddListener(CloseHistoryPopup);


			// Create tab history
			tabHistoryGameBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "BtnHistoryGame");
			tabHistoryGameBtn.onClick.AddListener(ClickTabHistoryGame);
			tabHistoryGameImg = tabHistoryGameBtn.GetComponent<Image>();

			tabHistoryCashInBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "BtnHistoryCashIn");
			tabHistoryCashInBtn.onClick.AddListener(ClickTabHistoryCashIn);
			tabHistoryCashInImg = tabHistoryCashInBtn.GetComponent<Image>();

			tabHistoryCashOutBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "BtnHistoryCashOut");
			tabHistoryCashOutBtn.onClick.AddListener(ClickTabHistoryCashOut);
			tabHistoryCashOutImg = tabHistoryCashOutBtn.GetComponent<Image>();

			tabHistoryGameNormalSprite = PrefabManager.LoadPopupSprite("Popup_Button_Tab_01");
			tabHistoryGameHoverSprite = PrefabManager.LoadPopupSprite("Popup_Button_Tab_01_Hover");

			tabHistoryCashInNormalSprite = PrefabManager.LoadPopup2Sprite("Popup_Button_Tab_02");
			tabHistoryCashInHoverSprite = PrefabManager.LoadPopup2Sprite("Popup_Button_Tab_02_Hover");

			tabHistoryCashOutNormalSprite = PrefabManager.LoadPopupSprite("Popup_Button_Tab_03");
			tabHistoryCashOutHoverSprite = PrefabManager.LoadPopupSprite("Popup_Button_Tab_Hover_03");

			// Create page history
			pageHistoryGameBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "Box/HistoryGame/ContentPage/ButtonPage");
			pageHistoryCashInBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "Box/HistoryCashIn/ContentPage/ButtonPage");
			pageHistoryCashOutBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "Box/HistoryCashOut/ContentPage/ButtonPage");

			nextPageHistoryGameBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "Box/HistoryGame/BtnNextPage");
			nextPageHistoryGameBtn.onClick.AddListener(ClickNextPageHistoryGame);
			previousPageHistoryGameBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "Box/HistoryGame/BtnPreviousPage");
			previousPageHistoryGameBtn.onClick.AddListener(ClickPreviousePageHistoryGame);

			nextPageHistoryCashInBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "Box/HistoryCashIn/BtnNextPage");
			nextPageHistoryCashInBtn.onClick.AddListener(ClickNextPageHistoryCashIn);
			previousrPageHistoryCashInBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "Box/HistoryCashIn/BtnPreviousPage");
			previousrPageHistoryCashInBtn.onClick.AddListener(ClickPreviousePageHistoryCashIn);

			nextPageHistoryCashOutBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "Box/HistoryCashOut/BtnNextPage");
			nextPageHistoryCashOutBtn.onClick.AddListener(ClickNextPageHistoryCashOut);
			previousePageHistoryCashOutBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "Box/HistoryCashOut/BtnPreviousPage");
			previousePageHistoryCashOutBtn.onClick.AddListener(ClickPreviousePageHistoryCashOut);

			pageNormalSprite = PrefabManager.LoadPopupSprite("Popup_Button_Page");
			pageHoverSprite = PrefabManager.LoadPopupSprite("Popup_Button_Page_Hover");

			// Create row history
			historyGameElement = MiniDragonUtils.FindChildByName<HistoryGameElement>(gameObject, "Box/HistoryGame/ContentRow/HistoryGameRow");
			historyCashInElement = MiniDragonUtils.FindChildByName<HistoryCashElement>(gameObject, "Box/HistoryCashIn/ContentRow/HistoryCashInRow");
			historyCashOutElement = MiniDragonUtils.FindChildByName<HistoryCashElement>(gameObject, "Box/HistoryCashOut/ContentRow/HistoryCashOutRow");

			// CreateTable clones the template rows and page buttons found above, so it has to run
			// after them.
			CreateTable();
		}

		/// <summary>
		/// Calls CreateReference on each template row before cloning it, then hides the templates,
		/// so every row stays hidden until a page fills it.
		/// </summary>
		private void CreateTable()
		{
			historyGameElement.CreateReference();
			historyCashInElement.CreateReference();
			historyCashOutElement.CreateReference();

			historyGameElement.gameObject.SetActive(false);
			historyCashInElement.gameObject.SetActive(false);
			historyCashOutElement.gameObject.SetActive(false);

			// Create 10 row
			listRowHistoryGame = new List<HistoryGameElement>();
			listRowHistoryGame.Add(historyGameElement);
			// Nine clones plus the template give 10 rows. SetParent keeps world transforms by
			// default, so localScale is reset afterwards.
			for (int i = 0; i < 9; i++)
			{
				Transform temp = GameObject.Instantiate(historyGameElement.gameObject).transform;
				temp.SetParent(historyGameElement.transform.parent);
				temp.transform.localScale = Vector3.one;
				listRowHistoryGame.Add(temp.GetComponent<HistoryGameElement>());
			}

			listRowHistoryCashIn = new List<HistoryCashElement>();
			listRowHistoryCashIn.Add(historyCashInElement);
			for (int i = 0; i < 9; i++)
			{
				Transform temp = GameObject.Instantiate(historyCashInElement.gameObject).transform;
				temp.SetParent(historyCashInElement.transform.parent);
				temp.transform.localScale = Vector3.one;
				listRowHistoryCashIn.Add(temp.GetComponent<HistoryCashElement>());
			}

			listRowHistoryCashOut = new List<HistoryCashElement>();
			listRowHistoryCashOut.Add(historyCashOutElement);
			for (int i = 0; i < 9; i++)
			{
				Transform temp = GameObject.Instantiate(historyCashOutElement.gameObject).transform;
				temp.SetParent(historyCashOutElement.transform.parent);
				temp.transform.localScale = Vector3.one;
				listRowHistoryCashOut.Add(temp.GetComponent<HistoryCashElement>());
			}

			// Create 10 page
			listButtonPageHistoryGame = new List<Button>();
			listButtonPageHistoryGame.Add(pageHistoryGameBtn);
			// Runs i = 2..10 and labels each clone with its page number; the template keeps its
			// own label as page 1.
			for (int i = 2; i <= 10; i++)
			{
				Transform temp = GameObject.Instantiate(pageHistoryGameBtn.gameObject).transform;
				temp.SetParent(pageHistoryGameBtn.transform.parent);
				temp.transform.localScale = Vector3.one;
				temp.GetComponentInChildren<Text>().text = i.ToString();
				listButtonPageHistoryGame.Add(temp.GetComponent<Button>());

				// A for loop shares one variable across every delegate, so it is copied into
				// index; the button labelled 2 maps to index 1.
				int index = i - 1;
				temp.GetComponent<Button>().onClick.AddListener(delegate {
					ClickPageHistoryGame(index);
				});
			}

			// The template is registered separately as index 0 because the loop starts at the
			// second page.
			pageHistoryGameBtn.onClick.AddListener(delegate {
				ClickPageHistoryGame(0);
			});

			// Cash-in and cash-out page buttons are built exactly like the game ones, with the
			// same index copy for each delegate.
			listButtonPageHistoryCashIn = new List<Button>();
			listButtonPageHistoryCashIn.Add(pageHistoryCashInBtn);
			for (int i = 2; i <= 10; i++)
			{
				Transform temp = GameObject.Instantiate(pageHistoryCashInBtn.gameObject).transform;
				temp.SetParent(pageHistoryCashInBtn.transform.parent);
				temp.transform.localScale = Vector3.one;
				temp.GetComponentInChildren<Text>().text = i.ToString();
				listButtonPageHistoryCashIn.Add(temp.GetComponent<Button>());

				int index = i - 1;
				temp.GetComponent<Button>().onClick.AddListener(delegate {
					ClickPageHistoryCashIn(index);
				});
			}

			pageHistoryCashInBtn.onClick.AddListener(delegate {
				ClickPageHistoryCashIn(0);
			});

			listButtonPageHistoryCashOut = new List<Button>();
			listButtonPageHistoryCashOut.Add(pageHistoryCashOutBtn);
			for (int i = 2; i <= 10; i++)
			{
				Transform temp = GameObject.Instantiate(pageHistoryCashOutBtn.gameObject).transform;
				temp.SetParent(pageHistoryCashOutBtn.transform.parent);
				temp.transform.localScale = Vector3.one;
				temp.GetComponentInChildren<Text>().text = i.ToString();
				listButtonPageHistoryCashOut.Add(temp.GetComponent<Button>());

				int index = i - 1;
				temp.GetComponent<Button>().onClick.AddListener(delegate {
					ClickPageHistoryCashOut(index);
				});
			}

			pageHistoryCashOutBtn.onClick.AddListener(delegate {
				ClickPageHistoryCashOut(0);
			});
		}

		/// <summary>
		/// Unity calls Awake before Show can be used on the active object, so the references are
		/// ready by then.
		/// </summary>
		void Awake()
		{
			CreateReference();
		}

		/// <summary>
		/// Each opening returns to the game tab and fetches its data again instead of reusing
		/// earlier results.
		/// </summary>
		public void Show()
		{
			base.OnShow();
			ClickTabHistoryGame();
		}

		/// <summary>
		/// The selected tab gets its normal sprite and the other two get their hover sprite.
		/// LoadInfoFail is handed to ShowLoading for the duration of the request, and
		/// CallBackHistoryGame hides loading when a response arrives.
		/// </summary>
		private void ClickTabHistoryGame()
		{
			contentHistoryGame.SetActive(true);
			contentHistoryCashIn.SetActive(false);
			contentHistoryCashOut.SetActive(false);
			tabHistoryGameImg.sprite = tabHistoryGameNormalSprite;
			tabHistoryCashInImg.sprite = tabHistoryCashInHoverSprite;
			tabHistoryCashOutImg.sprite = tabHistoryCashOutHoverSprite;

			Singleton<UIManager>.Instance.PopupPanel.ShowLoading(LoadInfoFail);
			BDontDestroySingleton<GameManager>.Instance.Connector.GetHistoryGameFishing2(CallBackHistoryGame);
		}

		/// <summary>
		/// Same sequence as the game tab, fetching cash-in records.
		/// </summary>
		private void ClickTabHistoryCashIn()
		{
			contentHistoryGame.SetActive(false);
			contentHistoryCashIn.SetActive(true);
			contentHistoryCashOut.SetActive(false);
			tabHistoryGameImg.sprite = tabHistoryGameHoverSprite;
			tabHistoryCashInImg.sprite = tabHistoryCashInNormalSprite;
			tabHistoryCashOutImg.sprite = tabHistoryCashOutHoverSprite;

			Singleton<UIManager>.Instance.PopupPanel.ShowLoading(LoadInfoFail);
			BDontDestroySingleton<GameManager>.Instance.Connector.GetHistoryCashInFishing2(CallBackHistoryCashIn);
		}

		/// <summary>
		/// Same sequence again, fetching cash-out records.
		/// </summary>
		private void ClickTabHistoryCashOut()
		{
			contentHistoryGame.SetActive(false);
			contentHistoryCashIn.SetActive(false);
			contentHistoryCashOut.SetActive(true);
			tabHistoryGameImg.sprite = tabHistoryGameHoverSprite;
			tabHistoryCashInImg.sprite = tabHistoryCashInHoverSprite;
			tabHistoryCashOutImg.sprite = tabHistoryCashOutNormalSprite;

			Singleton<UIManager>.Instance.PopupPanel.ShowLoading(LoadInfoFail);
			BDontDestroySingleton<GameManager>.Instance.Connector.GetHistoryCashOutFishing2(CallBackHistoryCashOut);
		}

		/// <summary>
		/// Its only use here is as the callback given to ShowLoading by the three tab handlers.
		/// </summary>
		private void LoadInfoFail()
		{
			Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("NOT_LOAD_INFO"), COMMAND_SERVER.CLOSE_POPUP, POPUP_LEVEL_PRIORITY.NONE);
		}

		/// <summary>
		/// Loading is hidden before the error check so it also disappears when
		/// CheckErrorFromServerAPI fails and the method returns without rendering.
		/// </summary>
		private void CallBackHistoryGame(ResponseData responseData)
		{
			Singleton<UIManager>.Instance.PopupPanel.HideLoading();

			if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE, true))
			{
				return;
			}

			SetInfoGame(responseData.data);
		}

		private void CallBackHistoryCashIn(ResponseData responseData)
		{
			Singleton<UIManager>.Instance.PopupPanel.HideLoading();

			if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE, true))
			{
				return;
			}

			// The cash-in controls are passed in so SetInfoCash can serve both cash tabs.
			SetInfoCash(responseData.data, listButtonPageHistoryCashIn, listRowHistoryCashIn, nextPageHistoryCashInBtn, previousrPageHistoryCashInBtn);
		}

		private void CallBackHistoryCashOut(ResponseData responseData)
		{
			Singleton<UIManager>.Instance.PopupPanel.HideLoading();

			if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE, true))
			{
				return;
			}

			SetInfoCash(responseData.data, listButtonPageHistoryCashOut, listRowHistoryCashOut, nextPageHistoryCashOutBtn, previousePageHistoryCashOutBtn);
		}

		private void SetInfoGame(string data)
		{
			listHistory = JsonConvert.DeserializeObject<HistoryPlayModel[]>(data);
			// Rounds up with integer division: 23 entries give 22/10+1 = 3. An empty array gives
			// -1/10+1 = 1 because C# truncates toward zero, so one page button stays visible with
			// no rows shown.
			totalPage = (listHistory.Length - 1) / 10 + 1;

			// Buttons beyond totalPage are hidden. With more than 100 entries all ten stay
			// visible, and later pages are reached only through next.
			for (int i = 0; i < listButtonPageHistoryGame.Count; i++)
			{
				if (i < totalPage)
				{
					listButtonPageHistoryGame[i].gameObject.SetActive(true);
				}
				else
				{
					listButtonPageHistoryGame[i].gameObject.SetActive(false);
				}
			}

			// Every fresh load starts at the first page.
			SetCurrentPageGame(0, listButtonPageHistoryGame);
		}

		private void SetInfoCash(string data, List<Button> listButtonPageCash, List<HistoryCashElement> listRowCash, Button nextPageBtn, Button prePageBtn)
		{
			// Same page count and button visibility as SetInfoGame, applied to whichever cash
			// tab's controls were passed in.
			listTransaction = JsonConvert.DeserializeObject<HistoryTransaction[]>(data);
			totalPage = (listTransaction.Length - 1) / 10 + 1;

			for (int i = 0; i < listButtonPageCash.Count; i++)
			{
				if (i < totalPage)
				{
					listButtonPageCash[i].gameObject.SetActive(true);
				}
				else
				{
					listButtonPageCash[i].gameObject.SetActive(false);
				}
			}

			SetCurrentPageCash(0, listButtonPageCash, listRowCash, nextPageBtn, prePageBtn);
		}

		/// <summary>
		/// index comes from the delegates built in CreateTable: 0 for the template button and 1..9
		/// for the clones.
		/// </summary>
		private void ClickPageHistoryGame(int index)
		{
			SetCurrentPageGame(index, listButtonPageHistoryGame);
		}

		private void ClickPageHistoryCashIn(int index)
		{
			SetCurrentPageCash(index, listButtonPageHistoryCashIn, listRowHistoryCashIn, nextPageHistoryCashInBtn, previousrPageHistoryCashInBtn);
		}

		private void ClickPageHistoryCashOut(int index)
		{
			SetCurrentPageCash(index, listButtonPageHistoryCashOut, listRowHistoryCashOut, nextPageHistoryCashOutBtn, previousePageHistoryCashOutBtn);
		}

		/// <summary>
		/// SetCurrentPageGame hides next on the last page and previous on page 0, so these buttons
		/// step only within 0..totalPage-1.
		/// </summary>
		private void ClickNextPageHistoryGame()
		{
			SetCurrentPageGame(currentPage + 1, listButtonPageHistoryGame);
		}

		private void ClickPreviousePageHistoryGame()
		{
			SetCurrentPageGame(currentPage - 1, listButtonPageHistoryGame);
		}

		private void ClickNextPageHistoryCashIn()
		{
			SetCurrentPageCash(currentPage + 1, listButtonPageHistoryCashIn, listRowHistoryCashIn, nextPageHistoryCashInBtn, previousrPageHistoryCashInBtn);
		}

		private void ClickPreviousePageHistoryCashIn()
		{
			SetCurrentPageCash(currentPage - 1, listButtonPageHistoryCashIn, listRowHistoryCashIn, nextPageHistoryCashInBtn, previousrPageHistoryCashInBtn);
		}

		private void ClickNextPageHistoryCashOut()
		{
			SetCurrentPageCash(currentPage + 1, listButtonPageHistoryCashOut, listRowHistoryCashOut, nextPageHistoryCashOutBtn, previousePageHistoryCashOutBtn);
		}

		private void ClickPreviousePageHistoryCashOut()
		{
			SetCurrentPageCash(currentPage - 1, listButtonPageHistoryCashOut, listRowHistoryCashOut, nextPageHistoryCashOutBtn, previousePageHistoryCashOutBtn);
		}

		/// <summary>
		/// Stores the page, sets the visibility of the arrows, highlights the page's button and
		/// fills the rows. The parameter shadows the field, hence this.currentPage.
		/// </summary>
		private void SetCurrentPageGame(int currentPage, List<Button> listButtonPage)
		{
			this.currentPage = currentPage;
			if (currentPage == 0)
			{
				previousPageHistoryGameBtn.gameObject.SetActive(false);
			}
			else
			{
				previousPageHistoryGameBtn.gameObject.SetActive(true);
			}

			// With a single page totalPage - 1 is 0, so both arrows are hidden.
			if (currentPage == totalPage - 1)
			{
				nextPageHistoryGameBtn.gameObject.SetActive(false);
			}
			else
			{
				nextPageHistoryGameBtn.gameObject.SetActive(true);
			}

			// Every button is reset to normal first so only the current one ends up highlighted.
			for (int i = 0; i < listButtonPage.Count; i++)
			{
				listButtonPage[i].GetComponent<Image>().sprite = pageNormalSprite;
			}

			// Pages past the list's ten buttons have no numbered button to highlight.
			if (currentPage < listButtonPage.Count)
				listButtonPage[currentPage].GetComponent<Image>().sprite = pageHoverSprite;

			// Row i shows entry currentPage*10 + i; on the third page (currentPage 2) row 3 shows
			// index 23. With 23 entries, rows 3 to 9 on that last page fall past the end and are
			// hidden.
			for (int i = 0; i < listRowHistoryGame.Count; i++)
			{
				if (currentPage * 10 + i < listHistory.Length)
				{
					listRowHistoryGame[i].gameObject.SetActive(true);
					HistoryPlayModel temp = listHistory[currentPage * 10 + i];
					// The game Amount is a string parsed to a long before formatting, while the
					// cash rows format their numeric Amount directly; Room_id is prefixed with
					// '#'.
					listRowHistoryGame[i].SetInfo(temp.Action_time, "#" + temp.Room_id, AppUtils.formatMoney4(long.Parse(temp.Amount)), temp.Description);
				}
				else
				{
					listRowHistoryGame[i].gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Same steps as SetCurrentPageGame, but the arrows, buttons and rows are passed in so
		/// either cash tab can use it, and entries come from listTransaction.
		/// </summary>
		private void SetCurrentPageCash(int currentPage, List<Button> listButtonPage, List<HistoryCashElement> listRowCash, Button nextPageButton, Button prePageButton)
		{
			this.currentPage = currentPage;
			if (currentPage == 0)
			{
				prePageButton.gameObject.SetActive(false);
			}
			else
			{
				prePageButton.gameObject.SetActive(true);
			}

			if (currentPage == totalPage - 1)
			{
				nextPageButton.gameObject.SetActive(false);
			}
			else
			{
				nextPageButton.gameObject.SetActive(true);
			}

			for (int i = 0; i < listButtonPage.Count; i++)
			{
				listButtonPage[i].GetComponent<Image>().sprite = pageNormalSprite;
			}

			if (currentPage < listButtonPage.Count)
				listButtonPage[currentPage].GetComponent<Image>().sprite = pageHoverSprite;

			for (int i = 0; i < listRowCash.Count; i++)
			{
				if (currentPage * 10 + i < listTransaction.Length)
				{
					listRowCash[i].gameObject.SetActive(true);
					HistoryTransaction temp = listTransaction[currentPage * 10 + i];
					// CreatedTime is shown as day/month/year with a 24-hour time.
					listRowCash[i].SetInfo(temp.CreatedTime.ToString("dd/MM/yyyy HH:mm:ss"), AppUtils.formatMoney4(temp.Amount), AppUtils.formatMoney4(temp.Balance), temp.Description);
				}
				else
				{
					listRowCash[i].gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Closing is delegated to PopupPanel.HideHistoryPopup.
		/// </summary>
		private void CloseHistoryPopup()
		{
			Singleton<UIManager>.Instance.PopupPanel.HideHistoryPopup();
		}
	}
}
