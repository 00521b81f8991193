/*
 * Holds a total count and a list of SpinData results.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament.HangvangTour
{
	public class TourVqrIngameHistory
	{
		public int Total
		{
			get;
			set;
		}

		public List<SpinData> Results
		{
			get;
			set;
		}
	}
}
