/*
 * Holds an integer c and a list of Json.NET tokens p.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class ErrorMessage
	{
		public int c
		{
			get;
			set;
		}

		public List<JToken> p
		{
			get;
			set;
		}
	}
}
