/*
 * Loop modes taken by IMyTween; NONE is zero and the default value.
 */
namespace ObroTor {
    public enum TWEEN_LOOP
    {
        NONE = 0,

        Restart = 1,

        Yoyo = 2,


        YoyoInverse = 3,

        Incremental = 4,
    }

}
