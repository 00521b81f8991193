namespace Assets.Scripts.Model.XiTo {
	public enum PokerActions {

		/// <summary>
		/// FlipCard is 1000, kept apart from the betting actions numbered 1 to 9.
		/// </summary>
		Waiting = -1,
		/// <summary>
		/// Lật bài vòng 2
		/// </summary>
		FlipCard = 1000,

        /// <summary>
        /// Gọi
        /// </summary>
		Yeild = 1,

		/// <summary>
		/// Tố ùm bắt buộc
		/// </summary>
		Bet = 2,

		/// <summary>
		/// Tố ùm tự nguyện
		/// </summary>
		Bet2 = 3,

        /// <summary>
        /// Đặt cược 1/4
        /// </summary>
        Bet14 = 4,

        /// <summary>
        /// Đặt cược 1/2
        /// </summary>
        Bet12 = 5,

        /// <summary>
        /// Tố ùm tự nguyện
        /// </summary>
        BetAll = 6,

		/// <summary>
		/// Theo(Tố)
		/// </summary>
		Call = 7,

		/// <summary>
		/// Úp bài
		/// </summary>
		Fold = 8,

		/// <summary>
		/// Tố tất tay
		/// </summary>
		AllIn = 9
	}
}
