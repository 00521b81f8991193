/*
 * Server targets start at 1, so the default value 0 names no member.
 */
namespace ObroTor {
    public enum SERVER_CONNECT {
        TEST = 1,

        ALPHA = 2,

        REAL = 3
    }
}
