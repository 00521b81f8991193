/*
 * Handles one betting gate on the table. A click adds the selected chip amount to this gate's
 * stake after two checks. The player's balance, real or trial, must cover the table's total plus
 * the new chip, and the gate's stake must stay within MaxBetValue. On success it updates the
 * shared total in SicboBetGateManager, the shown balance, this gate's label and its chip stack.
 * Refusals go through the callback so the caller decides how to report them.
 */
using UnityEngine;
using UnityEngine.UI;

public class SicboBetGateElement : MonoBehaviour
{
    public int GateID;

    public long MaxBetValue;

    public long currentBet;

    public Text txtCurrentBet;

    public GameObject goCurrentBet;

    /// <summary>
    /// Set in Start from SicBoManager.Instance.betManager; BetEvent relies on Start having run
    /// first.
    /// </summary>
    private SicboBetGateManager betGate;

    private Button btnBet;

    public SicboChipGateManager chipManager;

    // Use this for initialization
    void Start()
    {
        betGate = SicBoManager.Instance.betManager;

        btnBet = gameObject.GetComponent<Button>();

        btnBet.onClick.AddListener(() =>
        {
            BetEvent(SicBoManager.Instance.ShowNotify);
        });
    }

    /// <summary>
    /// Looks the Button up on first use, so the manager can lock or unlock this gate even before
    /// Start has run.
    /// </summary>
    public Button ButtonBet
    {
        get
        {
            if (btnBet == null)
                btnBet = gameObject.GetComponent<Button>();
            return btnBet;
        }
    }

    public void Clear()
    {
        goCurrentBet.SetActive(false);
        currentBet = 0;
        chipManager.Clear();
    }

    /// <summary>
    /// A betValue of 0 means the chip amount currently selected in SicBoManager is used; rebet
    /// passes explicit amounts.
    /// </summary>
    public void BetEvent(System.Action<string> fail, long betValue = 0)
    {
        if (betValue == 0)
            betValue = SicBoManager.Instance.BetValue;
        // The balance is not deducted while chips are placed, so the check uses the total across
        // all gates. With balance 50,000, table total 45,000 and chip 10,000, 55,000 exceeds
        // 50,000 and the bet is refused.
        if ((SicBoManager.Instance.isReal.isOn && BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance < betGate.totalBet + betValue) ||
       (!SicBoManager.Instance.isReal.isOn && SicBoManager.Instance.trialManager.balance < betGate.totalBet + betValue))
        {
            fail("Bạn không đủ tiền đặt cửa!");
            return;
        }
        // Per-gate cap: with MaxBetValue 100,000, a stake of 90,000 plus a 20,000 chip gives
        // 110,000 and is refused.
        if (currentBet + betValue > MaxBetValue)
        {
            Debug.Log("Bạn không được đặt cược quá " + Utils.NumberGroup(MaxBetValue) + " tại cửa này");
            fail("Bạn không được đặt cược quá " + Utils.NumberGroup(MaxBetValue) + " tại cửa này");
            return;
        }
        currentBet += betValue;
        betGate.totalBet += betValue;
        betGate.txtTotalbet.text = Utils.NumberGroup(betGate.totalBet);

        if (SicBoManager.Instance.isReal.isOn)
        {
            SicBoManager.Instance.isAutoPlay.interactable = true;
            // The shown balance is the account balance minus everything placed on the table so
            // far.
            SicBoManager.Instance.txtNormelorBalance.SetTo(BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance - betGate.totalBet);
        }
        else
            SicBoManager.Instance.txtNormelorBalance.SetTo(SicBoManager.Instance.trialManager.balance - betGate.totalBet);
        if (currentBet > 0)
        {
            goCurrentBet.SetActive(true);
            txtCurrentBet.text = NumberShort(currentBet);
            chipManager.InitChip(currentBet);
        }
    }

    string NumberShort(long number)
    {
        // From 1,000 up, integer division by 1,000 is used, so 25,000 shows as "25K" and 1,500 as
        // "1K". Smaller positive amounts are digit-grouped, and zero or less shows "0".
        return number > 0 ? number >= 1000 ? (number / 1000) + "K" : Utils.NumberGroup(number) : "0";
    }

	// Update is called once per frame
	void Update ()
    {
		
	}
}
