/*
 * Describes one tournament row: tournament and room ids, bet value, start time, score, rank,
 * player count and VIP flag.
 */
using System;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class TournamentChartDetail
	{
		public long TournamentID
		{
			get;
			set;
		}

		public int RoomID
		{
			get;
			set;
		}

		public int BetValue
		{
			get;
			set;
		}

		public DateTime StartTime
		{
			get;
			set;
		}

		public long Score
		{
			get;
			set;
		}

		public int Rank
		{
			get;
			set;
		}

		public int Players
		{
			get;
			set;
		}

		public bool IsVIP
		{
			get;
			set;
		}
	}
}
