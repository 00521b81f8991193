namespace Assets.Scripts.Model.Tala {

	//Trạng thái tham gia của người chơi
	public enum PlayerStatus{
		/// <summary>
		/// NOT_IN_GAME is -1, so the default 0 means VIEWER.
		/// </summary>
		NOT_IN_GAME = -1, //Chưa tham gia(chỉ join bàn chơi || k chọn chỗ)
		VIEWER = 0, //Người xem
		PLAYING = 1, //Người chơi(tham gia ván chơi)
		WAITING = 2  //Chờ tham gia ván chơi tiếp theo
	}
}
