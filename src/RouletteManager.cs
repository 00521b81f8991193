/*
 * Coordinates the roulette scene. It holds the gate config and bet value, references the bet,
 * spin, statistics and trial managers, and wires the menu buttons. Other scripts reach it through
 * the static Instance. The isReal toggle chooses between real play, where the balance comes from
 * account info, and trial play, where the trial manager keeps a local balance. A bet response goes
 * through UpdateResultBet to start the spin. After the animation, RouletteSpin calls ResetNewGame,
 * which clears bets and refreshes the balance and, in real mode, the recent results.
 */
using Assets.Scripts.Model.Roulette;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RouletteManager : MonoBehaviour
{
    public RouletteBetManager betManager;
    public RouletteSpin spinManager;
    public RouletteStatisticManager historyGameManager;
    public RouletteTrialManager trialManager;
    public RouletteBetValueManager betValueManager;

    public TextNumberHelper txtNormelorBalance;
    public FlashMessageManager messenger;

    public List<RouletteBetGateInfoModel> GateConfig = new List<RouletteBetGateInfoModel>();

    public long BetValue;

    public Button btnHistory;
    public Button btnRank;
    public Button btnHelp;
    public Button btnAddNormelor;
    public Button btnExit;
    public GameObject panelHistory;
    public GameObject panelRank;
    public GameObject panelHelp;
    public Toggle isReal;

    private static RouletteManager _instance;

    public static RouletteManager Instance
    {
        // Falls back to a scene search before Awake has stored an instance; the found object is
        // not cached here.
        get { return _instance ?? FindObjectOfType<RouletteManager>(); }
    }

	private void Awake()
    {
        // The first instance to wake keeps the static slot, and later ones do not replace it.
        if (_instance == null)
        {
            _instance = this;
        }
    }

	void OnEnable()
	{
		// Subscribed while enabled and removed in OnDisable, so a disabled manager stops receiving
		// account updates.
		GameManager.OnGetAccountInfo += GetAccountInfo;
	}

	void OnDisable()
	{
		GameManager.OnGetAccountInfo -= GetAccountInfo;
    }

	private void GetAccountInfo()
	{
		txtNormelorBalance.SetTo(GameManager.Instance.AccountInfo.NormelorBalance);
	}

    void Start()
	{
		QuickLinkLoader.Instance.InitQuickLink(1, "Canvas", LIST_JACKPOT_TYPE.SLOT);

        // GateConfig is filled from the sibling RouletteConfigBetGate component before betManager
        // sets up its gates; other scripts read it through Instance.
        GateConfig = gameObject.GetComponent<RouletteConfigBetGate>().Init();
        betManager.InitGateElementInfo();

        txtNormelorBalance.SetTo(GameManager.Instance.AccountInfo.NormelorBalance);

        btnHistory.onClick.AddListener(ShowHistory);
        btnHelp.onClick.AddListener(ShowHelp);
        btnRank.onClick.AddListener(ShowRank);
        btnExit.onClick.AddListener(Exit);
        btnAddNormelor.onClick.AddListener(() => PanelProfile.Instance.BuyNormelor());

        isReal.onValueChanged.AddListener(ischeck => ChangeGameKind(ischeck));

        BetValue = 1000;

        GetGameHistory();
	}

    /// <summary>
    /// Turning real mode on shows account info. Turning it off displays 200000000 and resets the
    /// trial balance to that same amount. Both paths then clear bets through ResetNewGame.
    /// </summary>
    private void ChangeGameKind(bool check)
    {
        if (check)
        {
            GameManager.Instance.ShowAccountInfo();
            ShowNotify("Bạn đang ở chế độ chơi thật");
        }
        else
        {
            txtNormelorBalance.SetTo(200000000);
            ShowNotify("Bạn đang ở chế độ chơi thử");
            trialManager.InitNewGame();
        }
        ResetNewGame();
    }

	void Exit()
	{
		GameManager.Instance.SetCurGame(GameManager.EGame.None);
		GameManager.Instance.LoadScene("MenuScene");
	}

    public void ShowHistory()
    {
        panelHistory.SetActive(true);
    }

    public void ShowHelp()
    {
        panelHelp.SetActive(true);
    }

    public void ShowRank()
    {
        panelRank.SetActive(true);
    }

    /// <summary>
    /// In real mode, the account info and the last results are reloaded. In trial mode, only the
    /// local trial balance is displayed.
    /// </summary>
    public void ResetNewGame()
    {
        betManager.Clear();
        if (isReal.isOn)
        {
            GameManager.Instance.ShowAccountInfo();
            GetGameHistory();
        }
        else
            txtNormelorBalance.SetTo(trialManager.balance);
    }

    public void ShowHistoryGame(List<RouletteGameStatisticModel> gameHistory)
    {
        historyGameManager.ShowHistoryGame(gameHistory);
    }

    /// <summary>
    /// Two known negative codes get their own messages, and any other code gets the generic error
    /// text.
    /// </summary>
    public void ShowNotify(int code)
    {
        var notify = string.Empty;
        switch (code)
        {
            case -10001:
                notify = "Bạn chưa đặt cửa!";
                break;
            case -999:
                notify = "Bạn cần đăng nhập để thực hiện !";
				break;
            default:
                notify = "Có lỗi xảy ra vui lòng thử lại sau!";
				break;
        }
        ShowNotify(notify);
    }

    public void UpdateResultBet(RouletteBetResponseModel betResponse)
    {
        // A negative status re-enables the bet controls and shows the code's message. Otherwise,
        // in real mode the stored account balance is set from the response before the spin starts.
        if (betResponse.responseStatus < 0)
        {
            betManager.DisableOrEnableAll(true);
            if (betResponse.responseStatus < 0)
                ShowNotify(betResponse.responseStatus);
            else
                ShowNotify("Có lỗi xảy ra vui lòng thử lại sau!");
        }
        else
        {
            if (isReal.isOn)
                GameManager.Instance.AccountInfo.NormelorBalance = betResponse.balance;
            spinManager.StartSpin(betResponse);
        }
    }

    public void ShowNotify(string notify)
    {
        messenger.ShowMessage(notify, 5f, 0f);
    }

    public void GetGameHistory()
    {
        // Requests the last 10 results; success goes to ShowHistoryGame and failure to ShowNotify.
        GameManager.Instance.Connector.Roulette_GetGameHistory(10, ShowHistoryGame, ShowNotify);
    }

	void Update ()
    {
	}
}
