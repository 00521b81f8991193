/*
 * Static helpers for display formatting, input checks and the game's table lookups. The formatters
 * turn money, experience, turns and seconds into strings. The validators test usernames and
 * passwords with regular expressions. MD5 produces a hex digest. CheckFunction and
 * CheckErrorFromServerAPI turn a feature state or a server response into a yes/no answer and may
 * raise a popup through the UI manager's popup panel. The remaining methods map seat ids to
 * mirrored local positions and scales, and fish type numbers to prefabs, animation speed arrays
 * and lock icon offsets. No method keeps state; each reads only its arguments and the static
 * members it names.
 */
using System;
using Facebook.Unity;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using System.Linq;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;

namespace ObroTor
{
    /// <summary>
    /// Derives from MonoBehaviour, but every member is static, so callers use the class name and
    /// need no instance in a scene.
    /// </summary>
    public class AppUtils : MonoBehaviour
    {
        /// <summary>
        /// Names whose length reaches display_len are cut to their first 7 characters plus "...",
        /// whatever display_len is. For example, "playerone12" (11 characters) gives "playeron..."
        /// is wrong; it gives "playero...". Shorter names come back unchanged.
        /// </summary>
        public static string formatUsername(string username, int display_len = 10)
        {
            string str = string.Empty;
            if (username.Length >= display_len)
            {
                str = username.Substring(0, 7);
                str += "...";
            }
            else
            {
                str = username;
            }
            return str;
        }

        //định dạng round game
        public static string FormatTurn(int currentTurn, int totalTurn)
        {
            return currentTurn.ToString() + "/" + totalTurn.ToString();
        }

        /// <summary>
        /// Định dạng tiền tệ.
        /// </summary>
        /// <param name="money">Số lượng tiền.</param>
        /// <param name="longFormat">Là định dạng dấu,</param>
        /// <param name="negative">Nếu đúng là Số trả về phải là số dương. Sai là có thể là số âm.</param>
        /// <returns></returns>
        public static string formatMoney(long money, bool longFormat = false, bool negative = false)
        {
            // With negative set, a negative amount is shown as zero. Otherwise the sign is kept
            // and printed.
            if (money < 0)
            {
                if (negative)
                {
                    money = 0;
                }
            }
            // Amounts below one million print in full with grouping. From one million up, they
            // print as millions with one truncated tenth unless longFormat is set. Every result
            // ends in " $".
            string str = " $";
            if (money < 1000000)
            {
                if (money < 0)
                {
                    str = " $";
                    // The value is copied with its sign, so "#,###" prints the minus itself. For
                    // example, -1500 gives "-1,500 $", with the group separator taken from the
                    // current culture.
                    long absMoney = money;
                    str = absMoney.ToString("#,###") + str;
                }
                else if (money == 0)
                {
                    // Zero needs its own branch because the "#,###" pattern prints nothing for
                    // zero, which would leave only " $".
                    str = " $";
                    long zero = money;
                    str = zero.ToString() + str;
                }
                else
                {
                    str = money.ToString("#,###") + str;
                }
            }
            else if (money >= 1000000)
            {
                if (!longFormat)
                {
                    // Whole millions plus the truncated tenth digit, joined by a comma. For
                    // example, 2,350,000 gives lesOne 2, rePoint 350,000 and rePoint1 3, so the
                    // result is "2,3M $". For 2,050,000, rePoint1 is 0 and the result is "2M $".
                    long lesOne = money / 1000000;
                    long rePoint = money % 1000000;
                    long rePoint1 = rePoint / 100000;
                    str = lesOne.ToString();
                    if (rePoint1 > 0)
                    {
                        str += ",";
                        str += rePoint1.ToString();
                    }
                    str += "M $";
                }
                else
                {
                    // longFormat skips the millions shortening. For example, 2,350,000 prints as
                    // "2,350,000 $".
                    str = " $";
                    str = money.ToString("#,###") + str;
                }
            }
            return str;
        }

        /// <summary>
        /// Same tiers, clamping and truncation as formatMoney, but the suffix is a single space
        /// instead of " $", and millions end in "M ". For example, 1,900,000 gives "1,9M ".
        /// </summary>
        public static string formatMoneyInfo(long money, bool longFormat = false, bool negative = false)
        {
            if (money < 0)
            {
                if (negative)
                {
                    money = 0;
                }
            }
            string str = " ";
            if (money < 1000000)
            {
                if (money < 0)
                {
                    str = " ";
                    long absMoney = money;
                    str = absMoney.ToString("#,###") + str;
                }
                else if (money == 0)
                {
                    str = " ";
                    long zero = money;
                    str = zero.ToString() + str;
                }
                else
                {
                    str = money.ToString("#,###") + str;
                }
            }
            else if (money >= 1000000)
            {
                if (!longFormat)
                {
                    long lesOne = money / 1000000;
                    long rePoint = money % 1000000;
                    long rePoint1 = rePoint / 100000;
                    str = lesOne.ToString();
                    if (rePoint1 > 0)
                    {
                        str += ",";
                        str += rePoint1.ToString();
                    }
                    str += "M ";
                }
                else
                {
                    str = " ";
                    str = money.ToString("#,###") + str;
                }
            }
            return str;
        }

        /// <summary>
        /// Uses three tiers and no currency suffix: full grouping below 10,000, thousands with "K"
        /// up to 999,999, and millions with "M" from there.
        /// </summary>
        public static string formatMoneyEffect(long money, bool longFormat = false, bool negative = false)
        {
            if (money < 0)
            {
                if (negative)
                {
                    money = 0;
                }
            }
            string str = string.Empty;
            if (money < 10000)
            {
                if (money < 0)
                {
                    str = string.Empty;
                    long absMoney = money;
                    str = absMoney.ToString("#,###") + str;
                }
                else if (money == 0)
                {
                    str = string.Empty;
                    long zero = money;
                    // As in formatMoney, zero is formatted without "#,###" so that it prints "0"
                    // rather than an empty string.
                    str = zero.ToString() + str;
                }
                else
                {
                    str = money.ToString("#,###") + str;
                }
            }
            else if (money >= 10000 && money < 1000000)
            {
                if (!longFormat)
                {
                    // Whole thousands plus the truncated hundreds digit. For example, 12,345 gives
                    // lesOne 12 and rePoint1 3, so the result is "12,3K". For 40,050, the result
                    // is "40K".
                    long lesOne = money / 1000;
                    long rePoint = money % 1000;
                    long rePoint1 = rePoint / 100;
                    str = lesOne.ToString();
                    if (rePoint1 > 0)
                    {
                        str += ",";
                        str += rePoint1.ToString();
                    }
                    str += "K";
                }
                else
                {
                    str = string.Empty;
                    str = money.ToString("#,###") + str;
                }
            }
            else if (money >= 1000000)
            {
                if (!longFormat)
                {
                    // Same millions shortening as formatMoney without the " $". For example,
                    // 7,800,000 gives "7,8M".
                    long lesOne = money / 1000000;
                    long rePoint = money % 1000000;
                    long rePoint1 = rePoint / 100000;
                    str = lesOne.ToString();
                    if (rePoint1 > 0)
                    {
                        str += ",";
                        str += rePoint1.ToString();
                    }
                    str += "M";
                }
                else
                {
                    str = string.Empty;
                    str = money.ToString("#,###") + str;
                }
            }

            return str;
        }

        /// <summary>
        /// Same tiers as formatMoney, but with no suffix or trailing space in any branch.
        /// </summary>
        public static string formatMoney2(long money, bool longFormat = false, bool negative = false)
        {
            if (money < 0)
            {
                if (negative)
                {
                    money = 0;
                }
            }
            string str = " ";
            if (money < 1000000)
            {
                if (money < 0)
                {
                    long absMoney = money;
                    str = absMoney.ToString("#,###");
                }
                else
                {
                    // "#,##0" prints zero as "0", so this branch needs no separate zero case. For
                    // example, 0 gives "0" and 1500 gives "1,500".
                    str = money.ToString("#,##0");
                }
            }
            else if (money >= 1000000)
            {
                if (!longFormat)
                {
                    long lesOne = money / 1000000;
                    long rePoint = money % 1000000;
                    long rePoint1 = rePoint / 100000;
                    str = lesOne.ToString();
                    if (rePoint1 > 0)
                    {
                        str += ",";
                        str += rePoint1.ToString();
                    }
                    str += "M";
                }
                else
                {
                    str = money.ToString("#,###");
                }
            }
            return str;
        }

        /// <summary>
        /// Renders the amount as a signed change. Negatives get "- " before the magnitude,
        /// positives get "+ ", and zero has no sign. Every result ends in " $".
        /// </summary>
        public static string formatMoney3(long money, bool longFormat = false, bool negative = false)
        {
            if (money < 0)
            {
                if (negative)
                {
                    money = 0;
                }
            }
            string str = " $";
            if (money < 1000000)
            {
                if (money < 0)
                {
                    str = " $";
                    long absMoney = money;
                    // The value is multiplied by -1 so that "#,###" prints the magnitude without
                    // its own minus. For example, -2500 gives "- 2,500 $".
                    str = "- " + (-1 * absMoney).ToString("#,###") + str;
                }
                else if (money == 0)
                {
                    str = " $";
                    long zero = money;
                    str = zero.ToString() + str;
                }
                else
                {
                    // Tiền cộng thêm
                    str = "+ " + money.ToString("#,###") + str;
                }
            }
            else if (money >= 1000000)
            {
                if (!longFormat)
                {
                    // After the negative clamp, only non-negative values reach this tier. So
                    // 1,250,000 becomes "1,2" and then "+ 1,2M $".
                    long lesOne = money / 1000000;
                    long rePoint = money % 1000000;
                    long rePoint1 = rePoint / 100000;
                    str = lesOne.ToString();
                    if (rePoint1 > 0)
                    {
                        str += ",";
                        str += rePoint1.ToString();
                    }
                    // Tiền cộng thêm
                    str = "+ " + str + "M $";
                }
                else
                {
                    // For example, with longFormat, 1,250,000 gives "+ 1,250,000 $".
                    str = " $";
                    // Tiền cộng thêm
                    str = "+ " + money.ToString("#,###") + str;
                }
            }
            return str;
        }

        /// <summary>
        /// Groups digits with '.' every three places from the right, using the invariant digit
        /// string rather than a culture pattern.
        /// </summary>
        public static string formatMoney4(long money)
        {
            bool check = true;

            // The sign is removed first so that '-' is not counted as a digit, and it is put back
            // at the end.
            if (money < 0)
            {
                money *= -1;
                check = false;
            }

            string cacheCash = money.ToString();
            int countLoop = 0;
            // The loop walks from the last digit toward the front, so an insertion never shifts
            // the positions still to be visited. It stops at index 1, so no leading dot appears.
            // For example, "1234567" gets dots at i=4 and then i=1, giving "1.234.567"; "123456"
            // gives "123.456".
            for (int i = cacheCash.Length - 1; i > 0; i--)
            {
                countLoop++;
                if (countLoop % 3 == 0)
                {
                    countLoop = 0;
                    cacheCash = cacheCash.Insert(i, ".");
                }
            }
            if (check)
            {
                return cacheCash;
            }
            else
            {
                return "-" + cacheCash;
            }
        }

        /// <summary>
        /// Clamps the current value to the total before joining them. For example, 120 of 100 shows
        /// as "100/100"; values below the total pass through.
        /// </summary>
        public static string formatExp(int currentExp, int totalExp)
        {
            if (currentExp >= totalExp)
            {
                currentExp = totalExp;
            }

            string str = currentExp.ToString() + "/" + totalExp.ToString();
            return str;
        }

        /// <summary>
        /// Định dạng view time.
        /// </summary>
        /// <param name="second">Second.</param>
        public static string FormatTime(int second)
        {
            // Minutes are not wrapped at an hour. Seconds below 10 get a leading zero. The
            // separators carry extra spaces. For example, 125 gives "2  : 05" and 3700 gives "61
            // :  40".
            int minute = (int)(Math.Floor(second / 60.0f));
            second = second % 60;
            if (second < 10)
            {
                return minute + "  : 0" + second;
            }
            else
            {
                return minute + "  :  " + second;
            }
        }


        /// <summary>
        /// Formats H:MM:SS. Minutes and seconds are zero-padded to two digits; hours are not
        /// padded.
        /// </summary>
        public static string FormatTime_1(int second)
        {
            // Minutes come from the remainder within the hour, and hours from whole 3600-second
            // blocks. For example, 3725 gives hour 1, minute 2 and second 5, so the result is
            // "1:02:05".
            int minute = (int)(Math.Floor((second % 3600) / 60.0f));
            int hour = (int)(Math.Floor(second / 3600.0f));

            second = second % 60;
            if (minute < 10)
            {
                if (second < 10)
                {
                    return hour + ":0" + minute + ":0" + second;

                }
                else
                {
                    return hour + ":0" + minute + ":" + second;

                }
            }
            else
            {
                if (second < 10)
                {
                    return hour + ":" + minute + ":0" + second;

                }
                else
                {
                    return hour + ":" + minute + ":" + second;
                }
            }
        }

        /// <summary>
        /// Validates the username.
        /// </summary>
        /// <returns><c>true</c>, if username was validated, <c>false</c> otherwise.</returns>
        /// <param name="username">Username.</param>
        public static bool ValidateUsername(string username)
        {
            // The four patterns are checked in order, and the first failure returns false. The
            // username needs no whitespace, only word characters, and a length of 3 to 15. It must
            // also start with a character from the range A-z. Together with the word-character
            // rule, that leaves an ASCII letter or an underscore as the first character. For
            // example, "ab" fails on length and "1abc" fails the last pattern.
            Regex regex_1 = new Regex("^[\\S]+$");
            Regex regex_2 = new Regex("^[\\w]+$");
            Regex regex_3 = new Regex("^(\\w{3,15})$");
            Regex regex_4 = new Regex("^([A-z]+\\w{2,14})$");

            if (!regex_1.IsMatch(username))
            {
                return false;
            }

            if (!regex_2.IsMatch(username))
            {
                return false;
            }

            if (!regex_3.IsMatch(username))
            {
                return false;
            }

            if (!regex_4.IsMatch(username))
            {
                return false;
            }

            // Even a name that passes every pattern is rejected if it contains "fb_" anywhere,
            // such as "fb_user" or "myfb_name".
            if (username.Contains("fb_"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates the password.
        /// </summary>
        /// <returns><c>true</c>, if password was validated, <c>false</c> otherwise.</returns>
        /// <param name="content">Content.</param>
        public static bool ValidatePassword(string content)
        {
            // A password passes when it is 2 to 20 characters long with no whitespace. For
            // example, "a" fails and "pass word" fails.
            Regex regex_1 = new Regex("^[\\S]+$");
            Regex regex_2 = new Regex("^(\\S{2,20})$");

            if (!regex_1.IsMatch(content))
            {
                return false;
            }

            if (!regex_2.IsMatch(content))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Treats formatTime as milliseconds counted from DateTime.MinValue. It returns
        /// day/month/year, 24-hour time and four fractional digits. Values that push past the
        /// DateTime range make AddMilliseconds throw ArgumentOutOfRangeException.
        /// </summary>
        public static string GetFormatTime(double formatTime)
        {
            DateTime baseTime = DateTime.MinValue;
            DateTime time = baseTime.AddMilliseconds(formatTime);
            string result = time.ToString("dd/MM/yyyy HH:mm:ss.ffff");
            return result;
        }

        public static string MD5(string s)
        {
            var provider = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // The bytes come from Encoding.Default, so the digest of non-ASCII text depends on the
            // default encoding of the running platform.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(s);
            byte[] result = provider.ComputeHash(bytes);
            // BitConverter gives uppercase pairs joined by '-'. Lowercasing and removing the
            // dashes leaves 32 lowercase hex characters for the 16-byte hash.
            return System.BitConverter.ToString(result).ToLower().Replace("-", string.Empty);
        }

        /// <summary>
        /// Writes to the Unity console only while CONFIG.isShowDebug is true; otherwise the message
        /// is dropped.
        /// </summary>
        public static void DebugLog(string log)
        {
            if (CONFIG.isShowDebug)
            {
                Debug.Log(log);
            }
        }

        /// <summary>
        /// Lấy tên vip dựa trên id.
        /// </summary>
        /// <param name="id">Vip id.</param>
        public static string GetVipName(int id)
        {
            // Ids 0 and 1 and any id outside 0 to 9 share the first name. Ids 5 and 6 share a
            // name, as do 7, 8 and 9.
            switch (id)
            {
                case 0:
                    return "Đá";
                case 1:
                    return "Đá";
                case 2:
                    return "Đồng";
                case 3:
                    return "Bạc";
                case 4:
                    return "Vàng";
                case 5:
                    return "Bạch Kim";
                case 6:
                    return "Bạch Kim";
                case 7:
                    return "Kim Cương";
                case 8:
                    return "Kim Cương";
                case 9:
                    return "Kim Cương";
                default:
                    return "Đá";
            }
        }

        /// <summary>
        /// Always returns 4, whatever platform the build runs on.
        /// </summary>
        public static int GetPlatformId()
        {
            return 4;
        }
        
        /// <summary>
        /// Returns true only for OPEN. CLOSE and COMING_SOON each show a plain notice popup and
        /// then reach the final return false. NOT_LOAD_DATA shows a popup carrying KICK_PLAYER. Any
        /// other value returns false with no popup.
        /// </summary>
        public static bool CheckFunction(EGameFeatureClient function)
        {
            if (function == EGameFeatureClient.CLOSE)
            {
                Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup("Tính năng tạm khóa", COMMAND_SERVER.NONE, POPUP_LEVEL_PRIORITY.NONE);

            }
            else if (function == EGameFeatureClient.COMING_SOON)
            {
                Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup("Sắp ra mắt", COMMAND_SERVER.NONE, POPUP_LEVEL_PRIORITY.NONE);

            }
            else if (function == EGameFeatureClient.NOT_LOAD_DATA)
            {
                Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup("Không lấy được dữ liệu",  COMMAND_SERVER.KICK_PLAYER, POPUP_LEVEL_PRIORITY.NONE);
                return false;
            }
            else if (function == EGameFeatureClient.OPEN)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks run in a fixed order: timeout, then the transport errorCode, then
        /// statusCodeFishingJoy. The result is true only when errorCode is -999999, or when there
        /// is no timeout, errorCode is 0 and the status is 200 or 0. showError suppresses popups
        /// but never changes the returned value. commandServer is used only in the one branch noted
        /// below.
        /// </summary>
        public static bool CheckErrorFromServerAPI(ResponseData responseData, COMMAND_SERVER commandServer = COMMAND_SERVER.NONE, bool showError = true)
        {
            if (responseData.isTimeOut)
            {
                if (showError)
                {
                    Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup("Lỗi kết nối", COMMAND_SERVER.KICK_PLAYER, POPUP_LEVEL_PRIORITY.NONE);
                }
                return false;
            }

            if (responseData.errorCode != 0)
            {
                // This errorCode returns true before the status code is looked at, and no popup is
                // shown.
                if (responseData.errorCode == -999999)
                {
                    return true;
                }
                if (showError)
                {
                    Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup("Lỗi kết nối", COMMAND_SERVER.KICK_PLAYER, POPUP_LEVEL_PRIORITY.NONE);
                }
                return false;
            }

            // A 303 status always returns false. The body in data is read as a ResponseFishingJoy
            // only to choose which popup to show.
            if (responseData.statusCodeFishingJoy == 303)
            {
                try
                {
                    // A null result, such as a body of "null", makes the ErrorCode read below
                    // throw. That exception lands in the catch like a parse failure.
                    ResponseFishingJoy responeFishingJoy = JsonConvert.DeserializeObject<ResponseFishingJoy>(responseData.data);

                    // These two codes show the server's Description with no command whenever
                    // showError is set. The extra ErrorCode < 0 test always holds for them.
                    if (responeFishingJoy.ErrorCode == -48 || responeFishingJoy.ErrorCode == -10001)
                    {
                        if (showError && responeFishingJoy.ErrorCode < 0)
                        {
                            Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(responeFishingJoy.Description, COMMAND_SERVER.NONE, POPUP_LEVEL_PRIORITY.NONE);
                        }
                        return false;
                    }
                    else
                    {
                        // With game data and its GameFeature loaded, the Description is shown only
                        // for negative codes. Without them, it is shown for any code and carries
                        // the caller's commandServer.
                        if (Fishing2ApiConfig.Instance.gameData != null && Fishing2ApiConfig.Instance.gameData.GameFeature != null)
                        {
                            if (showError && responeFishingJoy.ErrorCode < 0)
                            {
                                Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(responeFishingJoy.Description, COMMAND_SERVER.NONE, POPUP_LEVEL_PRIORITY.NONE);
                            }
                        }
                        else if (showError)
                        {
                            Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(responeFishingJoy.Description, commandServer, POPUP_LEVEL_PRIORITY.NONE);
                        }
                        return false;
                    }
                }
                catch
                {
                    // Deserialization or field access failed. A generic popup carrying KICK_PLAYER
                    // is shown, and the method falls through to return false.
                    if (showError)
                    {
                        Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup("Không kết nối được tới server", COMMAND_SERVER.KICK_PLAYER, POPUP_LEVEL_PRIORITY.NONE);
                    }
                }
                return false;
            }
            else if (responseData.statusCodeFishingJoy == 200 || responseData.statusCodeFishingJoy == 0)
            {
                // Both 200 and 0 count as success. A status of 0 can reach here when errorCode is
                // 0 and no timeout was set.
                return true;
            }
            else
            {
                // Any other status is treated as a system error: false, with a KICK_PLAYER popup.
                if (showError)
                {
                    Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup("Lỗi hệ thống", COMMAND_SERVER.KICK_PLAYER, POPUP_LEVEL_PRIORITY.NONE);
                }
                return false;
            }
        }

        /// <summary>
        /// Mirrors one base offset into four quadrants by seat. Seat 1 gives (-300,-375), seat 2
        /// (300,-375), seat 3 (300,375) and seat 4 (-300,375). Seats are compared in that order.
        /// </summary>
        public static Vector3 GetActorInfoLocalPositionBySittingId(int sittingId)
        {
            Vector3 _localLocation = new Vector3(300, 375, 0);
            if (sittingId == CONFIG.SITTING_ID_1)
            {
                return new Vector3(-1 * _localLocation.x, -1 * _localLocation.y, 1 * _localLocation.z);
            }
            else if (sittingId == CONFIG.SITTING_ID_2)
            {
                return new Vector3(1 * _localLocation.x, -1 * _localLocation.y, 1 * _localLocation.z);
            }
            else if (sittingId == CONFIG.SITTING_ID_3)
            {
                return new Vector3(1 * _localLocation.x, 1 * _localLocation.y, 1 * _localLocation.z);
            }
            else if (sittingId == CONFIG.SITTING_ID_4)
            {
                return new Vector3(-1 * _localLocation.x, 1 * _localLocation.y, 1 * _localLocation.z);
            }
            // A seat id matching none of the four constants gets the unmirrored base offset, the
            // same as seat 3.
            return _localLocation;
        }

        /// <summary>
        /// Same quadrant mirroring as the actor info position, with base (235,300). For example,
        /// seat 1 gives (-235,-300) and an unmatched id gives (235,300).
        /// </summary>
        public static Vector3 GetGunLocalPositionBySittingId(int sittingId)
        {
            Vector3 _localLocation = new Vector3(235, 300, 0);
            if (sittingId == CONFIG.SITTING_ID_1)
            {
                return new Vector3(-1 * _localLocation.x, -1 * _localLocation.y, 1 * _localLocation.z);
            }
            else if (sittingId == CONFIG.SITTING_ID_2)
            {
                return new Vector3(1 * _localLocation.x, -1 * _localLocation.y, 1 * _localLocation.z);
            }
            else if (sittingId == CONFIG.SITTING_ID_3)
            {
                return new Vector3(1 * _localLocation.x, 1 * _localLocation.y, 1 * _localLocation.z);
            }
            else if (sittingId == CONFIG.SITTING_ID_4)
            {
                return new Vector3(-1 * _localLocation.x, 1 * _localLocation.y, 1 * _localLocation.z);
            }
            return _localLocation;
        }

        /// <summary>
        /// Flips the actor info panel to match its seat's quadrant. Seat 1 keeps one, seat 2 flips
        /// x, seat 3 flips x and y, and seat 4 flips y. An unmatched id also gets one.
        /// </summary>
        public static Vector3 GetActorInfoLocalScaleBySittingId(int sittingId)
        {
            Vector3 _localScale = Vector3.one;
            if (sittingId == CONFIG.SITTING_ID_1)
            {
                return _localScale;
            }
            else if (sittingId == CONFIG.SITTING_ID_2)
            {
                return new Vector3(-1, 1, 1);
            }
            else if (sittingId == CONFIG.SITTING_ID_3)
            {
                return new Vector3(-1, -1, 1);
            }
            else if (sittingId == CONFIG.SITTING_ID_4)
            {
                return new Vector3(1, -1, 1);
            }
            return _localScale;
        }


        /// <summary>
        /// Fish types 1 to 17 map to prefab fields 0 to 16, one below the type. Types 101 and 102
        /// map to fields 17 and 18.
        /// </summary>
        public static GameObject GetFishPrefabByFishType(int fishType)
        {
            switch (fishType)
            {
                case 1:
                    return PrefabManager.FishPrefab0;
                case 2:
                    return PrefabManager.FishPrefab1;
                case 3:
                    return PrefabManager.FishPrefab2;
                case 4:
                    return PrefabManager.FishPrefab3;
                case 5:
                    return PrefabManager.FishPrefab4;
                case 6:
                    return PrefabManager.FishPrefab5;
                case 7:
                    return PrefabManager.FishPrefab6;
                case 8:
                    return PrefabManager.FishPrefab7;
                case 9:
                    return PrefabManager.FishPrefab8;
                case 10:
                    return PrefabManager.FishPrefab9;
                case 11:
                    return PrefabManager.FishPrefab10;
                case 12:
                    return PrefabManager.FishPrefab11;
                case 13:
                    return PrefabManager.FishPrefab12;
                case 14:
                    return PrefabManager.FishPrefab13;
                case 15:
                    return PrefabManager.FishPrefab14;
                case 16:
                    return PrefabManager.FishPrefab15;
                case 17:
                    return PrefabManager.FishPrefab16;
                case 101:
                    return PrefabManager.FishPrefab17;
                case 102:
                    return PrefabManager.FishPrefab18;
                // Unknown types fall back to the same prefab as type 1, so a bad type still spawns
                // a fish.
                default:
                    return PrefabManager.FishPrefab0;
            }
        }

        /// <summary>
        /// Each call returns a new array, so a caller may change it without affecting other calls.
        /// Types 1 to 17 and 101 get two entries; 102, 1000 and every unknown type get three. A
        /// caller reading a third entry must allow for the two-entry types.
        /// </summary>
        public static float[] BaseSpeedAnimationFish(int fishType)
        {
            switch (fishType)
            {
                case 1:
                    return new float[] { 150f, 150f };
                case 2:
                    return new float[] { 200f, 200f };
                case 3:
                    return new float[] { 250f, 250f };
                case 4:
                    return new float[] { 200f, 200f };
                case 5:
                    return new float[] { 200f, 200f };
                case 6:
                    return new float[] { 600f, 600f };
                case 7:
                    return new float[] { 200f, 200f };
                case 8:
                    return new float[] { 150f, 150f };
                case 9:
                    return new float[] { 100f, 100f };
                case 10:
                    return new float[] { 175f, 175f };
                case 11:
                    return new float[] { 150f, 150f };
                case 12:
                    return new float[] { 120f, 120f };
                case 13:
                    return new float[] { 150f, 150f };
                case 14:
                    return new float[] { 150f, 150f };
                case 15:
                    return new float[] { 120f, 120f };
                case 16:
                    return new float[] { 60f, 60f };
                case 17:
                    return new float[] { 50f, 50f };
                case 101:
                    return new float[] { 60f, 60f };
                case 102:
                    return new float[] { 90f, 90f, 90f };
                case 1000:
                    return new float[] { 40, 40, 40 };
                default:
                    return new float[] { 100f, 100f, 100f };
            }
        }

        /// <summary>
        /// Same array lengths per type as BaseSpeedAnimationFish. Every entry is 30 except the
        /// first entry for type 8, which is 15.
        /// </summary>
        public static float[] BaseSpeedAnimationFishDie(int fishType)
        {
            switch (fishType)
            {
                case 1:
                    return new float[] { 30f, 30f };
                case 2:
                    return new float[] { 30f, 30f };
                case 3:
                    return new float[] { 30f, 30f };
                case 4:
                    return new float[] { 30f, 30f };
                case 5:
                    return new float[] { 30f, 30f };
                case 6:
                    return new float[] { 30f, 30f };
                case 7:
                    return new float[] { 30f, 30f };
                case 8:
                    return new float[] { 15f, 30f };
                case 9:
                    return new float[] { 30f, 30f };
                case 10:
                    return new float[] { 30f, 30f };
                case 11:
                    return new float[] { 30f, 30f };
                case 12:
                    return new float[] { 30f, 30f };
                case 13:
                    return new float[] { 30f, 30f };
                case 14:
                    return new float[] { 30f, 30f };
                case 15:
                    return new float[] { 30f, 30f };
                case 16:
                    return new float[] { 30f, 30f };
                case 17:
                    return new float[] { 30f, 30f };
                case 101:
                    return new float[] { 30f, 30f };
                case 102:
                    return new float[] { 30f, 30f, 30f };
                case 1000:
                    return new float[] { 30, 30, 30 };
                default:
                    return new float[] { 30f, 30f, 30f };
            }
        }

        /// <summary>
        /// Returns a per-type local offset for the lock icon. Types without a case, and types 6, 7
        /// and 13, get the zero vector.
        /// </summary>
        public static Vector3 GetPositionLockIconByFishType(int fishType)
        {
            switch (fishType)
            {
                case 1:
                    return new Vector3(0f, 16f, 0);
                case 2:
                    return new Vector3(-1f, 10f, 0);
                case 3:
                    return new Vector3(7f, 16f, 0);
                case 4:
                    return new Vector3(7f, 16f, 0);
                case 5:
                    return new Vector3(7f, -4f, 0);
                case 6:
                    return new Vector3(0f, 0f, 0);
                case 7:
                    return new Vector3(0f, 0f, 0);
                case 8:
                    return new Vector3(-9f, -8f, 0);
                case 9:
                    return new Vector3(11f, 5f, 0);
                case 10:
                    return new Vector3(10f, 7f, 0);
                case 11:
                    return new Vector3(6f, 17f, 0);
                case 12:
                    return new Vector3(21f, 12f, 0);
                case 13:
                    return new Vector3(0f, 0f, 0);
                case 14:
                    return new Vector3(-8f, 18f, 0);
                case 15:
                    return new Vector3(0f, 55f, 0);
                case 16:
                    return new Vector3(-9f, 55f, 0);
                case 17:
                    return new Vector3(80f, -13f, 0);
                case 101:
                    return new Vector3(-30, 51, 0);
                case 102:
                    return new Vector3(0, 28, 0);
                case 1000:
                    return new Vector3(0,95,0);
                default:
                    return new Vector3(0f, 0f, 0);
            }
        }

        /// <summary>
        /// Uses prefab field 19, which is outside the range that GetFishPrefabByFishType maps to.
        /// </summary>
        public static GameObject GetFishJackpot()
        {
            return PrefabManager.FishPrefab19;
        }
    }
}
