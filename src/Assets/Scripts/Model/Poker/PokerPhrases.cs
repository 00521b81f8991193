namespace Assets.Scripts.Model.Poker {
	/// <summary>
	/// The phases are numbered 0 to 7 in play order, so they can be compared as numbers.
	/// </summary>
	public enum PokerPhrases {

		/// <summary>
		/// Các giai đoạn trong Game
		/// </summary>
		WaitingMorePlayers = 0,
		Waiting = 1,
		PreFlop = 2,
		Deal = PreFlop,
		Flop = 3,
		Turn = 4,
		River = 5,
		Showdown = 6,
		AfterShowdow = 7
	}
}
