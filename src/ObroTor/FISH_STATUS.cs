/*
 * Names fish lifecycle states, implicitly numbered from NONE = 0 up to DEATH = 7.
 */
namespace ObroTor
{
    public enum FISH_STATUS
    {
        NONE,
        PRE_CREATE,
        MOVE,
        FREEZE,
        SHOCK_WARE,
        REDUDANCY,
        PLAY_ANIMTION_DIE,
        DEATH
    }
}
