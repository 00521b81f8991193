/*
 * A Unity component holding tournament info, Ranking rows and a total. These are auto-properties,
 * which Unity does not serialize, so code must set them.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Model.Tournament.PokerTournament
{
	public class PokerGameViewDetail : MonoBehaviour
	{
		public TournamentSession TourInfo
		{
			get;
			set;
		}

		public List<Ranking> Data
		{
			get;
			set;
		}

		public int Total
		{
			get;
			set;
		}
	}
}
