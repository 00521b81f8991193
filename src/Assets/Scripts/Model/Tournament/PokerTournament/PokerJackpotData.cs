/*
 * Holds one page of jackpot history: page number, page size, total count and PokerJackpotHistory
 * rows.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerJackpotData
	{
		public int Page
		{
			get;
			set;
		}

		public int PageSize
		{
			get;
			set;
		}

		public List<PokerJackpotHistory> Data
		{
			get;
			set;
		}

		public int Total
		{
			get;
			set;
		}
	}
}
