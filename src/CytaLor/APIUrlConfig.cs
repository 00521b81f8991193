/*
 * A plain settings holder with one integer and a set of string properties, all public
 * auto-properties with no logic, defaults or validation. Every string reads as null and VERSION as
 * 0 until a caller assigns them.
 */
namespace CytaLor
{
    public class APIUrlConfig
    {
        public int VERSION { get; set; }
        /// <summary>
        /// Release and test server addresses sit side by side, and this type never picks one, so
        /// whichever code reads the settings decides which applies.
        /// </summary>
        public string IP_SERVER_RELEASE { get; set; }
        public string IP_SERVER_TEST { get; set; }
        public string URL_SERVER_WEBGL { get; set; }
        public string LOGIN_URL { get; set; }
        public string UPDATE_AVATAR { get; set; }
        public string GET_JACKPOT_HISTORY { get; set; }
        public string GET_DEAD_FISH_IN_DAY { get; set; }
        public string GET_LIST_JACKPOT { get; set; }
        public string GET_HISTORY { get; set; }
        public string GET_CASH_OUT_URL { get; set; }
        public string GET_CASH_IN_URL { get; set; }
        public string GET_JACKPOT_NORMAL_HISTORY { get; set; }
        public string GET_JACKPOT_BATTLE_HISTORY { get; set; }
        public string GET_TOP_WINNER { get; set; }
        public string GET_USER_INFOR { get; set; }
        public string CHANGE_NORMELOR_TO_GEM { get; set; }
        public string CHANGE_GEM_TO_NORMELOR { get; set; }
        public string CAPTCHA_URL { get; set; }
        public string GET_GAME_DATA_URL { get; set; }
        public string GOOGLE_LINK { get; set; }
        public string ITUNES_LINK { get; set; }
        public string WINPHONE_LINK { get; set; }
        public string GET_IP_SERVER { get; set; }
        public string GET_SHOP_CAPTCHA { get; set; }
        public string VERIFY_SHOP_CAPTCHA { get; set; }
    }
}
