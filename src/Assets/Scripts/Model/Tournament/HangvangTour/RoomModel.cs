/*
 * Describes a snapshot of a slot tournament room. RoomModel ties the room id, remaining time,
 * phase and full/finished flags to a SessionData for the shared session and a PlayerData for one
 * player. SessionData carries the bet value, player counts and a TopPlayers list of DataUser rows.
 * PlayerData mirrors that player's score, spin counters, balances, status list and latest
 * SpinData.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament.HangvangTour
{
	public class RoomModel
	{
		public int RoomId
		{
			get;
			set;
		}

		public SessionData SessionData
		{
			get;
			set;
		}

		public long TimeRemain
		{
			get;
			set;
		}

		public int Pharse
		{
			get;
			set;
		}

		public bool IsFull
		{
			get;
			set;
		}

		public bool IsFinished
		{
			get;
			set;
		}

		public PlayerData PlayerData
		{
			get;
			set;
		}
	}

	public class SessionData
	{
		public int Status
		{
			get;
			set;
		}

		public long SessionId
		{
			get;
			set;
		}

		public long BetValue
		{
			get;
			set;
		}

		public List<DataUser> TopPlayers
		{
			get;
			set;
		}

		public int MaxPlayer
		{
			get;
			set;
		}

		public int TotalPlayer
		{
			get;
			set;
		}

		public int FinishPlayer
		{
			get;
			set;
		}

		/// <summary>
		/// Declared long here, while RoomModel.RoomId is int, so copying from this value to that
		/// one needs an explicit cast.
		/// </summary>
		public long RoomId
		{
			get;
			set;
		}
	}

	public class PlayerData
	{
		public long AccountId
		{
			get;
			set;
		}

		public string Nickname
		{
			get;
			set;
		}

		public int UserStatus
		{
			get;
			set;
		}

		public int GameStatus
		{
			get;
			set;
		}

		public long TotalScore
		{
			get;
			set;
		}

		public int TotalSpin
		{
			get;
			set;
		}

		public int SpinCount
		{
			get;
			set;
		}

		public long Balance
		{
			get;
			set;
		}

		public long NormelorBalance
		{
			get;
			set;
		}

		public List<PlayerInGameStatus> PlayerStatus
		{
			get;
			set;
		}

		public SpinData SpinData
		{
			get;
			set;
		}
	}
}
