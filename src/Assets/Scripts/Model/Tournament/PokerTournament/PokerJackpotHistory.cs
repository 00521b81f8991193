/*
 * Records one jackpot log entry: log and account ids, user name and nickname, tournament, session
 * and room ids, bet value, prize value, fund size, a Data string and creation time.
 */
using System;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerJackpotHistory
	{
		public long LogID
		{
			get;
			set;
		}

		public long AccountID
		{
			get;
			set;
		}

		public string Username
		{
			get;
			set;
		}

		public string Nickname
		{
			get;
			set;
		}

		public long TournamentID
		{
			get;
			set;
		}

		public long GameSessionID
		{
			get;
			set;
		}

		public int RoomID
		{
			get;
			set;
		}

		public long BetValue
		{
			get;
			set;
		}

		public long PrizeValue
		{
			get;
			set;
		}

		public long JackpotFund
		{
			get;
			set;
		}

		public string Data
		{
			get;
			set;
		}

		public DateTime CreatedTime
		{
			get;
			set;
		}
	}
}
