/*
 * Pairs a long id with its ConnectionStatus value.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerPlayerStatus
	{
		public long Id
		{
			get;
			set;
		}

		public ConnectionStatus Status
		{
			get;
			set;
		}
	}
}
