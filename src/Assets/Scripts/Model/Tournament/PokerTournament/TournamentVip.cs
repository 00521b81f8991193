/*
 * Describes a VIP tournament: id, status, start time, waiting and processing times, player count,
 * entry, prize fund, bet value and VIP flag.
 */
using System;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class TournamentVip
	{
		public long TournamentID
		{
			get;
			set;
		}

		public int Status
		{
			get;
			set;
		}

		public DateTime StartTime
		{
			get;
			set;
		}

		public int WaitingTime
		{
			get;
			set;
		}

		public int ProcessingTime
		{
			get;
			set;
		}

		public int Players
		{
			get;
			set;
		}

		public int Entry
		{
			get;
			set;
		}

		public long PrizeFund
		{
			get;
			set;
		}

		public int BetValue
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
