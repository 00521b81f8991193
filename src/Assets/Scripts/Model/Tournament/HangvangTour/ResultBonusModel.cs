/*
 * Declares the per-player game state that ResultBonusModel and ResultSpinModel wrap. JoinGameModel
 * gathers account, session and room ids, spin counters, balances, score and the latest SpinData,
 * along with last activity, play and chat times. AccountModel is a partial class; the part shown
 * here holds identity, balance and origin fields. PlayerInGameStatus pairs a GameStatus with a
 * free-spin count.
 */
using System;

namespace Assets.Scripts.Model.Tournament.HangvangTour
{
	public class JoinGameModel
	{
		/// <summary>
		/// Has no initializer, so it stays null until a caller or deserializer assigns it.
		/// </summary>
		public System.Collections.Generic.List<PlayerInGameStatus> PlayerStatus
		{
			get;
			set;
		}

		public AccountModel Account
		{
			get;
			set;
		}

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

		public int AvatarId
		{
			get;
			set;
		}

		public long SessionId
		{
			get;
			set;
		}

		public int RoomId
		{
			get;
			set;
		}

		public int Status
		{
			get;
			set;
		}

		public int TotalSpinCount
		{
			get;
			set;
		}

		public int SpinCount
		{
			get;
			set;
		}

		public int TotalLine
		{
			get;
			set;
		}

		public long TotalBalance
		{
			get;
			set;
		}

		public long Balance
		{
			get;
			set;
		}

		public long TotalScore
		{
			get;
			set;
		}

		/// <summary>
		/// The latest spin's result; the same SpinData type that PlayerData carries.
		/// </summary>
		public SpinData SpinData
		{
			get;
			set;
		}

		public bool RegisterLeaveRoom
		{
			get;
			set;
		}

		public DateTime LastActiveTime
		{
			get;
			set;
		}

		public DateTime LastPlay
		{
			get;
			set;
		}

		public DateTime LastChat
		{
			get;
			set;
		}

		public int ConnectionStatus
		{
			get;
			set;
		}
	}

	public partial class AccountModel
	{
		public long AccountId
		{
			get;
			set;
		}

		public string UserName
		{
			get;
			set;
		}

		public string NickName
		{
			get;
			set;
		}

		public int AvatarId
		{
			get;
			set;
		}

		public long Balance
		{
			get;
			set;
		}

		public string RemoteIp
		{
			get;
			set;
		}

		public int MerchantId
		{
			get;
			set;
		}

		public int SourceId
		{
			get;
			set;
		}
	}

	public class PlayerInGameStatus
	{
		public GameStatus GameStatus
		{
			get;
			set;
		}

		public int FreeSpin
		{
			get;
			set;
		}
	}
}
