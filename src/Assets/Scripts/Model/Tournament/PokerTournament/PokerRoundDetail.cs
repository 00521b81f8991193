/*
 * Records one poker action with its Amount and the player's BetInRound value.
 */
using System;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerRoundDetail
	{
		public PokerActions Action
		{
			get;
			set;
		}

		public long Amount
		{
			get;
			set;
		}

		public long BetInRound
		{
			get;
			set;
		}
	}
}
