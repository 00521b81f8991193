/*
 * Holds one page of TournamentCharts rows with page number, page size and total count.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class TournamentChartsData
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

		public List<TournamentCharts> Data
		{
			get;
			set;
		}
	}
}
