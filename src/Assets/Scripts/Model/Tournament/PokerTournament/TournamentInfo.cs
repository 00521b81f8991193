/*
 * Describes a tournament's current state: level, remaining time, total and current player counts,
 * and table count.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class TournamentInfo
	{
		public LevelData Level
		{
			get;
			set;
		}

		public int RemainTime
		{
			get;
			set;
		}

		public int TotalPlayer
		{
			get;
			set;
		}

		public int CurrentAccounts
		{
			get;
			set;
		}

		public int Tables
		{
			get;
			set;
		}
	}
}
