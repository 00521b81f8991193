/*
 * Describes one past tournament for a player: tournament and session ids, room, bet value, start
 * time, rank, entry, prize value, player status and a numeric status.
 */
using System;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerHistoryDetail
	{
		public long TournamentId
		{
			get;
			set;
		}

		public int RoomId
		{
			get;
			set;
		}

		public long BetValue
		{
			get;
			set;
		}

		public DateTime StartTime
		{
			get;
			set;
		}

		public int Rank
		{
			get;
			set;
		}

		public int Entry
		{
			get;
			set;
		}

		public long PrizeValue
		{
			get;
			set;
		}

		public long GameSessionId
		{
			get;
			set;
		}

		public PlayerStatus PlayerStatus
		{
			get;
			set;
		}

		public int Status
		{
			get;
			set;
		}
	}
}
