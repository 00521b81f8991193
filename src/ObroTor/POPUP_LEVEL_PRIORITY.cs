namespace ObroTor {

    /// <summary>
    /// A lower level means a popup is harder to close. LEVEL_1 cannot be closed at all, and LEVEL_5
    /// closes back to the main screen.
    /// </summary>
    public enum POPUP_LEVEL_PRIORITY
    {

        NONE = 0,

        /// <summary>
        /// LEVEL 1 Không đóng được popup.
        /// </summary>
        LEVEL_1 = 1,
    
        /// <summary>
        /// LEVEL 2 Không thể đóng popup này nếu chưa xử lý dứt điểm tranh chấp .
        /// </summary>
        LEVEL_2 = 2,

        /// <summary>
        /// LEVEL 3 Chỉ đóng mỗi màn hình này với tiêu chí đóng thì không ảnh hưởng tới đặt cược hoặc loading khung hình hiện tại chỉ yêu cầu loading lại lần nữa, không gửi request lên server.
        /// </summary>
        LEVEL_3 = 3,
        
        /// <summary>
        /// LEVEL 4 Cho đóng popup này và trở về trước khi mở Popup.
        /// </summary>
        LEVEL_4 = 4,

        /// <summary>
        /// LEVEL 5 Cho đóng popup này và trở về màn hình chính .
        /// </summary>
        LEVEL_5 = 5,

    }
}
