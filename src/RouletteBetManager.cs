/*
 * Runs the roulette betting table, where each gate element in lsGate holds its own currentBet.
 * Play packs every gate with a positive bet into a "gateId,amount" list joined by semicolons and
 * locks the controls. In real mode it posts that list through GameManager's connector; in trial
 * mode it hands the bets to the trial manager. RouletteManager.UpdateResultBet receives the result
 * in both cases. Only real-mode submissions are stored, and Rebet later replays them, optionally
 * doubled, after clearing the table.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Assets.Scripts.Model.Roulette;
using DG.Tweening;



public class RouletteBetManager : MonoBehaviour {
	#region Param
	public long TotalBet=0;					
	public Text txtTotalBet;				
	public Text txtbetInfo;

	public Button btnPlay;
	public Button btnReset;
	public Button btnReBet, btnRebetx2;
	public Button btnBetMutilGate;

	public GameObject panelBetMutil;
	public GameObject panelOtherBet;
	public Button btnCloseMutilBet;
	public GameObject panelStatistic;

	public List<RouletteBetGateElement> lsGateHighLight = new List<RouletteBetGateElement>();
	public List<RouletteBetGateElement> lsGate = new List<RouletteBetGateElement>();
	public List<RouletteBetGateElement> lsMutilGate = new List<RouletteBetGateElement>();

	/// <summary>
	/// Gate and amount pairs of the last bet sent in real mode. It stays empty until the first real
	/// Play, and Rebet refuses to run while it is empty.
	/// </summary>
	private List<DataLastBet> _dataLastBet=new List<DataLastBet> ();

	private RouletteManager _rouletteManager;

	public ScrollRect scrRect;

	private Vector3 _startPositionPanelBet;

	public class DataLastBet{
		public DataLastBet(int gateId, long betValue){
			GateID = gateId;
			BetValue = betValue;
		}
		public int GateID{ get; set;}
		public long BetValue{ get; set; }
	}

	#endregion

	// Use this for initialization
	void Start () {
		// Multi-bet gate buttons start locked, and ShowMutilBet unlocks them only while the
		// enlarged panel is open.
		TurnOnOffMutilBet (false);

		_rouletteManager = RouletteManager.Instance;

		btnPlay.onClick.AddListener (Play);
		btnReset.onClick.AddListener (ResetEvent);
		btnReBet.onClick.AddListener (() => {
			Rebet();
		});
		btnRebetx2.onClick.AddListener (() => {
			Rebet(true);
		});

		btnBetMutilGate.onClick.AddListener (ShowMutilBet);
		btnCloseMutilBet.onClick.AddListener (OffMutilBet);

		// The resting position is captured here because OffMutilBet puts the panel back after it
		// may have been scrolled while open.
		_startPositionPanelBet = panelBetMutil.transform.localPosition;
	}

	private void TurnOnOffMutilBet(bool isOn){
		for (int i = 0; i < lsMutilGate.Count; i++) {
			lsMutilGate [i].ButtonBet.interactable = isOn;
		}
	}

	public void ShowMutilBet(){
		panelOtherBet.gameObject.SetActive (false);
		btnCloseMutilBet.gameObject.SetActive (true);
		btnBetMutilGate.gameObject.SetActive (false);

		panelStatistic.SetActive (false);

		panelBetMutil.transform.DOScale (new Vector3 (1.6f, 1.6f, 1), 0.5f);

		TurnOnOffMutilBet (true);
		scrRect.enabled = true;
	}

	public void OffMutilBet(){

		panelOtherBet.gameObject.SetActive (true);
		btnCloseMutilBet.gameObject.SetActive (false);
		btnBetMutilGate.gameObject.SetActive (true);

		panelStatistic.SetActive (true);

		panelBetMutil.transform.DOScale (new Vector3 (1, 1, 1), 0.25f);

		TurnOnOffMutilBet (false);
		panelBetMutil.transform.localPosition = _startPositionPanelBet;
		scrRect.enabled = false;
	}

	public void InitGateElementInfo(){
		for(int i=0;i<lsGate.Count;i++){
			lsGate [i].InitInfoGate ();
		}
	}
							
	// Update is called once per frame
	void Update () {
		
	}

	public void DisableOrEnableAll(bool isEnable){
		btnPlay.interactable = isEnable;
		btnReset.interactable = isEnable;
		btnReBet.interactable = isEnable;
		btnRebetx2.interactable = isEnable;
		for (int i = 0; i < lsGate.Count; i++)
			lsGate [i].ButtonBet.interactable = isEnable;

		// While the multi-bet panel is closed (its scroll rect is off), enabling the table still
		// leaves the multi-bet gate buttons locked.
		if (isEnable && !scrRect.enabled)
			TurnOnOffMutilBet (false);
	}

	public void ResetEvent(){
		if (!_rouletteManager.isReal.isOn) {
			_rouletteManager.ShowNotify ("Bạn không thể sử dụng tính năng này khi chơi thử!");
			return;
		}

		Clear ();
	}

	/// <summary>
	/// Reset, Rebet before replaying, and a failed replay all use this to empty every gate, zero
	/// the total and unlock all controls.
	/// </summary>
	public void Clear(){
		for (int i = 0; i < lsGate.Count; i++)
			lsGate [i].Clear ();

		TotalBet = 0;
		txtTotalBet.text = "0";
		DisableOrEnableAll (true);

		if (_rouletteManager.isReal.isOn)
			GameManager.Instance.ShowAccountInfo ();

		txtbetInfo.text = string.Empty;
	}


	private void Play(){
		string param = string.Empty;
		bool isFill = false;

		List<DataLastBet> lsDataRebet = new List<DataLastBet> ();
		for (int i = 0; i < lsGate.Count; i++) {
			if (lsGate[i].currentBet > 0) {
				if (!isFill) {
					lsDataRebet.Clear ();
					isFill = true;
				}
				lsDataRebet.Add (new DataLastBet (lsGate [i].GateID, lsGate [i].currentBet)); 
				// For example, gate 3 with 1000 and gate 7 with 5000 give "3,1000;7,5000;", and
				// the trailing semicolon is removed below.
				param += lsGate [i].GateID + "," + lsGate [i].currentBet + ";";
			}
		}

		// An empty string means no gate holds a bet, so nothing is sent and the controls stay
		// enabled.
		if (string.IsNullOrEmpty (param)) {
			_rouletteManager.ShowNotify (-10001);
			return;
		}

		param = param.Remove (param.Length - 1);

		// Controls stay locked while the bet is in flight, and the failure callback unlocks them
		// again.
		DisableOrEnableAll (false);
		if (_rouletteManager.isReal.isOn) {
			// Only real-mode bets become rebet data, so trial rounds never overwrite it.
			_dataLastBet = lsDataRebet;
			GameManager.Instance.Connector.Roulette_Setbet_Post (param, _rouletteManager.UpdateResultBet,fail=>{
				DisableOrEnableAll (true);
				_rouletteManager.ShowNotify (fail);
			});
		}
		else{
			_rouletteManager.UpdateResultBet (_rouletteManager.trialManager.BetEvent (lsDataRebet, TotalBet));
		}

		txtbetInfo.text = string.Empty;
	}

	private void Rebet(bool x2=false){
		if (!_rouletteManager.isReal.isOn) {
			_rouletteManager.ShowNotify ("Bạn không thể sử dụng tính năng này khi chơi thử!");
			return;
		}

		if (_dataLastBet.Count == 0) {
			_rouletteManager.ShowNotify ("Chưa có dữ liệu đặt cược!");
			return;
		}

		// Clearing first makes the replay replace whatever is on the table instead of adding to
		// it.
		if (_dataLastBet.Count > 0)
			Clear ();

		long totalBetCurrent = 0;
		for (int i = 0; i < _dataLastBet.Count; i++)
			totalBetCurrent += _dataLastBet [i].BetValue; 

		// For example, stored bets of 1000 and 5000 total 6000, or 12000 when doubled. This total
		// is checked against the balance before any gate is touched.
		if (x2)
			totalBetCurrent *= 2;

		if ((_rouletteManager.isReal.isOn && GameManager.Instance.AccountInfo.NormelorBalance < totalBetCurrent) 
			||(!_rouletteManager.isReal.isOn && RouletteManager.Instance.trialManager.balance < totalBetCurrent)) {
			_rouletteManager.ShowNotify ("Bạn không đủ tiền đặt cửa!");
			return;
		}
							
		for (int i = 0; i < _dataLastBet.Count; i++) {
			long value = _dataLastBet [i].BetValue;
			if (x2)
				value *= 2;

			bool isFail = false;
			// Each stored gate id must exist in lsGate, because Find yields null otherwise. The
			// check below sees isFail only if BetEvent runs the failure callback before it
			// returns, and in that case the partly replayed table is cleared.
			lsGate.Find(x=>x.GateID == _dataLastBet[i].GateID).BetEvent((string fail)=>{
				_rouletteManager.ShowNotify (fail);
				isFail =true;
			},value);

			if(isFail){
				Clear ();
				break;
			}
		}
		txtbetInfo.text = string.Empty;
	}

	public void ShowHighLightBetGate(List<int> lsgateid){
		for (int i = 0; i < lsgateid.Count; i++) {
			lsGateHighLight.Find (x => x.GateID == lsgateid [i]).HighLight ();
		}
	}

	public void OffHighLightBetGate(){
		for (int i = 0; i < lsGateHighLight.Count; i++) {
			lsGateHighLight [i].UnHighLight ();
		}
	}
}
