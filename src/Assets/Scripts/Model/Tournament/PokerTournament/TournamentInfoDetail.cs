/*
 * Wraps a single TournamentSession as its TourInfo.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class TournamentInfoDetail
	{
		public TournamentSession TourInfo
		{
			get;
			set;
		}
	}
}
