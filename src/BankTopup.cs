/*
 * A Unity panel for bank top-ups. On Start it asks the connector for the bank list and fills one
 * picker with bank names keyed by bank code. It fills a second picker with fixed amounts and wires
 * up its three buttons. Each time the panel is enabled it fetches a new captcha image and clears
 * the typed answer. Pressing the top-up button sends both pickers' values and the captcha text to
 * the connector, then opens the returned URL. Errors from either request appear in the notify
 * text.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.NapTieu;
using UnityEngine;
using UnityEngine.UI;

public class BankTopup : MonoBehaviour
{
    public ShowListObject ListBankType;

    public ShowListObject ListAmount;

    public InputField inputCaptcha;

    public RawImage imgRaw;

    public Button btnResetCaptcha;

    public Button btnNap;

    public Button btnClose;

    public Text txtNotify;

    private static System.Action<string> cbg;

    /// <summary>
    /// Replaced by each bank-list response; each entry becomes one picker item, with BankName as
    /// its label and BankCode as its value.
    /// </summary>
    public List<BankInfo> listBank = new List<BankInfo>();

    private void Start()
    {
        GetBankList();
        InitAmount();
        btnNap.onClick.AddListener(Nap);
        btnResetCaptcha.onClick.AddListener(Getcaptcha);
        btnClose.onClick.AddListener(Close);
    }

    /// <summary>
    /// Unity calls this on every activation, so reopening the panel always shows a fresh captcha.
    /// </summary>
    private void OnEnable()
    {
        Getcaptcha();
    }

    private void Update()
    {
    }

    private void GetBankList()
    {
        // The loading overlay is hidden in both the success callback and the failure callback.
        GameManager.Instance.ShowLoading();
        GameManager.Instance.Connector.GetListBank(delegate (List<BankInfo> listProductResponse)
        {
            List<ShowListObject.ListKindObject> list = new List<ShowListObject.ListKindObject>();
            listBank = listProductResponse;
            // If the response is empty, the picker is still reset, with an empty list.
            if (listBank.Count != 0)
            {
                for (int i = 0; i < listBank.Count; i++)
                {
                    list.Add(new ShowListObject.ListKindObject(listBank[i].BankName, listBank[i].BankCode, string.Empty));
                }
            }

            ListBankType.listKindObject = list;
            ListBankType.Init();
            Debug.Log(list);
            GameManager.Instance.HideLoading();
        }, delegate (string fail)
        {
            txtNotify.text = fail;
            GameManager.Instance.HideLoading();
        });
    }

    private void Getcaptcha()
    {
        btnResetCaptcha.interactable = false;
        GameManager.Instance.Connector.GetCaptchaPaymentAndAccount(GameManager.GameConfig.DomainConfig.GetCaptChaTieu, true, delegate (Texture2D texture, string verifyResponse)
        {
            imgRaw.texture = texture;
            inputCaptcha.text = string.Empty;
        });
        btnResetCaptcha.interactable = true;
    }

    private void InitAmount()
    {
        List<ShowListObject.ListKindObject> list = new List<ShowListObject.ListKindObject>();
        // Labels use dots as thousands separators, while values are plain digit strings, e.g.
        // "50.000 VNĐ" maps to "50000".
        list.Add(new ShowListObject.ListKindObject("50.000 VNĐ", "50000", string.Empty));
        list.Add(new ShowListObject.ListKindObject("100.000 VNĐ", "100000", string.Empty));
        list.Add(new ShowListObject.ListKindObject("200.000 VNĐ", "200000", string.Empty));
        list.Add(new ShowListObject.ListKindObject("500.000 VNĐ", "500000", string.Empty));
        list.Add(new ShowListObject.ListKindObject("1.000.000 VNĐ", "1000000", string.Empty));
        list.Add(new ShowListObject.ListKindObject("2.000.000 VNĐ", "2000000", string.Empty));
        list.Add(new ShowListObject.ListKindObject("5.000.000 VNĐ", "5000000", string.Empty));
        list.Add(new ShowListObject.ListKindObject("10.000.000 VNĐ", "10000000", string.Empty));
        list.Add(new ShowListObject.ListKindObject("20.000.000 VNĐ", "20000000", string.Empty));
        ListAmount.listKindObject = list;
        ListAmount.Init();
    }

    private void Close()
    {
        PanelProfile.Instance.BuyNormelor();
    }

    private void Nap()
    {
        // The success string is passed straight to Application.OpenURL.
        GameManager.Instance.Connector.BankTopup(ListBankType.valueObject, ListAmount.valueObject, inputCaptcha.text, delegate (string UrlResponse)
        {
            Application.OpenURL(UrlResponse);
        }, delegate (string fail)
        {
            txtNotify.text = fail;
        });
    }
}
