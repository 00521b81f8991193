/*
 * Records the chips an account put in; GameSession keeps these in _betsInRound.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerBlindAction
	{
		public long AccountID
		{
			get;
			set;
		}

		public long Chips
		{
			get;
			set;
		}
	}
}
