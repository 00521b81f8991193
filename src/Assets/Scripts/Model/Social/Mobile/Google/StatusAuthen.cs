namespace Assets.Scripts.Model.Social.Mobile.Google {
	/// <summary>
	/// Định nghĩa trạng thái kết quả xác thực Google
	/// </summary>
	public enum StatusAuthen {
		/// <summary>
		/// SUCCESS is 0, so the default value reads as success.
		/// </summary>
		SUCCESS = 0,
		FAILSE = 1,
		CANCEL = 2
		
	}
}
