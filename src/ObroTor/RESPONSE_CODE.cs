namespace ObroTor {
    /// <summary>
    /// CTP_TAG and CTP_OPERATION_CODE are the keys of the response parameters, and MST_SERVER_PING
    /// is 121. Response numbers do not match request numbers: a join-room request is 2, and a
    /// shooting-info request is 4 while its response is 8.
    /// </summary>
    public enum RESPONSE_CODE
    {
        /// <summary>
        /// (int) TAG .
        /// </summary>
        CTP_TAG = 200,

        /// <summary>
        /// (byte) TAG .
        /// </summary>
        CTP_OPERATION_CODE = 100,

        /// <summary>
        /// Uses the same value as MST_CLIENT_PING.
        /// </summary>
        MST_SERVER_PING = 121,

        /// <summary>
        /// 1.
        /// </summary>
        MST_SERVER_LOGIN = 1 ,

        /// <summary>
        /// 2.
        /// </summary>
        MST_SERVER_JOINROOM = 2 ,

        /// <summary>
        /// 3.
        /// </summary>
        MST_SERVER_LEAVEROOM = 3 ,

        /// <summary>
        /// 4.
        /// </summary>
        MST_SERVER_COMMANDING = 4 ,

        /// <summary>
        /// 5.
        /// </summary>
        MST_SERVER_OTHERPLAYER_JOINBOARD = 5,

        /// <summary>
        /// 6.
        /// </summary>
        MST_SERVER_OTHERPLAYER_EXIT = 6,

        /// <summary>
        /// 7.
        /// </summary>
        MST_SERVER_CREATE_FISH = 7,

        /// <summary>
        /// 8.
        /// </summary>
        MST_SERVER_SHOOTING_INFO = 8,

        /// <summary>
        /// 9.
        /// </summary>
        MST_SERVER_FISH_HEAD_SHOOT = 9,

        /// <summary>
        /// 10.
        /// </summary>
        MST_SERVER_UPDATE_ACCOUNT_PROPERTIES = 10,

        /// <summary>
        /// 11.
        /// </summary>
        MST_SERVER_CHANGE_TYPE_GUN = 11,

        /// <summary>
        /// 12.
        /// </summary>
        MST_SERVER_UPDATE_INFO = 12,

        /// <summary>
        /// 13.
        /// </summary>
        MST_SERVER_CLEAR_FISH = 13,

        /// <summary>
        /// 14.
        /// </summary>
        MST_SERVER_KICK_PLAYER = 14,

        /// <summary>
        /// 15.
        /// </summary>
        MST_SERVER_NOTIFICATION_MESSAGE = 15,

        /// <summary>
        /// 16.
        /// </summary>
        MST_SERVER_CONFIRM_MESSAGE = 16,

        /// <summary>
        /// 17.
        /// </summary>
        MST_SERVER_NOT_FIND_FISH = 17,

        /// <summary>
        /// 18.
        /// </summary>
        MST_SERVER_TAKE_JACKPOT = 18,

        /// <summary>
        /// 19.
        /// </summary>
        MST_SERVER_JOIN_NORMAL_GAME = 19,

        /// <summary>
        /// 20.
        /// </summary>
        MST_SERVER_RESPONSE_EXCHANGE_NORMELOR_TO_GEM = 20,

        /// <summary>
        /// 21.
        /// </summary>
        MST_SERVER_RESPONSE_EXCHANGE_GEM_TO_NORMELOR = 21,

        /// <summary>
        /// 22.
        /// </summary>
        MST_SERVER_NOT_ENOUGHT_MONEY_TO_SHOOTING = 22,

        /// <summary>
        /// 23.
        /// </summary>
        MST_SERVER_CHAT_IN_ROOM = 23,

        /// <summary>
        /// 24.
        /// </summary>
        MST_SERVER_CLEAR_JACKPOT = 24,

        /// <summary>
        /// 25.
        /// </summary>
        MST_SERVER_INVITE_JOIN_ROOM_REQUEST = 25,

        /// <summary>
        /// 26.
        /// </summary>
        MST_SERVER_CREATE_JACKPOT_FISH = 26,

        /// <summary>
        /// 28.
        /// </summary>
        MST_SERVER_GIFT_ITEM = 28,

        /// <summary>
        /// 29.
        /// </summary>
        MST_SERVER_CHOOSE_TARGET_ITEM = 29,

        /// <summary>
        /// 30.
        /// </summary>
        MST_SERVER_END_TURN_TARGET_ITEM = 30,

        /// <summary>
        /// 31.
        /// </summary>
        MST_SERVER_ELECTRIC_FISH_HEAD_SHOOT = 31,

        /// <summary>
        /// 32.
        /// </summary>
        MST_SERVER_CREATE_DOUBLE_FISH = 32,

        /// <summary>
        /// 33.
        /// </summary>
        MST_SERVER_CLEAR_DOUBLE_FISH = 33,

        /// <summary>
        /// 34.
        /// </summary>
        MST_SERVER_DOUBLE_FISH_HEAD_SHOOT = 34,

        /// <summary>
        /// 35.
        /// </summary>
        MST_SERVER_RESPONSE_DOUBLE_MONEY = 35,

        /// <summary>
        /// 36.
        /// </summary>
        MST_SERVER_RESPONSE_REWARD_DOUBLE_MONEY = 36,

        /// <summary>
        /// 37.
        /// </summary>
        MST_SERVER_CAN_GAMBLING_DOUBLE_MONEY
    }
}
