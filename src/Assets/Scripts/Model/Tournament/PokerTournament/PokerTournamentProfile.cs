/*
 * Aggregates a player's poker tournament statistics: tournaments played, won and championed, total
 * and maximum prizes, score and position, plus a decimal raise rate and fold rates from pre-flop
 * through river.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerTournamentProfile
	{
		public long AccountID
		{
			get;
			set;
		}

		public int TotalTours
		{
			get;
			set;
		}

		public int WinnerTours
		{
			get;
			set;
		}

		public int ChampionTours
		{
			get;
			set;
		}

		public long TotalPrizes
		{
			get;
			set;
		}

		public long MaxPrizes
		{
			get;
			set;
		}

		public long Score
		{
			get;
			set;
		}

		public int Position
		{
			get;
			set;
		}

		public decimal RaiseRate
		{
			get;
			set;
		}

		public decimal PreFlopFold
		{
			get;
			set;
		}

		public decimal FlopFold
		{
			get;
			set;
		}

		public decimal TurnFold
		{
			get;
			set;
		}

		public decimal RiverFold
		{
			get;
			set;
		}
	}
}
