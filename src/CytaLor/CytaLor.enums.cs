namespace CytaLor {
    /// <summary>
    /// Backed by byte, so values run DATA_1 = 1 up to DATA_40 = 40, each one more than the last;
    /// inserting a member shifts every later value.
    /// </summary>
    public enum DataNumber : byte {
        DATA_1 = 1,
        DATA_2,
        DATA_3,
        DATA_4,
        DATA_5,
        DATA_6,
        DATA_7,
        DATA_8,
        DATA_9,
        DATA_10,
        DATA_11,
        DATA_12,
        DATA_13,
        DATA_14,
        DATA_15,
        DATA_16,
        DATA_17,
        DATA_18,
        DATA_19,
        DATA_20,
        DATA_21,
        DATA_22,
        DATA_23,
        DATA_24,
        DATA_25,
        DATA_26,
        DATA_27,
        DATA_28,
        DATA_29,
        DATA_30,
        DATA_31,
        DATA_32,
        DATA_33,
        DATA_34,
        DATA_35,
        DATA_36,
        DATA_37,
        DATA_38,
        DATA_39,
        DATA_40
    }
    
    /// <summary>
    /// Values are implicit from 0, so NORMAL is 0 and TREASURE is 1; reordering changes stored or
    /// sent numbers.
    /// </summary>
    public enum FISH_KIND {
        NORMAL,
        TREASURE
    }

    public enum FISH_REWARD_TYPE{
        NONE,
        FISH_MASK_REWARD,
        FISH_JACKPOT_REWARD,
        FISH_NORMAL_REWARD
    }

    /// <summary>
    /// Implicit values from NONE = 0 to DIE = 5; a new state added in the middle renumbers every
    /// later state.
    /// </summary>
    public enum FISH_STATE {
        NONE,
        NORMAL,
        REDUNDANCY,
        TIME_OUT,
        ANIMATION_DIE,
        DIE
    }

    /// <summary>
    /// Implicit values from NONE = 0; BATTLE_ROOM_1 is 9 and NORMAL_ROOM_1 is 15, so inserting a
    /// member changes every later value.
    /// </summary>
    public enum FUNCTION_NAME{
        NONE,
        HISTORY,
        RANK,
        SHOP,
        CHANGE_TO_NORMELOR,
        CHANGE_TO_GEM,
        PROFILE,
        CHANGE_AVATA,
        BATTLE,
        BATTLE_ROOM_1,
        BATTLE_ROOM_2,
        BATTLE_ROOM_3,
        BATTLE_ROOM_4,
        BATTLE_ROOM_5,
        NORMAL,
        NORMAL_ROOM_1,
        NORMAL_ROOM_2,
        NORMAL_ROOM_3,
        OFFLINE,
        KEY_BOARD,
        IN_APPURCHASE,
        MINI_GAME,
        VERIFY_CAPTCHA
    }

    /// <summary>
    /// Explicit values 1 to 28 with no zero member, so default(GAMEOBJECT_REFERENCETYPE) is 0 and
    /// matches no named member.
    /// </summary>
    public enum GAMEOBJECT_REFERENCETYPE
    {
        MID_LOBBY = 1,
        TOP_LOBBY = 2,
        BOTTOM_LOBBY = 3,
        USER_INFO_1_INGAME = 4,
        USER_INFO_2_INGAME = 5,
        USER_INFO_3_INGAME = 6,
        USER_INFO_4_INGAME = 7,
        WAITING_PANEL = 8,
        CONTENT_POPUP = 9,
        WATER_INGAME = 10,
        WATER_OFFLINE = 11,
        PREFAB_CONTENT = 12,
        ELEMENT_CONTENT = 13,
        LIST_INFO = 14,
        GLOBAL_NOTIFY = 15,
        TITLE_IN_GAME_BOX_JACKPOT = 16,
        TITLE_IN_GAME_ROOM_ID = 17,
        CONTENT_USER_BATTLE = 18,
        CONTENT_TIMECOUNT_BATTLE = 19,
        SETTING_INGAME = 20,
        CONTENT_TIMECOUNT_BATTLE_OFFLINE = 21,
        USER_INFO_1_OFFLINE = 22,
        USER_INFO_2_OFFLINE = 23,
        SETTING_OFFLINE = 24,
        LIST_ROOM_NORMAL = 25,
        LIST_ROOM_BATTLE = 26,
        POPUP_ABOVE = 27,
        POPUP_BELOW = 28,
    }

    public enum GAME_STATE {
        NONE = 0,
        NORMAL = 1,
        SPECIAL = 2
    }

    public enum GAME_TYPE {
        NORMAL_GAME_TYPE = 1,
        BATTLE_GAME_TYPE = 2
    }

    /// <summary>
    /// NONE is 1 rather than 0, so a default-initialised field holds 0, which is not NONE.
    /// </summary>
    public enum LOBBY_TYPE {
        NONE = 1,
        NORMAL = 2,
        BATTLE = 3,
        SHOP = 4
    }

    /// <summary>
    /// Explicit values 1 to 6 with no zero member, so the default value matches no named member.
    /// </summary>
    public enum MERCHANT
    {
        RIKVIP = 1,
        DZO = 2,
        VTC = 3,
        MOBILE = 4,
        ONLINE = 5,
        INTERCOM = 6
    };

    public enum MESSAGE_TYPE {
        NONE,
        MESSAGE_SERVER_LOGIC,
        MESSAGE_SERVER_API
    }

    public enum NOTIFICATION_TYPE{
        NONE,
        BIG_FISH,
        TAKE_JACKPOT,
        START_SPECIAL_TURN,
        END_SPECIAL_TURN
    }

    public enum ONLINE_POPUP_STATE{
        NO_CHOOSE,
        HAVE_CHOOSE
    }

    /// <summary>
    /// Explicit values keep each popup code fixed even if members are reordered.
    /// </summary>
    public enum POPUP_CODE {
        NONE = 0,
        PLAYER_PROFILE = 1,
        HELP = 2,
        SHOP = 3,
        END_GAME = 4,
        RANK = 5,
        LOG = 6,
        CONFIRM = 7,
        COMMAND = 8,
        TOAST = 9,
        ONLINE = 10,
        SOUND = 11
    }

    /// <summary>
    /// REQUEST_TAG and REQUEST_CODE sit outside the 0x01 to 0x20 message range; MST_CLIENT_PING is
    /// 121, so none of them collides with a message code.
    /// </summary>
    public enum REQUEST_CODE {
        /// <summary>
        /// REQUEST_TAG 200 matches RESPONSE_CODE.CTP_TAG, and REQUEST_CODE 100 matches
        /// CTP_OPERATION_CODE.
        /// </summary>
        REQUEST_TAG = 200,
        REQUEST_CODE = 100,
        MST_CLIENT_PING = 121, //CLIENT GỬI THÔNG ĐIỆP PING CẦN SERVER TRẢ VỀ
        MST_CLIENT_LOGIN = 0x01, //CLIENT GỬI THÔNG ĐIỆP ĐĂNG NHẬP VÀO SERVER
        MST_CLIENT_REGISTER = 0x02, // CLIENT GỬI THÔNG ĐIỆP ĐĂNG KÍ VÀO SERVER
        MST_CLIENT_JOIN_ROOM = 0x03, //CLIENT GỬI THÔNG ĐIỆP VÀO PHÒNG NORMAL CỦA SERVER
        MST_CLIENT_LEAVE_ROOM = 0x04, //CLIENT GỬI THÔNG ĐIỆP RỜI KHỎI PHÒNG ĐẾN SERVER
        MST_CLIENT_SHOOTING_INFO = 0x05, //CLIENT GỬI THÔNG ĐIỆP THÔNG TIN BẮN CÁ ĐẾN SERVER
        MST_CLIENT_UPDATE_TIME = 0x06, //CLIENT GỬI THÔNG TIN CẬP NHẬT THỜI GIAN LIÊN TỤC ĐẾN SERVER
        MST_CLIENT_CREATE_FISH = 0x07, //CLIENT GỬI THÔNG TIN TẠO CÁ ĐẾN SERVER
        MST_CLIENT_FISH_HEAD_SHOOT = 0x08, //THÔNG TIN CÁ VỪA BẮN CỦA CLIENT ĐẾN SERVER
        MST_CLIENT_CHANGE_TYPE_GUN = 0x09, //THÔNG TIN THAY ĐỔI LOẠI SÚNG CỦA CLIENT ĐẾN SERVER
        MST_CLIENT_RECONNECT = 0x0A, // Thong tin ket noi lai server
        MST_CLIENT_RECEIVE_GIFT = 0x0B, // Nhận thưởng
        MST_CLIENT_UPDATE_INFO = 0x0C, // Update thông tin của người chơi
        MST_CLIENT_QUIT_GAME = 0x0D, // Quit Game
        /// <summary>
        /// 0x0E is skipped, so no request has the value 14.
        /// </summary>
        MST_CLIENT_AI_SHOOTING = 0x0F,
        MST_CLIENT_AI_FISH_HEADSHOOT = 0x10,
        /// <summary>
        /// 0x11 is skipped between MST_CLIENT_AI_FISH_HEADSHOOT (0x10) and this member (0x12).
        /// </summary>
        MST_CLIENT_TRANSACTION_LOG = 0x12,
        MST_CLIENT_DEATH_FISH_STORE = 0x13,
        MST_CLIENT_SHOOTING_JACKPOT = 0x14,
        MST_CLIENT_AI_SHOOTING_JACKPOT = 0x15,
        MST_CLIENT_JOIN_NORMAL_GAME = 0x16,
        MST_CLIENT_EXCHANGE_NORMELOR_TO_GEM = 0x17,
        MST_CLIENT_EXCHANGE_GEM_TO_NORMELOR = 0x18,

        MST_CLIENT_CREATE_BOT = 0x19,

        MST_CLIENT_CHAT_IN_ROOM = 0x1A,
        MST_CLIENT_JOIN_BOT = 0x1B,
        MST_CLIENT_FAST_JOIN_ROOM = 0x1C,
        /// <summary>
        /// 0x1D is skipped, so no request has the value 29.
        /// </summary>
        MST_CLIENT_VIEWER_JOINBOARD_REQUEST = 0x1E,
        MST_CLIENT_UPDATE_INFO_FOR_MINIGAME = 0x1F,
        MST_CLIENT_REQUEST_OPEN_LUCKY_BOX = 0x20
    }

    /// <summary>
    /// Response codes form their own numbering from the request codes; the same number means a
    /// different message in each enum, for example 0x05 is MST_CLIENT_SHOOTING_INFO as a request
    /// but MST_SERVER_COMMANDING as a response.
    /// </summary>
    public enum RESPONSE_CODE {
        CTP_TAG = 200,
        CTP_OPERATION_CODE = 100,
        MST_SERVER_PING = 121, //SERVER PHẢN HỒI THÔNG ĐIỆP PING
        LOGIN = 0x01, //SERVER PHẢN HỒI ĐĂNG NHẬP
        REGISTER = 0x02, //SERVER PHẢN HỒI ĐĂNG KÍ CỦA CLIENT
        MST_SERVER_JOINROOM = 0x03, //SERVER PHẢN HỒI CLIENT VÀO PHÒNG ĐẤU NORMAL CỦA HỆ THỐNG
        MST_SERVER_LEAVEROOM = 0x04, //SERVER PHẢN HỒI CLIENT RỜI PHÒNG ĐẤU
        MST_SERVER_COMMANDING = 0x05, //SERVER GỬI THÔNG TIN HỆ THỐNG ĐẾN CLIENT
        MST_SERVER_OTHERPLAYER_JOINBOARD = 0x06, //SERVER GỬI THÔNG TIN NGƯỜI CHƠI KHÁC VÀO BÀN
        MST_SERVER_OTHERPLAYER_EXIT = 0x07, //SERVER GỬI THÔNG TIN NGƯỜI CHƠI KHÁC RỜI BÀN
        MST_SERVER_UPDATE_TIME = 0x08, //SERVER GỬI THÔNG TIN CẬP NHẬT THỜI GIAN ĐẾN CLIENT LIÊN TỤC KẾT QUẢ
        MST_SERVER_CREATE_FISH = 0x09, //SERVER GỬI THÔNG TIN TẠO CÁ ĐẾN CLIENT
        MST_SERVER_SHOOTING_INFO = 0x0A, //SERVER GỬI THÔNG TIN BẮN CÁ ĐẾN CLIENT
        MST_SERVER_FISH_HEAD_SHOOT = 0x0B,// SERVER GỬI THÔNG TIN CÁ VỪA BẮN ĐẾN CLIENT
        MST_SERVER_UPDATE_MONEY = 0x0C, //SERVER GỬI THÔNG TIN CẬP NHẬT TIỀN MỚI CỦA USER SAU KHI BẮN CÁ THÀNH CÔNG ĐẾN CLIENT.
        MST_SERVER_CHANGE_TYPE_GUN = 0x0D, //SERVER GỬI THÔNG TIN THAY ĐỔI LOẠI SÚNG ĐẾN CLIENT.
        MST_SERVER_PLAYER_WAITING_ROOM = 0x0E, //SERVER GỬI THÔNG TIN NGƯỜI CHƠI HIỆN TẠI VÀO PHÒNG ĐẤU BATTLE CỦA HỆ THỐNG
        MST_SERVER_OTHERPLAYER_WAITING_ROOM = 0x0F, //SERVER GỬI THÔNG TIN NGƯỜI CHƠI KHÁC VÀO PHÒNG ĐẤU BATTLE CỦA HỆ THỐNG
        MST_SERVER_START_BATTLE_GAME = 0x10, //SERVER GỬI THÔNG TIN BẮT ĐẦU GAME ĐẾN TẤT CẢ NGƯỜI CHƠI TRONG PHÒNG NẾU ĐỦ ĐIỀU KIỆN
        MST_SERVER_LEAVE_WAITINT_BATTLE_GAME = 0x11, //SERVER GỬI THÔNG TIN RỜI GAME BATTLE TRONG ROOM BATTLE
        MST_SERVER_END_BATTLE_GAME = 0x12, //SERVER GỬI THÔNG TIN KẾT QUẢ CỦA GAME BATTLE CHO NGƯỜI CHƠI TRONG BAN.
        MST_SERVER_REMATCH_GAME = 0x13, //SERVER GỬI THÔNG TIN NGƯỜI CHƠI TRONG BÀN CÓ ĐỒNG Ý CHƠI LẠI HAY KHÔNG.
        MST_SERVER_RECEIVE_GIFT = 0x14, //THÔNG TIN SERVER TẶNG QUÀ
        MST_SERVER_SPECIAL_FISH_TURN = 0x15, //THÔNG TIN CÁ ( MẶT NẠ VÀNG , RƯƠNG VÀNG )
        MST_SERVER_UPDATE_INFO = 0x16, //THONG TIN CỦA NGƯỜI CHƠI
        MST_SERVER_CREATE_TREASURE_FISH = 0x17, //THÔNG TIN SERVER GỬI TẠO TREASURE FISH
        MST_SERVER_TREASURE_DIE = 0x18, //THÔNG TIN SERVER GỬI  VỀ KẾT QUẢ MỞ CÁ TREASURE
        MST_SERVER_CREATE_AI = 0x19, //THÔNG TIN SERVER TẠO NGƯỜI CHƠI BOT
        MST_SERVER_AI_SHOOTING = 0x1A, //THÔNG TIN SERVER GỬI BẮN CÁ ĐẾN NGƯỜI CHƠI
        MST_SERVER_AI_EXIT_ROOM = 0x1B, //THÔNG TIN SERVER GỬI THOÁT NGƯỜI CHƠI BOT ĐẾN NGƯỜI CHƠI.
        /// <summary>
        /// 0x1C is skipped, so no response has the value 28.
        /// </summary>
        MST_SERVER_CLEAR_FISH = 0x1D, //THÔNG TIN DỌN DẸP CÁ ĐẾN CLIENT
        MST_SERVER_KICK_PLAYER = 0x1E, //THÔNG TIN ĐÁ NGƯỜI CHƠI KHỎI ROOM ĐẾN CLIENT.
        MST_SERVER_TREASURE_FISH_AUTO_DIE = 0x1F, //THÔNG TIN SERVER GỬI VỀ KẾT QUẢ MỞ CÁ TREASURE DO THỜI GIAN CÁ SỐNG HẾT
        MST_SERVER_DEATH_FISH_STORE = 0x20, //THÔNG TIN DANH SÁCH CÁ ĐÃ CHẾT ĐẾN CLIENT.
        MST_SERVER_NOTIFICATION_MESSAGE = 0x21, //THÔNG TIN MESSAGE ĐẾN CLIENT.
        MST_SERVER_CONFIRM_MESSAGE = 0x22, // THÔNG TIN MESSAGE CẦN CONFIRM ĐẾN CLIENT.
        MST_SERVER_NOT_FIND_FISH = 0x23, //KHÔNG TÌM THẤY CÁ ĐỂ ĂN
        MST_SERVER_FINISH_SPECIAL_TURN = 0x24, //THÔNG TIN KẾT THÚC LƯỢT ĐẶC BIỆT
        MST_SERVER_TAKE_JACKPOT = 0x25, // THÔNG BÁO NGƯỜI CHƠI TRONG ROOM VỪA MỞ THÀNH CÔNG RƯƠNG JACKPOT, PHẢN HỒI ĐẾN TOÀN BỘ NGƯỜI CHƠI.
        MST_SERVER_JOIN_NORMAL_GAME = 0x26, // PHẢN HỒI NGƯỜI CHƠI JOIN NORMAL GAME.
        /// <summary>
        /// The uppercase 0X prefix is still a hexadecimal literal, so this value is 39.
        /// </summary>
        MST_SERVER_RESPONSE_EXCHANGE_NORMELOR_TO_GEM = 0X27,
        MST_SERVER_RESPONSE_EXCHANGE_GEM_TO_NORMELOR = 0x28,
        MST_SERVER_NOT_ENOUGHT_MONEY_TO_SHOOTING = 0x29,
        MST_SERVER_NOT_ENOUGHT_CONDITION_FREE_TURN_SHOOTING = 0x2A,
        MST_SERVER_CHAT_IN_ROOM = 0x2B,
        MST_SERVER_CLEAR_JACKPOT = 0x2C,
        MST_SERVER_VIEWER_JOIN_ROOM = 0x2D,
        MST_SERVER_INVITE_JOIN_ROOM_REQUEST = 0x2E,
        MST_SERVER_REJECT_VIEWER = 0x2F,
        MST_SERVER_GET_BOARD_LIST = 0x30,
        MST_SERVER_CREATE_JACKPOT_FISH = 0x31,
        MST_SERVER_ENOUGHT_ENEGY_TO_OPEN_LUCKY_BOX = 0x32,
        MST_SERVER_REWARD_LUCKY_BOX = 0x33
    }

    public enum ROOM_STATUS {
        WAITING,
        PLAYING
    }

    public enum SCENE_TYPE {
        NONE,
        FIRST_SCENE,
        LOGIN_SCENE,
        GAME_SCENE
    }

    public enum SCREEN_CODE {
        NONE = 0,
        LOGIN_SCREEN = 1,
        MENU_SCREEN = 2,
        IN_GAME_SCREEN = 3,
        WAITING_ROOM_SCREEN = 4,
        OFFLINE = 5
    }

    /// <summary>
    /// Explicit values 1 to 3 with no zero member.
    /// </summary>
    public enum SERVER_CONNECT{
        TEST = 1,
        ALPHA = 2,
        NORMELOR = 3
    }

    public enum SERVER_TYPE{
        WEBGL = 1,
        ANDROID = 2,
        IOS = 3,
        PC = 4
    }

    /// <summary>
    /// NONE is 1; the next members count up from it, so LOCK is 2 and UNLOCK is 3.
    /// </summary>
    public enum STATE_SHOP {
        NONE = 1,
        LOCK,
        UNLOCK
    }

    /// <summary>
    /// LOGIN is 1, so REGISTER is 2 and CONFIRM_CAPTCHA is 3.
    /// </summary>
    public enum STATE_UI_LOGIN{
        LOGIN = 1,
        REGISTER,
        CONFIRM_CAPTCHA
    }

    /// <summary>
    /// Members other than NONE carry the names of DOTween loop types, but the numbers belong to
    /// this enum only.
    /// </summary>
    public enum TWEEN_LOOP {
        NONE = 0,
        Restart = 1,
        Yoyo = 2,
        YoyoInverse = 3,
        Incremental = 4
    }

    public enum TYPE_GOLD {
        BULLET_GOLD,
        FISH_GOLD
    }

    /// <summary>
    /// Explicit values 0 to 4; NONE = 0 is the default for an unset field.
    /// </summary>
    public enum TYPE_ROOM {
        NONE = 0,
        NGU_SI = 1,
        NGU_TUONG = 2,
        NGU_THAN = 3,
        BATTLE = 4
    }

    /// <summary>
    /// Declared in CaKiem; the DragonBones namespace has its own internal TweenType with unrelated
    /// members, so a file importing both namespaces must qualify the name.
    /// </summary>
    public enum TweenType {
        localPosition = 0,
        position = 1,
        localScale = 2,
        rotation = 3
    }

    public enum UPDATE_INFO_STATUS
    {
        NONE = 0,
        OUT_GAME = 1,
        IN_GAME_BATTLE = 2,
        IN_GAME_NORMAL = 3,
        IN_GAME_WAITING_BATTLE = 4
    }

    /// <summary>
    /// Explicit values 0 to 2; NONE = 0 is the default for an unset field.
    /// </summary>
    public enum VIEWER_TYPE
    {
        NONE = 0,
        VIEWER = 1,
        BAD_VIEWER = 2
    }
}
