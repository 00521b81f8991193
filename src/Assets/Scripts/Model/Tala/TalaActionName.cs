namespace Assets.Scripts.Model.Tala {

    /// <summary>
    /// BOC_BAI is 0, so an unset action reads as drawing a card; START_GAME is kept apart at 1000.
    /// </summary>
    public enum TalaActionName {

        START_GAME = 1000,  //Bắt đầu ván
		BOC_BAI = 0,        //Bốc bài
		AN_BAI = 1,         //Ăn bài
		DANH_BAI = 2,       //Đánh bài
        HA_BAI = 3,         //Hạ bài
        KY_GUI = 4,         //Ký gửi
        U_THUONG = 5,       //Ù thường
        U_KHAN = 6,         //Ù khan
        KET_THUC = 7        //Kết thúc
	}
}
