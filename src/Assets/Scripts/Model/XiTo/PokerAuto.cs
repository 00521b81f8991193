namespace Assets.Scripts.Model.XiTo {

	/// <summary>
	/// Danh sách các hành động tự động
	/// </summary>
	public enum PokerAuto {

		/// <summary>
		/// Không hành động
		/// </summary>
		None = 0,

		/// <summary>
		/// Theo tất cả
		/// </summary>
		AnyCall = 1,

		/// <summary>
		/// Úp bài(bỏ đĩa)
		/// </summary>
		Fold = 2
	}
}
