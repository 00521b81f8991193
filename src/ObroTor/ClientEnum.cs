/*
 * Declares client-side codes for background screens, chat kinds, chat colours, server commands and
 * confirm messages; each is an int-backed enum.
 */
namespace ObroTor
{
    public enum BACKGROUND_SCREEN_CODE
    {
        NONE = 0,
        LOGIN = 1,
        LOBBY = 2,
        INGAME = 3
    }

    /// <summary>
    /// USER_CHAT and SERVER_NOTIFY get 1 and 2 implicitly, following NONE = 0.
    /// </summary>
    public enum CHAT_TYPE
    {
        NONE = 0,
        USER_CHAT,
        SERVER_NOTIFY
    }

    /// <summary>
    /// This enum has no access modifier, so it is internal to its assembly, unlike its public
    /// neighbours.
    /// </summary>
    enum COLOR_CHAT
    {
        NONE = 0,
        YELLOW = 1,
        RED = 2,
        BLUE = 3,
        GREEN = 4,
        ORANGE = 5,
        BLUR_YELLOW = 6,
        BLUR_RED = 7,
        BLUR_BLUE = 8,
        BLUR_GREEN = 9,
        BLUR_ORANGE = 10,
        TAKE_JACKPOT = 11
    }

    /// <summary>
    /// NONE is 3 rather than 0, so default(COMMAND_SERVER) is DISCONNECT_FROM_SERVER, not NONE.
    /// </summary>
    public enum COMMAND_SERVER
    {
        DISCONNECT_FROM_SERVER = 0,
        LOGIN_ERROR = 1,
        OTHER_PLAYER_LOGIN = 2,
        NONE = 3,
        REGISTER_ERROR = 4,
        KICK_PLAYER_FOR_NOT_ENOUGH_MONEY = 5,
        NOT_ENOUGHT_CONDITION_JOIN_GAME = 6,
        BLOCK_USER = 7,
        KICK_PLAYER = 8,
        SHOW_MARK = 9,
        CLOSE_POPUP = 10,
        DISCONNECT_FROM_CLIENT = 11,
        CONNECT_ERROR = 12
    }

    /// <summary>
    /// Values start at 1, so a zero-initialised field matches no named member.
    /// </summary>
    public enum CONFIRM_MESSAGE
    {
        ENOUGHT_MONEY_JOIN_BOARD = 1,
        NOT_ENOUGHT_TO_EXCHANGE_NORMELOR = 2,
        NOT_ENOUGHT_TO_EXCHANGE_GEM = 3,
        EXCHANGE_MONEY_SUCCESSED = 4,
        KICK_PLAYER = 5,
        ROOM_LOGIC_ERROR = 6,
        VIEWER_JOINBOARD_QUESTION = 7,
        TRANSACTION_FAIL = 8
    }
}
