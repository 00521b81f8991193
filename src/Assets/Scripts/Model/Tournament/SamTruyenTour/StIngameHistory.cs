/*
 * Holds a total count and a list of StSpinData results.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament.SamTruyenTour
{
	public class StIngameHistory
	{
		public int Total
		{
			get;
			set;
		}

		public List<StSpinData> Results
		{
			get;
			set;
		}
	}
}
