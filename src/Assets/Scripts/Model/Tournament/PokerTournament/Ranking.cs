/*
 * Holds one player's tournament ranking row and makes rows orderable by rank, then prize.
 */
using System;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class Ranking : IComparable<Ranking>
	{
		public long TournamentID
		{
			get;
			set;
		}

		public int Rank
		{
			get;
			set;
		}

		public int AccountID
		{
			get;
			set;
		}

		public string Nickname
		{
			get;
			set;
		}

		public long Chips
		{
			get;
			set;
		}

		public DateTime LastTime
		{
			get;
			set;
		}

		public long LastChips
		{
			get;
			set;
		}

		public long PrizeValue
		{
			get;
			set;
		}

		public long RefundValue
		{
			get;
			set;
		}

		public int AvatarID
		{
			get;
			set;
		}

		public int Status
		{
			get;
			set;
		}

		public int Entry
		{
			get;
			set;
		}

		public int Score
		{
			get;
			set;
		}

		/// <summary>
		/// Sorts ascending by Rank and, when Rank is equal, descending by PrizeValue. Rank 1 comes
		/// before Rank 2. For two Rank 3 rows with prizes 500 and 200, the result is
		/// -(500.CompareTo(200)) = -1, so the 500 row comes first.
		/// </summary>
		public int CompareTo(Ranking other)
		{
			int result;
			if (this.Rank == other.Rank)
			{
				result = -this.PrizeValue.CompareTo(other.PrizeValue);
			}
			else
			{
				result = this.Rank.CompareTo(other.Rank);
			}
			return result;
		}
	}
}
