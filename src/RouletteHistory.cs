/*
 * Shows the player's roulette bet history in pages of up to ten pooled rows, filled from a server
 * request, and switches to the detail panel on request. Enabling the component clears the init
 * flag, shows the list panel and loads page 1. Later page numbers arrive from the pager, which
 * calls LoadHistory through CallLoadPage. Each response hides every row and then shows one row per
 * returned entry.
 */
using Assets.Scripts.Model.Roulette;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RouletteHistory : MonoBehaviour
{
	public PageManager pagemanager;
	public GameObject panelHistory;
	public GameObject panelDetailHistory;
	public List<RouletteHistoryLine> lsline = new List<RouletteHistoryLine>();

	private bool _isInit;

	private void Start()
	{
		pagemanager.CallLoadPage = LoadHistory;
	}

	public void ShowDetail()
	{
		panelHistory.SetActive(false);
		panelDetailHistory.SetActive(true);
	}

	private void OnEnable()
	{
		_isInit = false;
		panelHistory.SetActive(true);
		panelDetailHistory.SetActive(false);
		LoadHistory(1);
	}

	private void LoadHistory(int page)
	{
		GameManager.Instance.ShowLoading();
		// Both the success callback and the failure delegate hide the loading overlay.
		GameManager.Instance.Connector.Roulette_GetAccountHistory(page, response =>
		{
			// Only the first response after OnEnable sets the page total, so moving between pages
			// does not reset the pager.
			if (!_isInit)
			{
				// Page count is a ceiling division by ten: 25 entries give 25 / 10 = 2, and the
				// remainder 5 adds one, for 3 pages.
				int totalCount = response.totalCount / 10;
				if (response.totalCount % 10 > 0)
					totalCount++;
				pagemanager.LoadTotalPage(totalCount);
				_isInit = true;
			}

			for (var i = 0; i < lsline.Count; i++)
				lsline[i].gameObject.SetActive(false);

			// Each returned entry needs a pooled row, so response.list must not be longer than
			// lsline.
			for (var i = 0; i < response.list.Count; i++)
			{
				lsline[i].gameObject.SetActive(true);
				lsline[i].historyDetail = response.list[i];
				lsline[i].Show();
			}

			GameManager.Instance.HideLoading();
		}, delegate { GameManager.Instance.HideLoading(); });
	}
}
