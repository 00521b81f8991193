namespace Assets.Scripts.Model.TienLenMienNam {

	/// <summary>
	/// The values start at 0 here, unlike the SamLoc result enum; do not share values between the
	/// two.
	/// </summary>
	public enum ResultFamily {
        CONG_VA_THOI = 0,    //Cóng và thối
        CONG = 1,       //Cóng
        THOI_BAI = 2,   //Thối
        BET = 3,        //Đền tiền
        NHAT = 4,       //Nhất
        TOI_TRANG = 5,  //Tới Trắng
	}
}
