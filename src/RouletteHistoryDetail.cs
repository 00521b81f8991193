/*
 * Shows the individual bets of one history entry in pages of nine rows. LoadAllShowDetail stores
 * the entry and splits its bettingData on ';' into one string per bet, each read as
 * "gateId,betValue". It then sets the pager's total and the header texts and shows page 1. The
 * pager later calls ShowDetail directly, which reuses the stored entry and bet list. Prize amounts
 * come from the entry's location list, matched by gate id.
 */
using Assets.Scripts.Model.Roulette;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RouletteHistoryDetail : MonoBehaviour
{
	public Text txtSessionID;
	public Text txtDateTime;
	public Text txtTotalBet;
	public Text txtTotalPrize;
	public PageManager pageManager;

	private RouletteAccountHistory _history;
	private List<string> _listBettingData;
    public GameObject panelHistory;
    public GameObject panelDetailHistory;
	public Button btnBack;

	public List<RouletteHistoryDetailLine> lsDetailLine = new List<RouletteHistoryDetailLine>();
	private List<RoulettePrizeModel> _listPrize = new List<RoulettePrizeModel>();

	private void Start()
	{
		pageManager.CallLoadPage = ShowDetail;
		btnBack.onClick.AddListener(Back);

	}

	private void Back()
	{
		panelHistory.SetActive(true);
		panelDetailHistory.SetActive(false);
	}

	public void LoadAllShowDetail(int page, RouletteAccountHistory history)
	{
		// With a null history, the entry and bet list stored by an earlier call are kept, and page
		// 1 is shown again.
		if (history != null)
		{
			_history = history;
			// Empty items, such as the one after a trailing ';', still count toward the page
			// total, but ShowDetail gives them no row.
			_listBettingData = new List<string>(_history.bettingData.Split(';'));
			_listPrize = history.locationList;
			// Ceiling division by nine: 20 items give 2 full pages plus a remainder of 2, for 3
			// pages.
			var totalPage = _listBettingData.Count / 9;
			if (_listBettingData.Count % 9 > 0)
				totalPage++;
			pageManager.LoadTotalPage(totalPage);
			
			txtSessionID.text = history.spinID.ToString();
			txtDateTime.text = history.createdDate.ToString();
			txtTotalBet.text = history.totalBetValue.NumberGroupAll();
			txtTotalPrize.text = history.totalPrizeValue.NumberGroupAll();
		}
		ShowDetail(1);
	}

	public void ShowDetail(int page)
	{
		// maxlength becomes the exclusive end index. With 20 items on page 1, 20 - 9 = 11 > 0, so
		// the end is 9. On page 3, 20 - 27 <= 0, so the end is Count = 20 and items 18 and 19 are
		// shown.
		var maxlength = _listBettingData.Count - page * 9;
		if (maxlength <= 0)
			maxlength = _listBettingData.Count;
		else
			maxlength = page * 9;

		for (var i = 0; i < lsDetailLine.Count; i++)
			lsDetailLine[i].gameObject.SetActive(false);

		for (var j = (page - 1) * 9; j < maxlength; j++)
		{
			// Subtracting the page's first index maps j onto pooled rows 0 to 8.
			lsDetailLine[j - (page - 1) * 9].txtSessionID.text = _history.spinID.ToString();
			lsDetailLine[j - (page - 1) * 9].txtDateTime.text = _history.createdDate.ToString("HH:mm:ss") + " - " + _history.createdDate.ToString("dd/MM/yyyy");
			if (_listBettingData[j] != string.Empty)
			{
				var gateId = int.Parse(_listBettingData[j].Split(',')[0]);
				// Gate name and multiplier both come from the manager's GateConfig entry whose id
				// matches the bet's first field.
				var gateName = RouletteManager.Instance.GateConfig.Find(x => x.id == gateId).name;
				var multi = RouletteManager.Instance.GateConfig.Find(x => x.id == gateId).multi;
				lsDetailLine[j - (page - 1) * 9].txtGate.text = "(" + gateName + ") x " + multi;
				// Slot id 37 is displayed as "0".
				lsDetailLine[j - (page - 1) * 9].txtResult.text = _history.slotID == 37 ? "0" : _history.slotID.ToString();
				lsDetailLine[j - (page - 1) * 9].txtBet.text = _listBettingData[j].Split(',')[1];
				// The prize is multiple times betValue from the location entry for this gate, or
				// "0" when the entry has none.
				var prize = _listPrize.Find(x => x.locationID == gateId);
				if (prize != null)
					lsDetailLine[j - (page - 1) * 9].txtGetPrize.text = Utils.NumberGroup(prize.multiple * prize.betValue);
				else
					lsDetailLine[j - (page - 1) * 9].txtGetPrize.text = "0";
				lsDetailLine[j - (page - 1) * 9].gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Pairs a gate id with a prize value.
	/// </summary>
	public class PrizeData
	{
		public int gateId { get; set; }
		public long prizeValue { get; set; }

		public PrizeData(int gate, long prize)
		{
			gateId = gate;
			prizeValue = prize;
		}
	}
}
