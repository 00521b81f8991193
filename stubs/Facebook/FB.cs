// Stand-in for the Facebook SDK (Facebook.Unity): sign-in is not done here; no user is ever logged in.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get { return false; } }
        public static bool IsLoggedIn { get { return false; } }
        public static void LogOut() { }
    }
}
