/*
 * Names a long Account, its DefautAction, and a list of actions with min and max amounts.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerState
	{
		public long Account
		{
			get;
			set;
		}

		public PokerActions DefautAction
		{
			get;
			set;
		}

		public List<PokerActionDetail> Actions
		{
			get;
			set;
		}
	}
}
