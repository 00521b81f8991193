/*
 * Double-reward popup states; NONE is zero and the default value.
 */
namespace ObroTor {
public enum STATE_DOUBLE_POPUP 
{
    NONE = 0,
    SELECT_REWARD = 1,
    WIN = 2,
    LOSE = 3,
}
}
