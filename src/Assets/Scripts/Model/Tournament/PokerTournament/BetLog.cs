/*
 * Pairs an account id with a long bet amount.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class BetLog
	{
		public long AccountId
		{
			get;
			set;
		}

		public long Amount
		{
			get;
			set;
		}
	}
}
