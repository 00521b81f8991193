/*
 * Describes one blind level: level id, small and big blind, and ante.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class LevelData
	{
		public int LevelID
		{
			get;
			set;
		}

		public int SmallBlind
		{
			get;
			set;
		}

		public int BigBlind
		{
			get;
			set;
		}

		public int Ante
		{
			get;
			set;
		}
	}
}
