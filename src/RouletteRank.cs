/*
 * Shows the top-account ranking in pooled rows. It loads on enable and again whenever the pager
 * calls LoadInformation. Each response hides all rows, then fills rows in order and numbers them
 * from 1.
 */
using Assets.Scripts.Model.Roulette;
using System.Collections.Generic;
using UnityEngine;

public class RouletteRank : MonoBehaviour
{
	public PageManager pageManager;
	public List<RouletteRankLine> lsTopAccount;
	
	void Start()
	{
		pageManager.CallLoadPage = LoadInformation;
	}

	private void OnEnable()
	{
		LoadInformation(1);
    }

	void LoadInformation(int page)
	{
		GameManager.Instance.ShowLoading();
		GameManager.Instance.Connector.Roulette_TopAccount(response =>
		{
			for (var i = 0; i < lsTopAccount.Count; i++)
				lsTopAccount[i].gameObject.SetActive(false);
			// Stops at the shorter of the row pool and the response, so extra entries are dropped
			// and unused rows stay hidden.
			for (var i = 0; i < lsTopAccount.Count && i < response.Count; i++)
			{
				lsTopAccount[i].txtNickName.text = response[i].nickname;
				lsTopAccount[i].txtTop.text = (i + 1).ToString();
				lsTopAccount[i].txtPrize.text = response[i].totalAmount.NumberGroupAll();
				lsTopAccount[i].gameObject.SetActive(true);
			}
			GameManager.Instance.HideLoading();
		}, delegate { GameManager.Instance.HideLoading(); });
	}
}
