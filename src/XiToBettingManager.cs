/*
 * Runs the bet-size panel opened by the action bar's Raise button. Each of the five buttons sends
 * its own PokerActions value through XiToManager's Hub: Bet, Bet14 for Q, Bet12 for H, Bet2 for D
 * and BetAll. DisableButton hides the panel, disables all five buttons and clears their amounts.
 * The Set methods each enable one button and show its amount, as ShowAction calls them for the
 * sizes offered.
 */
using Assets.Scripts.Model.XiTo;
using UnityEngine;
using UnityEngine.UI;

public class XiToBettingManager : MonoBehaviour
{
    public Button BtnBet;
    public Button BtnBetQ;
    public Button BtnBetH;
    public Button BtnBetD;
    public Button BtnBetAll;
    public Text TxtBet;
    public Text TxtBetQ;
    public Text TxtBetH;
    public Text TxtBetD;
    public Text TxtBetAll;

    private void Start()
    {
        BtnBet.onClick.AddListener(() =>
        {
            BSingleton<XiToManager>.Instance.Hub.Bet(PokerActions.Bet);
        });
        BtnBetQ.onClick.AddListener(() =>
        {
            BSingleton<XiToManager>.Instance.Hub.Bet(PokerActions.Bet14);
        });
        BtnBetH.onClick.AddListener(() =>
        {
            BSingleton<XiToManager>.Instance.Hub.Bet(PokerActions.Bet12);
        });
        BtnBetD.onClick.AddListener(() =>
        {
            BSingleton<XiToManager>.Instance.Hub.Bet(PokerActions.Bet2);
        });
        BtnBetAll.onClick.AddListener(() =>
        {
            BSingleton<XiToManager>.Instance.Hub.Bet(PokerActions.BetAll);
        });
    }

    /// <summary>
    /// Hiding the panel here also closes it when the action bar is reset between turns.
    /// </summary>
    public void DisableButton()
    {
        gameObject.SetActive(false);
        Utils.Disable(BtnBet);
        Utils.Disable(BtnBetQ);
        Utils.Disable(BtnBetH);
        Utils.Disable(BtnBetD);
        Utils.Disable(BtnBetAll);
        TxtBet.text = string.Empty;
        TxtBetQ.text = string.Empty;
        TxtBetH.text = string.Empty;
        TxtBetD.text = string.Empty;
        TxtBetAll.text = string.Empty;
    }

    /// <summary>
    /// Amounts use plain ToString, so 15000 shows as "15000" without the grouping used on the
    /// action bar's call amount.
    /// </summary>
    public void SetBet(long amout)
    {
        Utils.Enable(BtnBet);
        TxtBet.text = amout.ToString();
    }

    public void SetBetQ(long amout)
    {
        Utils.Enable(BtnBetQ);
        TxtBetQ.text = amout.ToString();

    }

    public void SetBetH(long amout)
    {
        Utils.Enable(BtnBetH);
        TxtBetH.text = amout.ToString();
    }

    public void SetBetD(long amout)
    {
        Utils.Enable(BtnBetD);
        TxtBetD.text = amout.ToString();

    }

    public void SetBetAll(long amout)
    {
        Utils.Enable(BtnBetAll);
        TxtBetAll.text = amout.ToString();
    }


}
