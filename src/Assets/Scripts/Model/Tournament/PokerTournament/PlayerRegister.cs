/*
 * Carries a poker tournament registration: account, room, level and TounamentID ids, balance,
 * Entry, game session id and an integer ResponseStatus.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PlayerRegister
	{
		public long AccountID
		{
			get;
			set;
		}

		public int RoomID
		{
			get;
			set;
		}

		public int LevelID
		{
			get;
			set;
		}

		public long TounamentID
		{
			get;
			set;
		}

		public long Balance
		{
			get;
			set;
		}

		public long Entry
		{
			get;
			set;
		}

		public long GameSessionID
		{
			get;
			set;
		}

		public int ResponseStatus
		{
			get;
			set;
		}
	}
}
