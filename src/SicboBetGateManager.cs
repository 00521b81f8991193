/*
 * Coordinates the whole betting table. It holds the gates, the running total across them, the last
 * submitted bets used for rebet, and the play, reset, rebet and open/close buttons. Play collects
 * each gate's stake into a "gateId,amount" list joined by semicolons, locks the controls and marks
 * a round as pending. In real mode it then sends the list to the server with
 * SicBoManager.UpdateResultBet as the result callback; in trial mode it resolves the round
 * locally. Only DisableOrEnableAll(true) clears the pending flag, so unlocking the controls is
 * what ends a round. Auto play waits two seconds, repeats the last bets if the table is empty, and
 * plays.
 */
using Assets.Scripts.Model.Sicbo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SicboBetGateManager : MonoBehaviour
{
    public Button btnPlay;
    public Button btnReset;
    public Button btnReBet;
    public Button btnRebetx2;
    public Button btnOpenBet;
    public Button btnCloseBet;

    public Text txtTotalbet;

    /// <summary>
    /// Gates are looked up by GateID with Find, which yields null when no gate has that ID.
    /// </summary>
    public List<SicboBetGateElement> lsBetGate = new List<SicboBetGateElement>();

    private SicBoManager _sicboManager;

    /// <summary>
    /// Sum of all gates' currentBet. The gates raise it themselves in BetEvent, and Clear resets it
    /// to 0.
    /// </summary>
    public long totalBet;

    private Coroutine _corAutoPlay;
    private bool isAuto = false;
    /// <summary>
    /// True from a dispatched Play until DisableOrEnableAll(true) runs.
    /// </summary>
    private bool _isRoundPending = false;
    /// <summary>
    /// Replaced only by real-mode Play, so trial rounds never change what rebet repeats.
    /// </summary>
    private List<DataLastBet> _dataLastBet = new List<DataLastBet>();


    // Use this for initialization
    void Start()
    {        
        btnPlay.onClick.AddListener(() => { Play(); });
        btnReset.onClick.AddListener(ResetEvent);

        _sicboManager = SicBoManager.Instance;

        //button open - close        
        btnOpenBet.onClick.AddListener(OpenBet);
        btnCloseBet.onClick.AddListener(CloseBet);

        //button rebet
        btnReBet.onClick.AddListener(() =>
        {
            Rebet();
        });
        btnRebetx2.onClick.AddListener(() =>
        {
            Rebet(true);
        });
    }
    void OpenBet()
    {
        btnOpenBet.gameObject.SetActive(false);
        btnCloseBet.gameObject.SetActive(true);
        _sicboManager.StartShowBet();
    }

    /// <summary>
    /// Takes comma-separated gate IDs and re-enables only those from 1 to 50. For example,
    /// "3,12,60" enables gates 3 and 12. A non-numeric entry makes int.Parse throw.
    /// </summary>
    public void ActiveGateWin(string gatesWin)
    {
        var lsGateWin = gatesWin.Split(',');
        for (var i = 0; i < lsGateWin.Length; i++)
        {
            if (int.Parse(lsGateWin[i]) <= 50 && int.Parse(lsGateWin[i]) > 0)
                lsBetGate.Find(x => x.GateID == int.Parse(lsGateWin[i])).ButtonBet.interactable = true;
        }
    }
    void CloseBet()
    {
        btnOpenBet.gameObject.SetActive(true);
        btnCloseBet.gameObject.SetActive(false);
        _sicboManager.StartCloseBet();
    }
    public void DisableOrEnableAll(bool isEnable)
    {
        // Unlocked controls mean no round is pending, also after a result the server refused.
        if (isEnable)
            _isRoundPending = false;
        btnPlay.interactable = isEnable;
        btnReset.interactable = isEnable;
        btnReBet.interactable = isEnable;
        btnRebetx2.interactable = isEnable;
        for (int i = 0; i < lsBetGate.Count; i++)
        {
            lsBetGate[i].ButtonBet.interactable = isEnable;
        }
    }

    public void ResetEvent()
    {

        if (!_sicboManager.isReal.isOn)
        {
            _sicboManager.ShowNotify("Bạn không thể sử dụng tính năng này khi chơi thử!");
            return;
        }
        if (_sicboManager.isAutoPlay.isOn)
        {
            _sicboManager.ShowNotify("Không thể thực hiện khi đang chơi tự động!");
            return;
        }
        Clear();
    }

    /// <summary>
    /// Locks first and only then checks for a pending round, so the controls stay locked while a
    /// round is in flight and the coroutine starts only when none is pending.
    /// </summary>
    public void StartAutoPlay()
    {
        DisableOrEnableAll(false);

        if (_isRoundPending)
            return;

        _corAutoPlay = StartCoroutine(AutoPlay());
    }

    /// <summary>
    /// Controls unlock only if no round is pending; otherwise they stay locked until the result
    /// path calls DisableOrEnableAll(true).
    /// </summary>
    public void StopAutoPlay()
    {
        if (_corAutoPlay != null)
            StopCoroutine(_corAutoPlay);

        DisableOrEnableAll(!_isRoundPending);
    }

    /// <summary>
    /// Plays at most one round per start; the coroutine does not loop by itself.
    /// </summary>
    IEnumerator AutoPlay()
    {
        yield return new WaitForSeconds(2);
        // Rebet runs only on an empty table, so chips the player placed by hand are not replaced.
        if (_dataLastBet.Count != 0 && totalBet == 0)
        {
            Rebet(false, true);
        }

        // Checked again because a rebet that could not be paid switches the auto play toggle off.
        if (_sicboManager.isAutoPlay.isOn)
        {
            Play(true);
        }
    }
    /// <summary>
    /// Besides emptying every gate, this unlocks the controls, which also clears the pending flag.
    /// The auto play toggle is disabled when there are no last bets to repeat.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < lsBetGate.Count; i++)
        {
            lsBetGate[i].Clear();
        }
        totalBet = 0;
        txtTotalbet.text = "0";
        DisableOrEnableAll(true);
        if (_sicboManager.isReal.isOn)
            BDontDestroySingleton<GameManager>.Instance.ShowAccountInfo();

        if (_dataLastBet.Count == 0)
        {
            _sicboManager.isAutoPlay.interactable = false;
        }
    }

    /// <summary>
    /// The isAuto parameter shadows the field of the same name; auto play passes true to get past
    /// the auto play guard.
    /// </summary>
    void Rebet(bool x2 = false, bool isAuto = false)
    {
        if (!isAuto && _sicboManager.isAutoPlay.isOn)
        {
            _sicboManager.ShowNotify("Không thể thực hiện khi đang chơi tự động!");
            return;
        }

        if (!_sicboManager.isReal.isOn)
        {
            _sicboManager.ShowNotify("Bạn không thể sử dụng tính năng này khi chơi thử!");
            return;
        }

        // Only a notice: with an empty list the total below stays 0 and the placing loop does
        // nothing.
        if (_dataLastBet.Count == 0)
        {
            _sicboManager.ShowNotify("Chưa có dữ liệu đặt cược!");
        }

        if (_dataLastBet.Count > 0)
        {
            // The table is cleared first, so replayed amounts replace the current chips instead of
            // adding to them.
            Clear();
        }

        long totalBetLast = 0;

        for (int i = 0; i < _dataLastBet.Count; i++)
        {
            totalBetLast += _dataLastBet[i].BetValue;
        }
        if (x2)
        {
            totalBetLast *= 2;
        }

        if ((SicBoManager.Instance.isReal.isOn && BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance < totalBetLast) ||
           (!SicBoManager.Instance.isReal.isOn && SicBoManager.Instance.trialManager.balance < totalBetLast))
        {
            if (_sicboManager.isAutoPlay.isOn)
            {
                _sicboManager.isAutoPlay.isOn = false;
                _sicboManager.ShowNotify("Bạn không đủ tiền đặt cửa, Tự đông thoát khỏi chế độ chơi tự đông!");

            }
            else
                _sicboManager.ShowNotify("Bạn không đủ tiền đặt cửa!");

            return;
        }

        // With x2, a last bet of 10,000 on a gate is placed as 20,000.
        for (int i = 0; i < _dataLastBet.Count; i++)
        {
            var betValue = _dataLastBet[i].BetValue;
            if (x2)
            {
                betValue *= 2;
            }
            bool isFail = false;
            // The callback sets isFail synchronously. On the first refused gate the whole table is
            // cleared, so a rebet is placed completely or not at all.
            lsBetGate.Find(x => x.GateID == _dataLastBet[i].GateID).BetEvent((fail) =>
            {
                SicBoManager.Instance.ShowNotify(fail);
                isFail = true;
            }, betValue);
            if (isFail)
            {
                Clear();

                break;
            }
        }
    }

    void Play(bool isAuto = false)
    {
        if (!isAuto && _sicboManager.isAutoPlay.isOn)
        {
            _sicboManager.ShowNotify("Không thể thực hiện khi đang chơi tự động!");
            return;
        }
        // Example: gate 3 holding 10,000 and gate 7 holding 5,000 give "3,10000;7,5000;"; the
        // trailing semicolon is removed below.
        string strData = string.Empty;
        bool flag = false;
        List<DataLastBet> lastBetTemp = new List<DataLastBet>();
        for (int i = 0; i < lsBetGate.Count; i++)
        {
            if (lsBetGate[i].currentBet > 0)
            {
                if (!flag)
                {
                    lastBetTemp.Clear();
                    flag = true;    
                }
                lastBetTemp.Add(new DataLastBet(lsBetGate[i].GateID, lsBetGate[i].currentBet));
                strData += lsBetGate[i].GateID + "," + lsBetGate[i].currentBet + ";";
            }
        }
        // With no stake on any gate, a notice is shown by code and auto play is switched off so it
        // does not keep retrying.
        if (string.IsNullOrEmpty(strData))
        {
            _sicboManager.ShowNotify(-10001);
            if (_sicboManager.isAutoPlay.isOn)
            {
                _sicboManager.isAutoPlay.isOn = false;

            }
            return;
        }
        strData = strData.Remove(strData.Length - 1);

        // Locking and marking the round pending happen before dispatch; in trial mode the result
        // is applied within this same call.
        DisableOrEnableAll(false);
        _isRoundPending = true;

        if (_sicboManager.isReal.isOn)
        {
            // Saved before the server answers, so even a refused request becomes the data for the
            // next rebet.
            _dataLastBet = lastBetTemp;
            BDontDestroySingleton<GameManager>.Instance.Connector.Sicbo_SetBet_GetAPI(strData, _sicboManager.UpdateResultBet, failMessenger =>
            {
                #region Popup thông báo lỗi
                // On failure the controls unlock, which clears the pending flag, and the chips
                // stay on the table.
                DisableOrEnableAll(true);
                _sicboManager.ShowNotify(failMessenger);
                #endregion
            });
        }
        else
        {
            // The trial manager settles the round from the collected bets and the table total, and
            // its result goes straight to UpdateResultBet.
            _sicboManager.UpdateResultBet(_sicboManager.trialManager.Bet(lastBetTemp, totalBet));
        }
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// One gate and the amount staked on it in a submitted round, kept for rebet.
    /// </summary>
    public class DataLastBet
    {
        public DataLastBet(int gateId, long betValue)
        {
            GateID = gateId;
            BetValue = betValue;
        }
        public int GateID { get; set; }
        public long BetValue { get; set; }
    }
}
