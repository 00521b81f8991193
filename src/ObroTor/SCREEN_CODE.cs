/*
 * Screen identifiers; NONE is zero, so an unset value means NONE.
 */
namespace ObroTor {
    public enum SCREEN_CODE
    {
        NONE = 0,

        LOGIN = 1,

        LOBBY = 2,

        INGAME = 3,

        OFFLINE = 4
    }
}
