/*
 * Fills one result row with name, points and rank. Rank 1 is tinted green on all three labels, and
 * every other rank is white.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
	public class ResultPlayerView : MonoBehaviour
	{
		public Text lbName;

		public Text lbPoint;

		public Text lbRank;

		public void FillData(string name, long point, int rank)
		{
			Color rankColor = rank == 1 ? Color.green : Color.white;

			lbName.text = name;
			lbName.color = rankColor;

			lbPoint.text = point.ToString();
			lbPoint.color = rankColor;

			lbRank.text = rank.ToString();
			lbRank.color = rankColor;
		}
	}
}
