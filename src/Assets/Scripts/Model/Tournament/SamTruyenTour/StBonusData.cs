/*
 * Holds one bonus step with a decimal multiplier, a long prize and a finished flag.
 */
namespace Assets.Scripts.Model.Tournament.SamTruyenTour
{
	public class StBonusData
	{
		public int Step
		{
			get;
			set;
		}

		public decimal Multiplier
		{
			get;
			set;
		}

		public long BonusPrize
		{
			get;
			set;
		}

		public bool FinishStep
		{
			get;
			set;
		}
	}
}
