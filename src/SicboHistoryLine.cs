/*
 * One row of the history list. It shows a session summary and, on click, loads that session into
 * the detail view and switches panels.
 */
using Assets.Scripts.Model.Sicbo;
using UnityEngine;
using UnityEngine.UI;

public class SicboHistoryLine : MonoBehaviour
{

	// Use this for initialization
    public Text txtSessionID;
    public Text txtDateTime;
    public Text txtResult;
    public Text txtTotalBet;
    public Text txtTotalprize;
    public Button btnShowDetail;
    public SicboHistory panelHistory;
    public GameObject panelDetailHistory;

    public SicboGameHistory historyDetail;
    void Start () {
        // The lambda reads historyDetail when clicked, so a row reused for another page opens the
        // record it currently shows.
        this.btnShowDetail.onClick.AddListener(() => ShowDetail(historyDetail));
	}

    void OnDisable()
    {
    }
    public void Show()
    {
        this.txtSessionID.text = historyDetail.gameSessionID.ToString();
        this.txtDateTime.text = historyDetail.createdTime.ToString("HH:mm:ss")+" - "+historyDetail.createdTime.ToString("dd/MM/yyyy");
        this.txtResult.text = historyDetail.diceData;
        this.txtTotalBet.text = Utils.NumberGroupAll(historyDetail.totalBetValue);
        // Unlike the detail header, this total leaves out the jackpot prize.
        this.txtTotalprize.text = Utils.NumberGroupAll(historyDetail.totalPrizeValue);

    }
    /// <summary>
    /// Fills the detail view before switching panels, so it is already populated when shown.
    /// </summary>
    public void ShowDetail(SicboGameHistory historyDetail)
    {
        panelDetailHistory.GetComponent<SicboDetailHistory>().LoadAllShowDetail(1,historyDetail);
        panelHistory.ShowDetail();
    }

    // Update is called once per frame
    void Update () {
		
	}
}
