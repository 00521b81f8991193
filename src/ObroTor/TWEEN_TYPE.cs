/*
 * Tween kinds with explicit values; none is zero and the default.
 */
namespace ObroTor {
    public enum TWEEN_TYPE
    {
        none = 0,

        localPosition = 1,

        position = 2,

        localScale = 3,

        rotation = 4,
    }
}
