/*
 * Drives a dice betting table scene. On start it loads recent history into two statistics panels,
 * fetches jackpot funds, shows the account balance, and wires the buttons and the real/trial and
 * auto-play toggles. UpdateResultBet takes a bet response and either hands it to the effect
 * manager to roll the dice, or re-enables the bet gates and shows a notice. EndNewGame then clears
 * the round: in real mode it refreshes balance and history, and in trial mode it shows the trial
 * balance. Update polls jackpot funds about every four seconds, and StartShowBet/StartCloseBet
 * swap the layout between betting and idle with short scale tweens.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Sicbo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SicBoManager : MonoBehaviour {

	public List<Sprite>    lsSpriteDice = new List<Sprite>();
	public SicboJackpotManager jackpotManager;
	public SicboStatiticsManager StatiticManagerWhenBet ;
	public SicboStatiticsManager StatiticManagerNotBet;
	public SicboBetGateManager betManager;
	public SicboTrialManager    trialManager;

	public TextNumberHelper      txtNormelorBalance;
	public SicboEffectManager    effectManagaer;
	public FlashMessageManager   messenger;

	public Button btnHistory;
	public Button btnHelp;
	public Button btnRank;
	public Button btnNap;

	public GameObject panelHistory;
	public GameObject panelHelp;
	public GameObject panelRank;

	public Button btnExit;
	public Toggle isReal;
	public Toggle isAutoPlay;

	public long BetValue;

	static SicBoManager _instance;

	/// <summary>
	/// Countdown in seconds until the next jackpot poll. Update subtracts frame time and resets it
	/// to 4 once it drops below zero.
	/// </summary>
	private float timeToGetJackpot = 4f;
	

	/// <summary>
	/// Handles of the running layout coroutines, kept so each Start... method can stop the opposite
	/// animation before starting its own.
	/// </summary>
	Coroutine _showBetCor;
	Coroutine _closeBetCor;
    // Use this for initialization
    void Start () {
	    QuickLinkLoader.Instance.InitQuickLink (1, "Canvas", LIST_JACKPOT_TYPE.SLOT);
	    GameManager.Instance.Connector.Sicbo_GetGameHistory_GetAPI (10, (List<SicboHistoryAccountResponse> response) => {
		    StatiticManagerWhenBet.UpdateStatitics (response); 
		    StatiticManagerNotBet.UpdateStatitics (response);
	    },ShowNotify);

		btnExit.onClick.AddListener (Exit);

		GameManager.Instance.Connector.Sicbo_GetJackpotFunds_GetAPI (jackpotManager.UpdateJackpot, ShowNotify);
	
		txtNormelorBalance.SetTo (GameManager.Instance.AccountInfo.NormelorBalance);

		// isReal on means real-balance mode and off means trial mode; auto-play depends on it.
		isReal.onValueChanged.AddListener (ischeck => ChangeGameKind (ischeck));
		isAutoPlay.onValueChanged.AddListener (isautoPlay => ChangeAutoPlay (isautoPlay));

		btnHistory.onClick.AddListener (ShowHistory);
		btnHelp.onClick.AddListener (ShowHelp);
	    btnRank.onClick.AddListener (ShowRank);
	    btnNap.onClick.AddListener(() =>
	    {
		    PanelProfile.Instance.BuyNormelor();
	    });
    }

	void Exit()
	{
		GameManager.Instance.SetCurGame (GameManager.EGame.None);
		GameManager.Instance.LoadScene ("MenuScene");
	}

	void ShowHistory()
	{
		panelHistory.SetActive (true);
	}

	void ShowRank()
	{
		panelRank.SetActive (true);
	}

	void ShowHelp()
	{
		panelHelp.SetActive (true);
	}

	/// <summary>
	/// In trial mode the displayed balance is set to 10000000 and the trial manager starts a fresh
	/// game. Both branches finish with EndNewGame so bets and effects from the previous mode are
	/// cleared.
	/// </summary>
	void ChangeGameKind(bool check)
	{
		if (check)
		{
            GameManager.Instance.ShowAccountInfo();
            ShowNotify("Bạn đang ở chế độ chơi thật");
			isAutoPlay.interactable = true;
		}
		else
		{
			txtNormelorBalance.SetTo (10000000);
			ShowNotify("Bạn đang ở chế độ chơi thử");
			isAutoPlay.interactable = false;
			trialManager.InitNewGame ();
		}
		EndNewGame ();
	}


	void ChangeAutoPlay(bool check)
	{
		// Auto-play is refused in trial mode, and the toggle is switched back off.
		if (!isReal.isOn) {
			ShowNotify ("Bạn không thể chọn tính năng này khi đang chơi thử!");
			isAutoPlay.isOn = false;
			return;
		}
		if (check) {
			ShowNotify ("Bạn đang bật chế độ chơi tự động!");
			isReal.interactable = false;
			betManager.StartAutoPlay ();
		} else {
			betManager.StopAutoPlay ();
			isReal.interactable = true;
		}

	}

    private void OnEnable()
    {
        GameManager.OnGetAccountInfo += GetAccountInfo;
    }

    private void OnDisable()
    {
        GameManager.OnGetAccountInfo -= GetAccountInfo;
    }


    void GetAccountInfo()
    {
        txtNormelorBalance.SetTo(GameManager.Instance.AccountInfo.NormelorBalance);
    }

    public static SicBoManager Instance
	    {
		    // Falls back to a scene search when Awake has not yet stored an instance.
		    get { return _instance ?? FindObjectOfType<SicBoManager>(); }
	    }             
	    void Awake()
	    {
		    // Only the first instance to wake is stored; later copies do not replace it.
		    if (_instance == null)
		    {
			    _instance = this;
		    }
	    }

	public void UpdateResultBet(SicboBetResponse betResponse)
	{
		// A round counts only when the status is non-negative and dice data is present. The server
		// balance is applied only in real mode, because trial play keeps its own balance in the
		// trial manager.
		if (betResponse.responseStatus >= 0 && !string.IsNullOrEmpty(betResponse.diceData)) { 
		    if (isReal.isOn){
				GameManager.Instance.AccountInfo.NormelorBalance = betResponse.balance;
		    };
		    effectManagaer.StartDice (betResponse);
		} else {
			// On failure the bet gates are re-enabled so the player can bet again. A negative
			// status is turned into text by ShowNotify(int).
			betManager.DisableOrEnableAll (true);
			if (betResponse.responseStatus < 0) {
				ShowNotify (betResponse.responseStatus);
			} else {
				ShowNotify ("Có lỗi xảy ra vui lòng thử lại sau!");
			}
		}

	}

	public void EndNewGame()
	{
		betManager.Clear ();
	    jackpotManager.EndGame();
		effectManagaer.EndEffect ();
		if (isReal.isOn){
            GameManager.Instance.ShowAccountInfo();
            GameManager.Instance.Connector.Sicbo_GetGameHistory_GetAPI (10, (List<SicboHistoryAccountResponse> response) => {
				StatiticManagerWhenBet.UpdateStatitics (response); 
				StatiticManagerNotBet.UpdateStatitics (response);
			},ShowNotify);
		}else {
			txtNormelorBalance.SetTo (trialManager.balance);
		}

		// With auto-play on, the next round starts straight away and the real toggle stays locked.
		if (isAutoPlay.isOn){
			isReal.interactable = false;
			betManager.DisableOrEnableAll(false);
			betManager.StartAutoPlay ();
		}
	}
        
        
	public void ShowNotify(int code)
	{
		var strNotify = string.Empty;
		// -10001 and -999 have their own messages; any other code gets the generic error text.
		switch (code){
		case -10001:   strNotify ="Bạn chưa đặt cửa!";   break;
		case -999:      strNotify = "Bạn cần đăng nhập để thực hiện !"; break;
		default: strNotify = "Có lỗi xảy ra vui lòng thử lại sau!";break;
		}
		
		ShowNotify (strNotify);
	}


	IEnumerator ShowBet()
	{
		// Entering bet mode: jackpot and idle statistics collapse horizontally while the bet gates
		// grow to full size, then after 0.2 s the in-bet statistics expand vertically.
		jackpotManager.transform.DOScaleX (0f, 0.2f);
		betManager.transform.DOScale (Vector3.one, 0.2f);
		StatiticManagerNotBet.transform.DOScaleX (0f, 0.2f);
		yield return new WaitForSeconds (0.2f);
		StatiticManagerWhenBet.transform.DOScaleY (1, 0.2f);

	}

	public void StartShowBet()
	{
		if (_closeBetCor != null) {
			StopCoroutine (_closeBetCor);
		}
		_showBetCor = StartCoroutine (ShowBet ());
	}

	IEnumerator CloseBet()
	{
		// Reverse order: the in-bet statistics shrink and the bet gates settle at 0.85 scale
		// first, then jackpot and idle statistics reopen.
		StatiticManagerWhenBet.transform.DOScaleY (0f, 0.2f);
		betManager.transform.DOScale (new Vector3 (0.85f, 0.85f, 0.85f), 0.2f);
		yield return new WaitForSeconds (0.2f);
		jackpotManager.transform.DOScaleX (1f, 0.2f);
		StatiticManagerNotBet.transform.DOScaleX (1f, 0.2f);
	}

	public void StartCloseBet()
	{
		if (_showBetCor != null) {
			StopCoroutine (_showBetCor);
		}
		_closeBetCor = StartCoroutine (CloseBet ());
	}

	public void ShowNotify(string notify)
	{
		// Messages are shown for 5 seconds, with 0 passed as the third argument.
		messenger.ShowMessage(notify, 5f, 0f);
	}


	void Update()
	{
		// The strict below-zero test means that at a steady 60 fps the poll fires after about 241
		// frames, not 240.
		timeToGetJackpot -= Time.deltaTime;

		if (timeToGetJackpot < 0f) {
			timeToGetJackpot = 4f;
			GameManager.Instance.Connector.Sicbo_GetJackpotFunds_GetAPI (jackpotManager.UpdateJackpot, ShowNotify);
		}
	
	}
}
