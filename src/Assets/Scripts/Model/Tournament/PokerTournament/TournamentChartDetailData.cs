/*
 * Holds one page of TournamentChartDetail rows with page number, page size and total count.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class TournamentChartDetailData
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

		public int Total
		{
			get;
			set;
		}

		public List<TournamentChartDetail> Data
		{
			get;
			set;
		}
	}
}
