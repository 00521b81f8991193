/*
 * Holds a player's Refund and Revenue amounts as longs.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerResult
	{
		public long Refund
		{
			get;
			set;
		}

		public long Revenue
		{
			get;
			set;
		}
	}
}
