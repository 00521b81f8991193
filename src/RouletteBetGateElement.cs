/*
 * Handles one betting gate on the roulette table. Start wires the gate's Button so a click bets
 * the manager's current stake and reports failures through RouletteManager.ShowNotify.
 * InitInfoGate must run first, because betting and info display read the gate's config (name, min,
 * max, payout, groups) found by GateID. BetEvent checks the real or trial balance against the
 * running total held in betManager and checks this gate's maximum. It then adds the stake to the
 * gate and to the total, shows the reduced balance, animates a chip and, 0.2 s later, shows the
 * chip sprite and the gate info. Clear resets the gate for a new round.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Roulette;
using UnityEngine;
using UnityEngine.UI;

public class RouletteBetGateElement : MonoBehaviour
{
    public RouletteBetManager betManager;
    public List<Sprite> lsSpriteChip = new List<Sprite>();
    public Image imgChip;
    private UITouch touch;
    public Color norColor;
    public Color forcusColor;
    public Text txtBetContend;
    public int GateID;
    /// <summary>
    /// Amount staked on this gate in the current round; Clear sets it back to 0.
    /// </summary>
    public long currentBet;

    private RouletteBetGateInfoModel _gateInfo;
    /// <summary>
    /// Holds the latest delayed chip display, so Clear can stop it before the chip reappears.
    /// </summary>
    private Coroutine corMoveChip;
    private Button btnBet;

    private void Start()
    {
        touch = gameObject.GetComponent<UITouch>();
        btnBet = gameObject.GetComponent<Button>();
        btnBet.onClick.AddListener(() =>
        {
            BetEvent(RouletteManager.Instance.ShowNotify);
        });
    }

    public void InitInfoGate()
    {
        _gateInfo = RouletteManager.Instance.GateConfig.Find(x => x.id == GateID);
    }

    public void Clear()
    {
        if (corMoveChip != null)
        {
            StopCoroutine(corMoveChip);
        }
        currentBet = 0;
        imgChip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Picks one of seven chip sprites by stake tier, so lsSpriteChip needs at least seven entries;
    /// for example, 75000 falls in [50000, 100000) and uses index 3. A value of 0 or less shows the
    /// chip with its previous sprite.
    /// </summary>
    public void ShowChip(long value)
    {
        imgChip.gameObject.SetActive(true);
        if (value > 0 && value < 5000)
        {
            imgChip.sprite = lsSpriteChip[0];
        }
        if (value >= 5000 && value < 10000)
        {
            imgChip.sprite = lsSpriteChip[1];
        }
        if (value >= 10000 && value < 50000)
        {
            imgChip.sprite = lsSpriteChip[2];
        }
        if (value >= 50000 && value < 100000)
        {
            imgChip.sprite = lsSpriteChip[3];
        }
        if (value >= 100000 && value < 500000)
        {
            imgChip.sprite = lsSpriteChip[4];
        }
        if (value >= 500000 && value < 1000000)
        {
            imgChip.sprite = lsSpriteChip[5];
        }
        if (value >= 1000000)
        {
            imgChip.sprite = lsSpriteChip[6];
        }
    }
    public void BetEvent(System.Action<string> fail, long betValue = 0)
    {
        // Zero means "use the stake currently selected in RouletteManager".
        if (betValue == 0)
        {
            betValue = RouletteManager.Instance.BetValue;
        }
        // The check counts every bet already placed this round; for example, with a balance of
        // 100000, a TotalBet of 95000 and a stake of 10000, the sum 105000 exceeds the balance and
        // the bet fails.
        if ((RouletteManager.Instance.isReal.isOn && GameManager.Instance.AccountInfo.NormelorBalance < betManager.TotalBet + betValue)
            || (!RouletteManager.Instance.isReal.isOn && RouletteManager.Instance.trialManager.balance < betManager.TotalBet + betValue))
        {
            fail("Bạn không đủ tiền đặt cửa!");
            return;
        }
        // A stake that brings the gate exactly to its max is still accepted; only going over it
        // fails.
        if (currentBet + betValue > _gateInfo.max)
        {
            fail("Bạn không được đặt cược quá " + Utils.NumberGroup(_gateInfo.max) + " tại cửa này");
            return;
        }
        currentBet += betValue;
        betManager.TotalBet += betValue;
        betManager.txtTotalBet.text = Utils.NumberGroup(betManager.TotalBet);

        if (RouletteManager.Instance.isReal.isOn)
        {
            // Only the displayed balance is reduced by the round's total; the stored account or
            // trial balance is left unchanged here.
            RouletteManager.Instance.txtNormelorBalance.SetTo(GameManager.Instance.AccountInfo.NormelorBalance - betManager.TotalBet);
        }
        else
        {
            RouletteManager.Instance.txtNormelorBalance.SetTo(RouletteManager.Instance.trialManager.balance - betManager.TotalBet);
        }

        RouletteManager.Instance.betValueManager.StartMoveChip(transform.position);

        if (currentBet > 0)
        {
            corMoveChip = StartCoroutine(StartShowInfo());
        }
    }

    private IEnumerator StartShowInfo()
    {
        yield return new WaitForSeconds(0.2f);
        ShowChip(currentBet);
        ShowInfoGate();
    }

    /// <summary>
    /// Shows this gate's info and highlights every gate in its groups.
    /// </summary>
    public void Touch()
    {
        ShowInfoGate();
        betManager.ShowHighLightBetGate(_gateInfo.groups);
    }

    private void ShowInfoGate()
    {
        txtBetContend.text = "CỬA ĐẶT <color=yellow>" + _gateInfo.name + "</color> - MIN <color=yellow>" + Utils.NumberGroupAll(_gateInfo.min) +
                             "</color> - MAX <color=yellow>" + Utils.NumberGroupAll(_gateInfo.max) + "</color> - TỈ LỆ ĂN <color=yellow>1:" +
                             _gateInfo.multi + "</color> - TỔNG ĐẶT: <color=#F458ACFF>" + Utils.NumberGroupAll(currentBet) + " </color>NORMELOR";
    }

    public void UnTouch()
    {
        betManager.OffHighLightBetGate();
        txtBetContend.text = string.Empty;
    }

    public void HighLight()
    {
        btnBet.image.color = forcusColor;
    }

    public void UnHighLight()
    {
        btnBet.image.color = norColor;
    }

    public Button ButtonBet
    {
        get
        {
            // Lets ButtonBet work even when it is read before Start has cached the component.
            if (btnBet == null)
            {
                btnBet = gameObject.GetComponent<Button>();
            }
            return btnBet;
        }
    }

    /// <summary>
    /// Integer division truncates, so 1500 gives "1K"; values from 1 to 999 are digit-grouped, and
    /// 0 or less gives "0".
    /// </summary>
    private string NumberShort(long number)
    {
        if (number > 0)
        {
            if (number >= 1000)
            {
                return number/1000 + "K";
            }
            return Utils.NumberGroup(number);
        }
        return "0";
    }
}
