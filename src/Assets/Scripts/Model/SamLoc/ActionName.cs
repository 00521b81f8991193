namespace Assets.Scripts.Model.SamLoc {

    /// <summary>
    /// START_GAME is 1000, kept apart from the turn actions numbered -1 to 4.
    /// </summary>
    public enum ActionName {

        START_GAME = 1000,  //New Round
        WAIT = -1,          //Chờ lượt
		DANH_BAI = 1,       //Đánh bài
		BO_LUOT = 2,        //Bỏ vòng
        BAO_SAM = 3,        //Báo sâm
		THANG_THUA = 4      //Kết quả
	}
}
