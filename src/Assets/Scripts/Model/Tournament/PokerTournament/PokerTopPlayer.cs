/*
 * Holds one page of Ranking rows with page number, page size and total count.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerTopPlayer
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

		public List<Ranking> Data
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
