namespace ObroTor {
    /// <summary>
    /// Server logic results are numbered from 1 up. The number is what travels, so the order must
    /// not change and new values go at the end.
    /// </summary>
    public enum MESSAGE_SERVER_LOGIC_CODE
    {
        /// <summary>
        /// Đổi NORMELOR sang GEM thành công.
        /// </summary>
        EXCHANGE_NORMELOR_TO_GEM_SUCCESSED = 1,

        /// <summary>
        /// Đổi GEM sang NORMELOR thành công.
        /// </summary>
        EXCHANGE_GEM_TO_NORMELOR_SUCCESSED = 2,

        /// <summary>
        /// Không đổi được vì không đủ số GEM trong tài khoản
        /// </summary>
        EXCHANGE_NOT_ENOUGHT_GEM_FAIL = 3,

        /// <summary>
        /// Không đổi được vì không đủ số NORMELOR trong tài khoản
        /// </summary>
        EXCHANGE_NOT_ENOUGHT_NORMELOR_FAIL = 4,

        /// <summary>
        /// Tính năng bị khóa
        /// </summary>
        LOCK_FEATURE = 5,

        /// <summary>
        /// Tài khoản bị khóa chơi bắn Cá
        /// </summary>
        BLOCK_NORMAL_GAME = 6,

        /// <summary>
        /// Không đủ số tiền tham gia phòng
        /// </summary>
        NOT_ENOUGHT_MONEY_JOIN_GAME = 7,

        /// <summary>
        /// Check Login Info.
        /// </summary>
        CHECK_LOGIN_INFO = 8,

        /// <summary>
        /// Check Login Info FAIL
        /// </summary>
        LOGIN_INFO_FAIL = 9,

        /// <summary>
        /// Có người khác đăng nhập vào tài khoản này
        /// </summary>
        EXIST_OTHER_PLAYER_LOGIN = 10,

        /// <summary>
        /// Giao dịch quá nhanh .
        /// </summary>
        TOO_FAST_TRANSACTION_FAIL = 11,

        /// <summary>
        /// Số tiền còn lại không đủ
        /// </summary>
        NOT_ENOUGHT_MONEY_FAIL = 12,

        /// <summary>
        /// Tài khoản bị khóa
        /// </summary>
        BLOCK_USER_FAIL = 13,

        /// <summary>
        /// Số NORMELOR chuyển vào ít hơn mức tối thiểu
        /// </summary>
        LESS_MIN_CHANGE_MONEY_NORMELOR_FAIL = 14,

        /// <summary>
        /// Không được đổi thưởng khi đang chơi
        /// </summary>
        DONT_EXCHANGE_WHEN_PLAYING = 15,

        /// <summary>
        /// Phòng chơi đã đóng không thể chơi
        /// </summary>
        ROOM_HAD_CLOSE = 16,

        /// <summary>
        /// Không tạo nhân vật BOT được
        /// </summary>
        DONT_CREATE_BOT = 17,

        /// <summary>
        /// Tài khoản bị khóa chơi bắn Cá Đại Chiến
        /// </summary>
        BLOCK_BATTLE_GAME = 18,

        /// <summary>
        /// Không vào được phòng
        /// </summary>
        CAN_NOT_JOIN_ROOM = 19,

        /// <summary>
        /// Đổi thưởng thành công.
        /// </summary>
        EXCHANGE_TRANSACTION_SUCCESSED = 20,

        /// <summary>
        /// Năng lực không đủ để tham gia lượt mới.
        /// </summary>
        NOT_ENOUGHT_ENEGY_FOR_FREE_TURN = 21,

        /// <summary>
        /// Có người khác đăng nhập vào tài khoản này
        /// </summary>
        EXIST_OTHER_PLAYER_IN_ACCOUNT = 22,

        /// <summary>
        /// Đổi thưởng Time Out.
        /// </summary>
        DB_EXCHANGE_TIME_OUT = 23
    }

}
