/*
 * Shows the player's Sicbo game history in pages of ten rows fetched from the server. Enabling the
 * object resets the page count, switches to the list panel and loads page 1. Later page changes
 * come from the PageManager. Each response hides all rows and refills the first ones. Rows open
 * the detail panel through ShowDetail.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.Sicbo;
using UnityEngine;
using UnityEngine.UI;

public class SicboHistory : MonoBehaviour
{
    public PageManager pagemanager;

    public List<SicboHistoryLine> lsline = new List<SicboHistoryLine>();

    public GameObject panelHistory;
    public GameObject panelDetailHistory;

    /// <summary>
    /// Makes the page total be computed only from the first response after each enable; later pages
    /// reuse it.
    /// </summary>
    private bool _isInit;
	// Use this for initialization
    void Start ()
    {
        pagemanager.CallLoadPage = LoadHistory;
    }

    public void ShowDetail()
    {
        panelHistory.SetActive(false);
        panelDetailHistory.SetActive(true);
    }

    void OnEnable()
    {
        _isInit = false;
        panelHistory.SetActive(true);
        panelDetailHistory.SetActive(false);
        LoadHistory(1);
    }

    private void LoadHistory(int page)
    {
        GameManager.Instance.ShowLoading();
        GameManager.Instance.Connector.Sicbo_GetAccountGameHistory_GetAPI(page, response =>
        {
            if (!_isInit)
            {
                // Ten records per page, rounded up. For example, totalCount 25 gives 2 + 1 = 3
                // pages.
                int totalPage = response.totalCount/10;
                if (response.totalCount%10 > 0)
                    totalPage += 1;
                pagemanager.LoadTotalPage(totalPage);
                _isInit = true;
            }

            for (int j = 0; j < lsline.Count; j++)
            {
                lsline[j].gameObject.SetActive(false);
            }

            // Assumes lsline holds at least as many rows as one response list.
            for (int i = 0; i < response.list.Count; i++)
            {
                lsline[i].gameObject.SetActive(true);
                lsline[i].historyDetail = response.list[i];
                lsline[i].Show();
            }
            GameManager.Instance.HideLoading();
        }, fail =>
        {
            // On failure the loading indicator is hidden and the rows keep whatever they showed
            // before.
            GameManager.Instance.HideLoading();
        });
    }
    // Update is called once per frame
    void Update () {
	
	}
}
