/*
 * Summarises a tournament: its session info, total and current player counts, current and next
 * blind levels, and remaining time.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerTournamentInfo
	{
		public TournamentSession TourInfo
		{
			get;
			set;
		}

		public int TotalPlayer
		{
			get;
			set;
		}

		public LevelData CurrentLevel
		{
			get;
			set;
		}

		public LevelData NextLevel
		{
			get;
			set;
		}

		public int RemainTime
		{
			get;
			set;
		}

		public int CurrentPlayer
		{
			get;
			set;
		}
	}
}
