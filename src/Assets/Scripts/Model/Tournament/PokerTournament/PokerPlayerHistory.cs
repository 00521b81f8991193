/*
 * Holds one page of a player's tournament history: total rows, current page, page size and
 * PokerHistoryDetail results.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerPlayerHistory
	{
		public int TotalRow
		{
			get;
			set;
		}

		public int CurrentPage
		{
			get;
			set;
		}

		public List<PokerHistoryDetail> Results
		{
			get;
			set;
		}

		public int PageSize
		{
			get;
			set;
		}
	}
}
