/*
 * Members are numbered from 0, so each sits one below its TWEEN_TYPE namesake.
 */
namespace ObroTor {
    public enum TweenType
    {
        localPosition,
        position,
        localScale,
        rotation
    }

}
