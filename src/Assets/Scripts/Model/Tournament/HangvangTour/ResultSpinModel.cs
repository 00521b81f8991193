/*
 * Wrap a numeric code and message around a JoinGameModel. ResultBonusModel exposes it as
 * ResultBonus and ResultSpinModel as ResultSpin.
 */
namespace Assets.Scripts.Model.Tournament.HangvangTour
{
	public class ResultBonusModel
	{
		public int Code
		{
			get;
			set;
		}

		public string Msg
		{
			get;
			set;
		}

		public JoinGameModel ResultBonus
		{
			get;
			set;
		}
	}

	public class ResultSpinModel
	{
		public int Code
		{
			get;
			set;
		}

		public string Msg
		{
			get;
			set;
		}

		public JoinGameModel ResultSpin
		{
			get;
			set;
		}
	}
}
