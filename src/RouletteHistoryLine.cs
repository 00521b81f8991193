/*
 * One row of the history list. Show writes the assigned historyDetail into the row's texts. The
 * row's button loads that entry into the detail panel and then asks RouletteHistory to switch
 * panels.
 */
using Assets.Scripts.Model.Roulette;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RouletteHistoryLine : MonoBehaviour
{
	public Text txtSessionID;
	public Text txtDateTime;
	public Text txtResult;
	public Text txtTotalBet;
	public Text txtTotalprize;
	public Button btnShowDetail;
	public RouletteHistory panelHistory;
	public GameObject panelDetailHistory;

	public RouletteAccountHistory historyDetail;

	private void Start()
	{
		// The lambda reads historyDetail at click time, so it uses the entry assigned most
		// recently, not the one present at Start.
		btnShowDetail.onClick.AddListener(() => ShowDetail(historyDetail));
	}

	private void OnDisable()
	{

	}

	public void Show()
	{
		txtSessionID.text = historyDetail.spinID.ToString();
		txtDateTime.text = historyDetail.createdDate.ToString("HH:mm:ss") + " - " + historyDetail.createdDate.ToString("dd/MM/yyyy");
		// Slot id 37 is displayed as "0".
		txtResult.text = historyDetail.slotID == 37 ? "0" : historyDetail.slotID.ToString();
		txtTotalBet.text = historyDetail.totalBetValue.NumberGroupAll();
		txtTotalprize.text = historyDetail.totalPrizeValue.NumberGroupAll();
	}

	public void ShowDetail(RouletteAccountHistory historyDetail)
	{
		// The detail panel is filled before it becomes visible.
		panelDetailHistory.GetComponent<RouletteHistoryDetail>().LoadAllShowDetail(1,historyDetail);
		panelHistory.ShowDetail();
	}
}
