/*
 * Shows the detail view of one past Sicbo session, nine bet rows per page. LoadAllShowDetail
 * parses the session's semicolon-separated betting and prize strings into cached lists and sets
 * the header labels. ShowDetail then fills the fixed row objects from those lists. Later page
 * changes from the PageManager call ShowDetail directly, so paging reads the cached lists and
 * makes no new request. Gate id 1000 gets special handling: its entries come from the prize
 * string, and its rows show the jackpot label instead of the dice.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.Sicbo;
using UnityEngine;
using UnityEngine.UI;

public class SicboDetailHistory : MonoBehaviour
{
    /// <summary>
    /// Pairs a gate id with the prize that gate paid in the shown session; ShowDetail looks prizes
    /// up by gateId.
    /// </summary>
    public class PrizeData
    {
        public PrizeData(int gate, long prize)
        {
            this.gateId = gate;
            this.prizeValue = prize;
        }

        public int gateId { get; set; }

        public long prizeValue { get; set; }
    }
    public Text txtSessionID;
    public Text txtDateTime;
    public Text txtTotalBet;
    public Text txtTotalPrize;
    public PageManager pageManager;
    /// <summary>
    /// The session being shown; ShowDetail reads its id, time, dice and jackpot id for every row.
    /// </summary>
    private SicboGameHistory _history;

    public List<SicboDetailHistoryLine> lsDetailLine = new List<SicboDetailHistoryLine>();

    /// <summary>
    /// One "gate,bet" string per row to display, plus one "1000,value" entry added for each
    /// gate-1000 prize entry.
    /// </summary>
    private List<string> _listBettingData;
    /// <summary>
    /// Cleared and refilled on each load, so prizes from an earlier session never leak into the
    /// next one.
    /// </summary>
    private List<PrizeData> _listPrize = new List<PrizeData>();

    public GameObject panelHistory;
    public GameObject panelDetailHistory;

    public Button btnBack;
	// Use this for initialization
	void Start () {
        // Routes page changes straight to ShowDetail, which only re-renders from the cached lists.
        pageManager.CallLoadPage = ShowDetail;
	    btnBack.onClick.AddListener(Back);
	}

    private void Back()
    {
        panelHistory.SetActive(true);
        panelDetailHistory.SetActive(false);
    }

    /// <summary>
    /// The page argument is not read: the view always opens on page 1. When history is null, the
    /// previously cached session is shown again from page 1, which requires an earlier call with a
    /// non-null history.
    /// </summary>
    public void LoadAllShowDetail(int page, SicboGameHistory history)
    {
        if (history != null)
        {
            this._history = history;
            _listBettingData = new List<string>(_history.bettingData.Split(';'));
            var prizeData = history.prizeData.Split(';');
            _listPrize.Clear();
            for (int i = 0; i < prizeData.Length; i++)
            {
                // Parsing stops at the first empty entry, such as the empty piece a trailing ';'
                // leaves after Split.
                if(string.IsNullOrEmpty(prizeData[i]))
                    break;

                var prize = prizeData[i].Split(',');
                // Each prize entry is read as "gate,x,value": field 0 is the gate and field 2 the
                // amount. The middle field is never used.
                _listPrize.Add(new PrizeData(int.Parse(prize[0]), long.Parse(prize[2])));

                // A gate-1000 prize becomes an extra display row whose bet column holds that prize
                // amount.
                if (int.Parse(prize[0]) == 1000)
                {
                    _listBettingData.Add("1000," + prize[2]);
                }
            }
            // Rounds up to whole pages of nine. For example, 20 entries give 20/9 = 2 with
            // remainder 2, so 3 pages.
            int totalPage = _listBettingData.Count / 9;
            if (_listBettingData.Count % 9 > 0)
                totalPage += 1;
            pageManager.LoadTotalPage(totalPage);

            this.txtSessionID.text = history.gameSessionID.ToString();
            this.txtDateTime.text = history.createdTime.ToString();
            this.txtTotalBet.text = Utils.NumberGroupAll(history.totalBetValue);
            // The header total includes the jackpot prize on top of the ordinary prize total.
            this.txtTotalPrize.text = Utils.NumberGroupAll(history.totalPrizeValue + history.jackpotPrizeValue);
        }

        // Runs whether or not a new history was given, so a null history re-renders the cached
        // session.
        ShowDetail(1);
    }

    /// <summary>
    /// Renders one page into lsDetailLine, which must hold at least nine rows. Row slot k shows
    /// list entry (page-1)*9 + k. LoadAllShowDetail must have run with a non-null history first.
    /// </summary>
    public void ShowDetail(int page)
    {

        // Chooses the end index, exclusive. It is the list count on the last page and page*9 on
        // any earlier page. Example with 20 entries: page 3 gives 20-27 = -7, so the end is 20 and
        // entries 18–19 fill slots 0–1. Page 2 gives 2, so the end is 18.
        int lastitem = _listBettingData.Count - page*9;
        if (lastitem <= 0)
        {
            lastitem = _listBettingData.Count;
        }
        else
        {
            lastitem = page*9;
        }

        // All rows are hidden first, so slots past the end of a short last page stay hidden.
        for (int j = 0; j < lsDetailLine.Count; j++) 
        {
            lsDetailLine[j].gameObject.SetActive(false);    
        }
        for (int i = (page - 1) * 9; i < lastitem; i++)
        {
            this.lsDetailLine[i - (page - 1) * 9].txtSessionID.text = _history.gameSessionID.ToString();
            this.lsDetailLine[i - (page - 1) * 9].txtDateTime.text = _history.createdTime.ToString("HH:mm:ss")+" - "+_history.createdTime.ToString("dd/MM/yyyy");
            var gateId = int.Parse(_listBettingData[i].Split(',')[0]);
            lsDetailLine[i - (page - 1) * 9].txtGate.text = ConvertGate(gateId);
            if (gateId != 1000)
            {
                lsDetailLine[i - (page - 1) * 9].txtResult.text = _history.diceData;
            }
            else
            {
                lsDetailLine[i - (page - 1) * 9].txtResult.text = ConvertJackpot(_history.jackpotID);
            }
            
            // Shows the raw second field unformatted, while the prize column goes through
            // Utils.NumberGroup.
            this.lsDetailLine[i - (page - 1) * 9].txtBet.text = _listBettingData[i].Split(',')[1];
            // Find returns the first prize with this gate id, so a gate listed twice in the prize
            // string always shows its first amount. A gate with no prize entry shows "0".
            var prize = _listPrize.Find(x => x.gateId == gateId);
            if (prize != null)
            {
                lsDetailLine[i - (page - 1) * 9].txtGetPrize.text = Utils.NumberGroup(prize.prizeValue);
            }
            else
            {
                lsDetailLine[i - (page - 1) * 9].txtGetPrize.text = "0";
            }
            lsDetailLine[i - (page - 1) * 9].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Maps jackpot ids 1–4 to their labels. Any other id, including 0, gives an empty string.
    /// </summary>
    private string ConvertJackpot(int jackpotID)
    {
        switch (jackpotID)
        {
            case 1:
                return "Thần Tài"; 
            case 2:
                return "Hũ To";
            case 3:
                return "Hũ Vừa";
            case 4:
                return "Hũ Nhỏ";
        }
        return string.Empty;
    }

    /// <summary>
    /// Maps gate ids to display labels by range. Ids 1–6 are single numbers, 7–21 are the fifteen
    /// two-number combinations, 22–27 are doubles, 28–41 are the totals 4 to 17, 42–47 are the
    /// specific triples, and 48–50 have their own labels. Unknown ids give an empty string.
    /// </summary>
    private string ConvertGate(int gateID)
    {
        switch (gateID)
        {
            case 1:
                return "Điểm 1";
            case 2:
                return "Điểm 2";
            case 3:
                return "Điểm 3";
            case 4:
                return "Điểm 4";
            case 5:
                return "Điểm 5";
            case 6:
                return "Điểm 6";
            case 7:
                return "Tổ hợp 1,2";
            case 8:
                return "Tổ hợp 1,3";
            case 9:
                return "Tổ hợp 1,4";
            case 10:
                return "Tổ hợp 1,5";
            case 11:
                return "Tổ hợp 1,6";
            case 12:
                return "Tổ hợp 2,3";
            case 13:
                return "Tổ hợp 2,4";
            case 14:
                return "Tổ hợp 2,5";
            case 15:
                return "Tổ hợp 2,6";
            case 16:
                return "Tổ hợp 3,4";
            case 17:
                return "Tổ hợp 3,5";
            case 18:
                return "Tổ hợp 3,6";
            case 19:
                return "Tổ hợp 4,5";
            case 20:
                return "Tổ hợp 4,6";
            case 21:
                return "Tổ hợp 5,6";
            case 22:
                return "Đôi 1,1";
            case 23:
                return "Đôi 2,2";
            case 24:
                return "Đôi 3,3";
            case 25:
                return "Đôi 4,4";
            case 26:
                return "Đôi 5,5";
            case 27:
                return "Đôi 6,6";
            case 28:
                return "Tổng 4";
            case 29:
                return "Tổng 5";
            case 30:
                return "Tổng 6";
            case 31:
                return "Tổng 7";
            case 32:
                return "Tổng 8";
            case 33:
                return "Tổng 9";
            case 34:
                return "Tổng 10";
            case 35:
                return "Tổng 11";
            case 36:
                return "Tổng 12";
            case 37:
                return "Tổng 13";
            case 38:
                return "Tổng 14";
            case 39:
                return "Tổng 15";
            case 40:
                return "Tổng 16";
            case 41:
                return "Tổng 17";
            case 42:
                return "Bộ ba 1,1,1";
            case 43:
                return "Bộ ba 2,2,2";
            case 44:
                return "Bộ ba 3,3,3";
            case 45:
                return "Bộ ba 4,4,4";
            case 46:
                return "Bộ ba 5,5,5";
            case 47:
                return "Bộ ba 6,6,6";
            case 48:
                return "Bộ ba bất kỳ";
            case 49:
                return "Xỉu";
			case 50:
                return "Tài";
			// Gate 1000 has no fixed label; its gate column repeats the session's dice string.
			case 1000:
                return _history.diceData;
        }
        return string.Empty;
    }
    // Update is called once per frame
    void Update () {
	
	}
}
