/*
 * Reports a poker jackpot: the Accounts string, the FamilyName, current and new fund values, and
 * prizeValue.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerJackpot
	{
		public string Accounts
		{
			get;
			set;
		}

		public FamilyName FamilyName
		{
			get;
			set;
		}

		public long JackpotFund_Current
		{
			get;
			set;
		}

		public long JackpotFund_New
		{
			get;
			set;
		}

		public long prizeValue
		{
			get;
			set;
		}
	}
}
