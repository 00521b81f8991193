/*
 * Holds one leaderboard row: position, nickname, score, account id and a ToursData string.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class TournamentCharts
	{
		public int Position
		{
			get;
			set;
		}

		public string Nickname
		{
			get;
			set;
		}

		public long Score
		{
			get;
			set;
		}

		public string ToursData
		{
			get;
			set;
		}

		public long AccountID
		{
			get;
			set;
		}
	}
}
