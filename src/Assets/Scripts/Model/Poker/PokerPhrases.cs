namespace Assets.Scripts.Model.Poker {
	/// <summary>
	/// The phases are numbered 1 to 7 in play order, so they can be compared as numbers.
	/// </summary>
	public enum PokerPhrases {

		/// <summary>
		/// Các giai đoạn trong Game
		/// </summary>
		Waiting = 1,
		PreFlop = 2,
		Flop = 3,
		Turn = 4,
		River = 5,
		Showdown = 6,
		AfterShowdow = 7
	}
}
