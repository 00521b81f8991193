/*
 * Shows the paged list of jackpot winners, ten per page, fetched from the server. Enabling the
 * object resets the page count and loads page 1. The PageManager drives later pages. Each response
 * hides all rows and fills the first ones with nickname, time, jackpot label and prize.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.Sicbo;
using UnityEngine;

public class SicboTopAccount : MonoBehaviour
{
    public PageManager pageManager;
    public List<SicboTopAccountLine> lsTopAccount;
    /// <summary>
    /// The page total is computed only from the first response after each enable.
    /// </summary>
    private bool _isInit;
    // Use this for initialization
    void Start ()
    {
        pageManager.CallLoadPage = LoadInformation;
    }

    void OnEnable()
    {
        _isInit = false;
        LoadInformation(1);
    }

    private void LoadInformation(int page)
    {
        GameManager.Instance.ShowLoading();
        GameManager.Instance.Connector.Sicbo_GetTopAccount_GetAPI(page, response =>
        {
            if (!_isInit)
            {
                // For example, totalCount 31 gives 3 + 1 = 4 pages of ten.
                int totalPage = response.totalCount/10;
                if (response.totalCount%10 > 0)
                    totalPage += 1;
                pageManager.LoadTotalPage(totalPage);
                _isInit = true;
            }
            for (int i = 0; i < lsTopAccount.Count; i++)
            {
                lsTopAccount[i].gameObject.SetActive(false);
            }
            // Assumes lsTopAccount holds at least as many rows as one response list.
            for (int i = 0; i < response.list.Count; i++)
            {
                this.lsTopAccount[i].txtNickName.text = response.list[i].nickname;
                this.lsTopAccount[i].txtTime.text = response.list[i].createdTime.ToString("HH:mm:ss")+" - "+response.list[i].createdTime.ToString("dd/MM/yyyy");
                this.lsTopAccount[i].txtJackPot.text = ConvertJackpot(response.list[i].jackpotID);
                this.lsTopAccount[i].txtPrize.text = Utils.NumberGroupAll(response.list[i].jackpotPrizeValue);

                lsTopAccount[i].gameObject.SetActive(true);
            }
            GameManager.Instance.HideLoading();
        }, fail =>
        {
            GameManager.Instance.HideLoading();
        });
    }

    /// <summary>
    /// Maps ids 1–4 to jackpot labels, the same mapping as the detail history. Other ids give an
    /// empty string.
    /// </summary>
    private string ConvertJackpot(int jackpotID)
    {
        switch (jackpotID)
        {
            case 1:
                return "Thần Tài"; 
            case 2:
                return "Hũ To";
            case 3:
                return "Hũ Vừa";
            case 4:
                return "Hũ Nhỏ";
        }
        return string.Empty;
    }
    // Update is called once per frame
    void Update () {
	
	}
}
