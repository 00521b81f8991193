/*
 * Carries a single jackpot amount for the poker lobby.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerLobbyJackpot
	{
		public long JackPot
		{
			get;
			set;
		}
	}
}
