/*
 * Declares three integer-coded enums for account type, join origin and source platform; every
 * member has an explicit value, so stored numbers map to members by value, not by position.
 */
namespace Common.Models.Message
{
    public enum AccountTypeID
    {
        REGISTER_NORMAL = 101,
        LOGIN_NOTAUTHEN = 102,
        SOCIAL_FACEBOOK = 103,
        SOCIAL_YAHOO = 104,
        SOCIAL_GOOLE = 105,
        SOCIAL_TWITTER = 106,
    }
    public enum JOINFROM:int
    {
        HEADER = 1,
        SSO = 2,
        LANDING1 = 3,
        LANDING2 = 4,
        APP_IOS = 5,
        APP_ANDROID = 6,
        APP_WINDOWPHONE = 7,
    }
    public enum SOURCEID : int
    {
        OTHERS = 0,
        WEB = 1,
        WAP = 2, 
        /// <summary>
        /// IOS is 4 and ANDROID is 3 even though IOS is listed first, so casting 3 to SOURCEID
        /// gives ANDROID.
        /// </summary>
        IOS = 4, 
        ANDROID = 3,
        WINPHONE = 5,
        PC = 6, 
        OSX = 7
    }
}
