/*
 * Names fish reward kinds, numbered 0 to 3 from NONE, with the same members as CytaLor's enum of
 * this name.
 */
namespace ObroTor
{
    public enum FISH_REWARD_TYPE
    {
        NONE,
        FISH_MASK_REWARD,
        FISH_JACKPOT_REWARD,
        FISH_NORMAL_REWARD
    }
}
