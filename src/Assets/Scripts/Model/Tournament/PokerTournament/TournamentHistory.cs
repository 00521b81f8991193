/*
 * Wraps a list of TournamentSession entries.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class TournamentHistory
	{
		public List<TournamentSession> Data
		{
			get;
			set;
		}
	}
}
