/*
 * Describes one bonus-game step with its step number, bonus id, integer multiplier and prize.
 */
namespace Assets.Scripts.Model.SlotTournament
{
	public class TourBonusGameData
	{
		public int Step
		{
			get;
			set;
		}

		public int BonusId
		{
			get;
			set;
		}

		public int Multiplier
		{
			get;
			set;
		}

		public int BonusPrize
		{
			get;
			set;
		}
	}
}
