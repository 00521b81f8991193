/*
 * Runs the exchange popup. OnShow limits the captcha field and writes the ratio line. ChangeTab
 * fetches a new captcha and redraws the preset buttons for the chosen direction, and a preset
 * click copies its amount into the input. OnConfirmValue parses the input and rejects non-positive
 * amounts. In lobby NONE it calls the web exchange API with the captcha and handles the reply in
 * CallBackCast. In any other lobby it first verifies the captcha, and CallBackVerifyShop then
 * sends the exchange through SendRequest. The callbacks refresh the captcha and write the new
 * balances to MainPlayerInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;

namespace CytaLor
{
/// <summary>
/// Currency exchange. Tab 0 converts normelor to gem using the valueGem presets; tab 1 converts gem to
/// normelor using the valueNormelor presets.
/// </summary>
public class ShopPopup : BasePopup{

    public TabManager tabManager;

    public long[] valueGem;
    public long[] valueNormelor;
    public Text[] money;

    public GameObject input;

    public Color textNormelorColor;
    public Color textGemColor;

    public Sprite normelorBtnImage;
    public Sprite gemBtnImage;

    public Text infoBalance;
    public GameObject captchaObject;
    public RawImage captchaImage;
    public InputField captchaInput;

	public override void OnShow () {

        base.OnShow();
        // The captcha field accepts at most three alphanumeric characters.
        captchaInput.characterLimit = 3;
        captchaInput.contentType = InputField.ContentType.Alphanumeric;


        // A ratio of 0 from the config is shown as 1, because the defaults are kept.
        float ratio = 1;
        float ratioGemToNormelor = 1;

        if (FishHunterApiConfig.Instance.gameData.gameParameter.NormelorToGemRatio != 0)
        {
            ratio = FishHunterApiConfig.Instance.gameData.gameParameter.NormelorToGemRatio;
        }


        if (FishHunterApiConfig.Instance.gameData.gameParameter.GemToNormelorRatio != 0)
        {
            ratioGemToNormelor = FishHunterApiConfig.Instance.gameData.gameParameter.GemToNormelorRatio;
        }

        // Example: NormelorToGemRatio 10 and GemToNormelorRatio 1 give "10 <INFO_SHOP_1> 1 <INFO_SHOP_2>".
        infoBalance.text = ratio + " " + Lean.LeanLocalization.GetTranslationText("INFO_SHOP_1") + " " + ratioGemToNormelor + " " + Lean.LeanLocalization.GetTranslationText("INFO_SHOP_2");

	}


	public void ChangeTab(TabElement tab)
	{
        // A locked tab is ignored completely, including the captcha refresh.
        if (tab.isLock) return;
        // Every accepted tab change fetches a new captcha and clears the captcha input.
        ChangeNewCaptcha();
        if (tab.id == 0)
        {
            // money, valueGem and valueNormelor are indexed together, so both value arrays must be at
            // least as long as money.
            for (int i = 0; i < money.Length; i++)
            {
                money[i].color = textGemColor;
                // The button background is the Image on the label's parent, and it is reskinned
                // with the label.
                money[i].transform.parent.GetComponent<Image>().sprite = gemBtnImage;
                money[i].text = AppUtils.formatMoney4(valueGem[i]);
            }
        }else if (tab.id == 1)
        {
            for (int i = 0; i < money.Length; i++)
            {
                money[i].color = textNormelorColor;
                money[i].transform.parent.GetComponent<Image>().sprite = normelorBtnImage;
                money[i].text = AppUtils.formatMoney4(valueNormelor[i]);
            }
        }
	}

	/// <summary>
	/// The input receives plain digits. For example, on tab 1 with id 2 it gets
	/// valueNormelor[2].ToString(). Any tab other than 0 uses valueNormelor.
	/// </summary>
	public void OnClickConfirm(int id)
	{
        if (tabManager.currentTab.id == 0)
        {
            input.GetComponent<InputField>().text = valueGem[id].ToString();
        }
        else
        {
            input.GetComponent<InputField>().text = valueNormelor[id].ToString();
        }
        
	}


    public void ShowCaptcha()
    {
        // The image stays black until the texture arrives, and the captcha object is activated
        // only in the response callback.
        captchaImage.color = new Color(0,0,0);
        BDontDestroySingleton<GameManager>.Instance.Connector.GetCaptcha(FishHunterApiConfig.Instance.apiUrlConfig.GET_SHOP_CAPTCHA, (Texture2D texture) =>
        {
            captchaObject.SetActive(true);
            captchaImage.color = Color.white;
            captchaImage.texture = texture;
        });
    }

    void ChangeNewCaptcha()
    {
        ShowCaptcha();
        captchaInput.text = string.Empty;
    }

    public void OnConfirmValue()
    {
        // long.Parse throws on empty, non-numeric or out-of-range text. The catch hides the
        // loading screen and shows INPUT_VALUE.
        try
        {
            string captchaValue = captchaInput.text;
            if (ScreenManager.getInst().menuPanel.lobbyType == LOBBY_TYPE.NONE)
            {
                ScreenManager.getInst().ShowLoadingScreen(null, "");
                // Dots are removed before parsing, so text such as "1.000" becomes 1000.
                string inputString = input.GetComponent<InputField>().text.Replace(".","");
                long value = long.Parse(inputString);
                if (tabManager.currentTab.id == 0)
                {
                    // A zero or negative amount stops here with EXCEPTION_INPUT, before any
                    // request is sent.
                    if (value <= 0)
                    {
                        ScreenManager.getInst().ShowCommandPopup(("EXCEPTION_INPUT"), COMMAND_SERVER.NONE);
                        return;
                    }
                }else if (tabManager.currentTab.id == 1)
                {
                    if (value <= 0)
                    {
                        ScreenManager.getInst().ShowCommandPopup(("EXCEPTION_INPUT"), COMMAND_SERVER.NONE);
                        return;
                    }
                }
                // With a tab id other than 0 or 1, nothing is sent in this branch.
                if (tabManager.currentTab.id == 0)
                {
                    BDontDestroySingleton<GameManager>.Instance.Connector.ChangeNormelorToGem(value, Config.Merchant, captchaValue, CallBackCast);
                }else if (tabManager.currentTab.id == 1)
                {
                    BDontDestroySingleton<GameManager>.Instance.Connector.ChangeGemToNormelor(value, Config.Merchant, captchaValue, CallBackCast);
                }
            }
            else
            {
                ScreenManager.getInst().ShowLoadingScreen(null, "");
                string input1 = input.GetComponent<InputField>().text.Replace(".", "");

                long value1 = long.Parse(input1);

                if (tabManager.currentTab.id == 0)
                {
                    if (value1 <= 0)
                    {
                        ScreenManager.getInst().ShowCommandPopup(("EXCEPTION_INPUT"), COMMAND_SERVER.NONE);
                        return;
                    }
                }else if (tabManager.currentTab.id == 1)
                {
                    if (value1 <= 0)
                    {
                        ScreenManager.getInst().ShowCommandPopup(("EXCEPTION_INPUT"), COMMAND_SERVER.NONE);
                        return;
                    }

                }
                // In this branch only the captcha is checked. The exchange itself is sent from
                // CallBackVerifyShop, which reads the amount from the input again.
                BDontDestroySingleton<GameManager>.Instance.Connector.VerifyCaptcha(captchaValue,CallBackVerifyShop);
            }
        }
        catch (Exception e)
        {
            AppUtils.DebugLog(e.ToString());
            ScreenManager.getInst().HiddenLoadingScreen();
            ScreenManager.getInst().ShowCommandPopup(("INPUT_VALUE"), COMMAND_SERVER.NONE);
        }
    }

    void CallBackCast(ResponseData responseData)
    {
        ScreenManager.getInst().HiddenLoadingScreen();
        // The captcha is replaced before the reply is checked, so each attempt uses up the current
        // captcha, whether it succeeds or fails.
        ChangeNewCaptcha();
        if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE, true))
        {
            return;
        }
        PlayerBalanceModel responseObj = JsonConvert.DeserializeObject<PlayerBalanceModel>(responseData.data);
        // A non-negative ErrorCode counts as success. A negative code is shown through
        // ErrorCodeManager.
        if (responseObj.ErrorCode >= 0)
        {
            MainPlayerInfo._instance.SetGemBalance(responseObj.Balance);
            MainPlayerInfo._instance.SetNormelor(responseObj.BalanceNormelor);
            ScreenManager.getInst().ShowCommandPopup(("CONTENT_SERVER_SUCCESS"), COMMAND_SERVER.NONE);
        }
        else
        {
            ScreenManager.getInst().ShowCommandPopup(ErrorCodeManager.GetErrorCode((int)responseObj.ErrorCode), COMMAND_SERVER.NONE);
        }
    }

    void CallBackVerifyShop(ResponseData responseData)
    {

        ScreenManager.getInst().HiddenLoadingScreen();
        ChangeNewCaptcha();
        if (!AppUtils.CheckErrorFromServerAPI(responseData, COMMAND_SERVER.NONE, true))
        {
            return;
        }
        // The config flag selects the reply format: a custom captcha reply judged by its status
        // when the flag is false, or a reply judged by ErrorCode 0 when it is true.
        if (FishHunterApiConfig.Instance.gameData.LockFunction.IsOpenVerifyCaptcha == false)
        {
            var responseValidateCaptchaCustom = JsonConvert.DeserializeObject<ResponseValidateCaptCha>(responseData.data);
            if (!responseValidateCaptchaCustom.status)
            {
                ScreenManager.getInst().ShowCommandPopup(responseValidateCaptchaCustom.Description, COMMAND_SERVER.NONE);
                return;
            }

        }
        else
        {
            var responseFishingJoy = JsonConvert.DeserializeObject<ResponseFishingJoy>(responseData.data);
            if (responseFishingJoy.ErrorCode != 0)
            {
                string result = ServerMessageAdapter.GetMessageFromServer((int)responseFishingJoy.ErrorCode, MESSAGE_TYPE.MESSAGE_SERVER_API);
                // A mapped message shorter than three characters is not shown; the server
                // Description is shown instead. A longer one is shown with BLOCK_USER.
                if (result.Length < 3)
                {
                    ScreenManager.getInst().ShowCommandPopup(responseFishingJoy.Description, COMMAND_SERVER.NONE);
                    return;
                }
                ScreenManager.getInst().ShowCommandPopup(result, COMMAND_SERVER.BLOCK_USER);
                return;
            }
        }
        // The amount is parsed again from the field here, outside any try block, so it uses the
        // text present when the reply arrives.
        string input1 = input.GetComponent<InputField>().text.Replace(".", "");
        long value1 = long.Parse(input1);
        if (tabManager.currentTab.id == 0)
        {
            SendRequestChangeNormelorToGem(value1);
        }else if (tabManager.currentTab.id == 1)
        {
            SendRequestChangeGemToNormelor(value1);
        }
    }
    /// <summary>
    /// Takes the raw JSON string with no server error check or captcha refresh, and uses the same
    /// success rule as CallBackCast.
    /// </summary>
    public void CallBackCastWebGl(string content)
    {
        PlayerBalanceModel responseObj = JsonConvert.DeserializeObject<PlayerBalanceModel>(content);
        if (responseObj.ErrorCode >= 0)
        {
            MainPlayerInfo._instance.SetGemBalance(responseObj.Balance);
            MainPlayerInfo._instance.SetNormelor(responseObj.BalanceNormelor);
            ScreenManager.getInst().ShowCommandPopup(("CONTENT_SERVER_SUCCESS"), COMMAND_SERVER.NONE);
        }
        else
        {
            ScreenManager.getInst().ShowCommandPopup(ErrorCodeManager.GetErrorCode((int)responseObj.ErrorCode), COMMAND_SERVER.NONE);
        }
    }

    public void SendRequestChangeNormelorToGem(long normelor)
    {
        Dictionary<byte, object> data = new Dictionary<byte, object>();
        // The amount is the only field and goes under key 1.
        data[1] = normelor;
        SendRequest.getInst().MST_Client_Exchange_Normelor_To_Gem(data);
    }
    public void SendRequestChangeGemToNormelor(long gem)
    {
        Dictionary<byte, object> data = new Dictionary<byte, object>();
        data[1] = gem;
        SendRequest.getInst().MST_Client_Exchange_Gem_To_Normelor(data);
    }
    public void UpdateNewBalance(long normelor, long gem)
    {
        MainPlayerInfo._instance.SetGemBalance(gem);
        MainPlayerInfo._instance.SetNormelor(normelor);
    }
    /// <summary>
    /// Switches to tab 0 first, then locks tab 1 and hides tabs 1 and 2; tab 2 is hidden but not
    /// locked. At least three tabs must exist.
    /// </summary>
    public void LockNormelor()
    {
        tabManager.ClickTab(tabManager.tabs[0]);
        ChangeTab(tabManager.tabs[0]);
        tabManager.tabs[1].isLock = true;
        tabManager.tabs[1].gameObject.SetActive(false);
        tabManager.tabs[2].gameObject.SetActive(false);
    }
    public void UnLockNormelor()
    {
        tabManager.ClickTab(tabManager.tabs[0]);
        ChangeTab(tabManager.tabs[0]);
        tabManager.tabs[1].isLock = false;
        tabManager.tabs[1].gameObject.SetActive(true);
        tabManager.tabs[2].gameObject.SetActive(true);
    }
    /// <summary>
    /// Standard content type is set while writing so the formatted text with separators is
    /// accepted. The field then returns to IntegerNumber and moves the caret to the end. A parse
    /// failure is only logged, and the text stays unchanged.
    /// </summary>
    public void FormatMoney()
    {
        try
        {
            string inputString = input.GetComponent<InputField>().text.Replace(".", "");

            long value = long.Parse(inputString);
            input.GetComponent<InputField>().contentType = InputField.ContentType.Standard;
            input.GetComponent<InputField>().textComponent.text = AppUtils.formatMoney4(value);
            input.GetComponent<InputField>().text = AppUtils.formatMoney4(value);
            input.GetComponent<InputField>().contentType = InputField.ContentType.IntegerNumber;
            input.GetComponent<InputField>().MoveTextEnd(false);
        }
        catch (Exception e)
        {
            AppUtils.DebugLog(e.ToString());
        }
    }

    public void Hide(){
        ScreenManager.getInst().HideShopPopup();    
    }
}
}
