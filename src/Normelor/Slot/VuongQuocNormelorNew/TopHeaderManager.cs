/*
 * Keeps the header's balance and jackpot counters current and opens the jackpot, history and
 * settings panels from its buttons. The balance arrives two ways: OnGetAccountInfo reacts to
 * GameManager's event while the header is enabled and animates with a delay, while Show and
 * ShowUpdateAccountInfo set the value at once from an account model. Both ways prefer
 * NormelorBalance and fall back to Balance.
 */
using UnityEngine;
using Normelor.Slot.VuongQuocNormelor;
using Normelor.Slot.VuongQuocNormelorNew;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew
{
public class TopHeaderManager : BSingleton<TopHeaderManager>
{
    public TextNumberHelper TxtNormelorNumber;
    public TextNumberHelper TxtJackpot;
    public Button BtnJackpot;
    public Button BtnHistory;
    public Button BtnSetting;

    void Start()
    {
        BtnJackpot.onClick.AddListener(OnClickJackpot);
        BtnHistory.onClick.AddListener(OnClickHistory);
        BtnSetting.onClick.AddListener(OnClickSetting);
    }

    void OnEnable()
    {
        // Subscribed on enable and removed on disable, so an inactive header does not react and
        // the handler is not added twice.
        GameManager.OnGetAccountInfo += OnGetAccountInfo;
    }

    void OnDisable()
    {
        GameManager.OnGetAccountInfo -= OnGetAccountInfo;
    }

    void OnGetAccountInfo()
    {
        // NormelorBalance is preferred, with Balance as fallback. When neither is positive the
        // counter keeps its old value.
        if(GameManager.Instance.AccountInfo.NormelorBalance > 0)
        {
            TxtNormelorNumber.StartSetValueWithDelay(GameManager.Instance.AccountInfo.NormelorBalance);
        }else if(GameManager.Instance.AccountInfo.Balance > 0)
        {
			TxtNormelorNumber.StartSetValueWithDelay(GameManager.Instance.AccountInfo.Balance);
		}
    }

    public void Show()
    {
        if (GameManager.Instance.Connector.IsLogin)
        {
            ShowUpdateAccountInfo(SlotManager<VQRNewManager>.Instance.AccountInfo);
        }
    }

    public void ShowUpdateAccountInfo(AccountModel info)
    {
        if(info == null)
        {
            return;
        }
        // Example: NormelorBalance 0 and Balance 500 shows 500; if both are zero or below, or info
        // is null, the counter is left as it is.
        var balanceUpdateValue = info.NormelorBalance <= 0 ? info.Balance : info.NormelorBalance;
        if (balanceUpdateValue > 0)
            TxtNormelorNumber.SetTo(balanceUpdateValue);
    }

    public void ShowJackpot(JackpotData jackpot)
    {
        if(jackpot == null)
        {
            return;
        }
        var jackpotBalance = jackpot.Jackpot;
        TxtJackpot.StartIncreaseTo(jackpotBalance);
    }
    
    public void OnClickSetting()
    {

        SlotManager<VQRNewManager>.Instance.Container.PanelSetting.SetActive(true);
    }
    public void OnClickJackpot()
    {
		// Both statistic buttons always request page 1.
		VQRNew_Statistic.Instance.Call_One_JackPot(1);
	}
    public void OnClickHistory()
    {
		VQRNew_Statistic.Instance.Call_One_History(1);
	}
}
}
