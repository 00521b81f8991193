namespace Assets.Scripts.Model.SamLoc {

	/// <summary>
	/// The values run from -2 to 7; the negative values are the penalty outcomes.
	/// </summary>
	public enum ResultFamily {
		DEN_SAM = -2,   //Đền sâm
		CONG_VA_THOI = -1,   //Cóng và thối
        CONG = 0,       //Cóng
        THOI_BAI = 1,   //Thối
        BET = 2,        //Đền tiền
        NORMAL = 3,     //Bình Thường
        NHAT = 4,       //Nhất
        TOI_TRANG = 5,  //Tới Trắng
        CHAN_SAM = 6,   //Chặn sâm
        AN_CA_LANG = 7  //Ăn trắng cả làng
    }
}
