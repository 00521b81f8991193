/*
 * Holds a poker tournament player's registration and connection state: tournament, session and
 * room ids, balance, the EnTry value, nickname, free-entry flag, whether the player joined, and
 * connection and player status.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PlayerInfo
	{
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

		public string UniqueSessionID
		{
			get;
			set;
		}

		public long Balance
		{
			get;
			set;
		}

		public bool IsFree
		{
			get;
			set;
		}

		public long AccountID
		{
			get;
			set;
		}

		public int EnTry
		{
			get;
			set;
		}

		public string NickName
		{
			get;
			set;
		}

		public int RoomID
		{
			get;
			set;
		}

		public bool PlayerJoined
		{
			get;
			set;
		}

		public ConnectionStatus ConnectionStatus
		{
			get;
			set;
		}

		public PlayerStatus PlayerStatus
		{
			get;
			set;
		}
	}
}
