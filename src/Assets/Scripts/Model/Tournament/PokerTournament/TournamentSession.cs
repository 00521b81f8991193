/*
 * Describes one poker tournament's schedule, entry, bet, chips, VIP flag and prize values, and
 * makes sessions orderable by time left.
 */
using System;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class TournamentSession : IComparable<TournamentSession>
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

		public int Entry
		{
			get;
			set;
		}

		public int Players
		{
			get;
			set;
		}

		public int Status
		{
			get;
			set;
		}

		public bool Available
		{
			get;
			set;
		}

		public DateTime StartTime
		{
			get;
			set;
		}

		public DateTime EndRegisterTime
		{
			get;
			set;
		}

		public DateTime CloseTime
		{
			get;
			set;
		}

		public int RemainTime
		{
			get;
			set;
		}

		public int RemainCloseTime
		{
			get;
			set;
		}

		public bool Active
		{
			get;
			set;
		}

		public int BetValue
		{
			get;
			set;
		}

		public int Chips
		{
			get;
			set;
		}

		public bool IsOpen
		{
			get;
			set;
		}

		public bool IsVIP
		{
			get;
			set;
		}

		public int Tiket
		{
			get;
			set;
		}

		public int PrizeValue
		{
			get;
			set;
		}

		public int PrizeFund
		{
			get;
			set;
		}

		/// <summary>
		/// Sorts ascending by RemainTime and breaks ties by ascending PrizeValue. RemainTime 30
		/// comes before 60. For two sessions both at 30, with prizes 1000 and 500, the 500 session
		/// comes first.
		/// </summary>
		public int CompareTo(TournamentSession other)
		{
			int result;
			if (this.RemainTime == other.RemainTime)
			{
				result = this.PrizeValue.CompareTo(other.PrizeValue);
			}
			else
			{
				result = this.RemainTime.CompareTo(other.RemainTime);
			}
			return result;
		}
	}
}
