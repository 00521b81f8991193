/*
 * Notification kinds; NONE is zero, so unset values read as NONE.
 */
namespace ObroTor {
public enum NOTIFICATION_TYPE
{
    NONE = 0,
    BIG_FISH = 1,
    TAKE_JACKPOT= 2,
    ELECTRIC_FISH = 3,
    DOUBLE_FISH = 4
}
}
