/*
 * Pairs a poker action with its minimum and maximum amount.
 */
using System;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerActionDetail
	{
		public PokerActions Action
		{
			get;
			set;
		}

		public long Min
		{
			get;
			set;
		}

		public long Max
		{
			get;
			set;
		}
	}
}
