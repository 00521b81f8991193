/*
 * Holds a FamilyName value and card values as nested integer lists.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class HandInfo
	{
		public List<List<int>> CardValues
		{
			get;
			set;
		}

		public FamilyName Name
		{
			get;
			set;
		}
	}
}
