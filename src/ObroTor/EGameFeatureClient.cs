/*
 * Names feature availability states; NONE is 0, so an unset value reads as NONE.
 */
namespace ObroTor
{
    public enum EGameFeatureClient
    {
        NONE = 0,
        CLOSE = 1,
        OPEN = 2,
        COMING_SOON = 3,
        NOT_LOAD_DATA = 4
    }
}
