namespace Assets.Scripts.Model.TienLenMienNam {

    /// <summary>
    /// START_GAME at 1000 is kept apart from the turn actions numbered -1 to 4.
    /// </summary>
    public enum ActionName {

        START_GAME = 1000,  //New Round
        WAIT = -1,          //Chờ lượt
		DANH_BAI = 1,       //Đánh bài
		BO_LUOT = 2,        //Bỏ vòng
        CHAT_BAI = 3,       //Chặt bài
		THANG_THUA = 4      //Kết quả
	}
}
