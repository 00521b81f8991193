namespace Assets.Scripts.Model.Tala {

	/// <summary>
	/// MOM is 0, so an unset result reads as MOM.
	/// </summary>
	public enum TalaResultFamily {
		MOM = 0,			//Mớm
        NORMAL = 1,         //Bình thường
        U_THUONG = 2,       //Ù thường
        DEN_LANG = 3,       //Đền làng
        U_KHAN = 4,         //Ù khan
        U_DEN = 5           //Ù đền
    }
}
