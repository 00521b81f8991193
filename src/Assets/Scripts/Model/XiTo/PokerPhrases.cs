namespace Assets.Scripts.Model.XiTo {
	/// <summary>
	/// The streets are numbered in play order, starting after Waiting at 1.
	/// </summary>
	public enum PokerPhrases {

		/// <summary>
		/// Các giai đoạn trong Game
		/// </summary>
		Waiting = 1,
		ThirdStreet = 2,
		FourthStreet = 3,
		FifthStreet = 4,
		SixthStreet = 5,
		SeventhStreet = 6,
		Showdown = 7,
		AfterShowdow = 8
	}
}
