/*
 * Pairs a PokerAuto action with a Valid flag and a long Value.
 */
using System;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerAutoDetail
	{
		public PokerAuto Action
		{
			get;
			set;
		}

		public bool Valid
		{
			get;
			set;
		}

		public long Value
		{
			get;
			set;
		}
	}
}
