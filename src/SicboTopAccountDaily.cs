/*
 * Shows a daily ranking from a single server request. Rows get a rank number, nickname and total,
 * and rows beyond the data stay hidden.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.Sicbo;
using UnityEngine;

public class SicboTopAccountDaily : MonoBehaviour {

    public PageManager pageManager;
    public List<SicboTopAccountDailyLine> lsTopAccount;
    // Use this for initialization
    void Start()
    {
        pageManager.CallLoadPage = LoadInformation;
    }

    void OnEnable()
    {
        LoadInformation(1);
    }

    private void LoadInformation(int page)
    {
        GameManager.Instance.ShowLoading();
        // The request takes no page argument.
        GameManager.Instance.Connector.Sicbo_GetTopAccountDaily_GetAPI(response =>
        {
            for (int i = 0; i < lsTopAccount.Count; i++)
            {
                lsTopAccount[i].gameObject.SetActive(false);
            }
            // Stops at whichever is shorter, the row list or the response, so neither index can
            // run past its end.
            for (int i = 0; i < lsTopAccount.Count && i < response.Count; i++)
            {
                this.lsTopAccount[i].txtNickName.text = response[i].nickname;
                // The rank is the response position plus one, so the order of the response is the
                // order of the ranking.
                this.lsTopAccount[i].txtTop.text = (i+1).ToString();
                this.lsTopAccount[i].txtPrize.text = Utils.NumberGroupAll(response[i].totalAmount);
                lsTopAccount[i].gameObject.SetActive(true);
            }
            GameManager.Instance.HideLoading();
        }, fail =>
        {
            GameManager.Instance.HideLoading();
        });
    }
}
