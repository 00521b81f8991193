/*
 * Names fish movement kinds; NONE is 0, so an unset value reads as NONE.
 */
namespace ObroTor
{
    public enum FISH_MOVE_TYPE
    {
        NONE = 0,
        MOVE_SPECIAL = 1,
        MOVE_UPDATE = 2
    }
}
