using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using UnityEngine;

namespace CytaLor
{
    /// <summary>
    /// The fish game's helpers: money and name formats, the platform code, web-reply checks, room
    /// numbers, and seat positions on the screen.
    /// </summary>
    public static class AppUtils
    {
        static readonly string[] VipNames = { "Đá", "Đá", "Đồng", "Bạc", "Vàng", "Bạch Kim", "Bạch Kim", "Kim Cương", "Kim Cương", "Kim Cương" };

        public static void DebugLog(string log)
        {
            if (Config.isShowDebug)
            {
                Debug.Log(log);
            }
        }

        /// <summary>Digits grouped by dots: -1234567 is "-1.234.567".</summary>
        public static string formatMoney4(long money)
        {
            return Utils.NumberGroup(money);
        }

        /// <summary>Under a million grouped ("999.999 "), from a million in M with one tenth ("2,5M ").</summary>
        public static string formatMoneyInfo(long money)
        {
            return money < 1000000 ? formatMoney4(money) + " " : Abbreviate(money, 1000000, "M") + " ";
        }

        /// <summary>Under 10.000 as it is, then in K ("12,3K"), from a million in M.</summary>
        public static string formatMoneyEffect(long money)
        {
            if (money < 10000)
            {
                return money.ToString();
            }
            return money < 1000000 ? Abbreviate(money, 1000, "K") : Abbreviate(money, 1000000, "M");
        }

        static string Abbreviate(long money, long unit, string suffix)
        {
            long tenth = money % unit / (unit / 10);
            return money / unit + (tenth > 0 ? "," + tenth : string.Empty) + suffix;
        }

        /// <summary>A name of display_len characters or more shows its first 7 and "...".</summary>
        public static string formatUsername(string username, int display_len = 10)
        {
            return username.Length >= display_len ? username.Substring(0, 7) + "..." : username;
        }

        public static string GetVipName(int id)
        {
            return id >= 0 && id < VipNames.Length ? VipNames[id] : VipNames[0];
        }

        /// <summary>3 to 15 letters, digits or '_', starting with a letter.</summary>
        public static bool ValidateUsername(string username)
        {
            return Regex.IsMatch(username, "^[A-Za-z]\\w{2,14}$");
        }

        /// <summary>2 to 20 characters, no spaces.</summary>
        public static bool ValidatePassword(string content)
        {
            return Regex.IsMatch(content, "^\\S{2,20}$");
        }

        public static global::Common.Models.Message.SOURCEID GetCodePlatform()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return global::Common.Models.Message.SOURCEID.ANDROID;
                case RuntimePlatform.IPhonePlayer:
                    return global::Common.Models.Message.SOURCEID.IOS;
                case RuntimePlatform.WebGLPlayer:
                    return global::Common.Models.Message.SOURCEID.WEB;
                default:
                    return global::Common.Models.Message.SOURCEID.PC;
            }
        }

        /// <summary>The game data carries no lock per function, so every function is open.</summary>
        public static bool CheckFunction(FUNCTION_NAME function)
        {
            return true;
        }

        /// <summary>
        /// Whether a web reply can be used: no timeout, no transport error, and an HTTP 200 (or no
        /// status). Otherwise the error shows (unless showError is false) with the caller's command.
        /// </summary>
        public static bool CheckErrorFromServerAPI(ResponseData responseData, COMMAND_SERVER commandServer = COMMAND_SERVER.NONE, bool showError = true)
        {
            string error = null;
            if (responseData.isTimeOut || responseData.errorCode != 0)
            {
                error = "NOT_CONNECT_AUTHEN_SERVER";
            }
            else if (responseData.statusCodeFishingJoy != 200 && responseData.statusCodeFishingJoy != 0)
            {
                error = "ERROR_UNKNOW";
                try
                {
                    ResponseFishingJoy reply = JsonConvert.DeserializeObject<ResponseFishingJoy>(responseData.data);
                    if (reply != null && !string.IsNullOrEmpty(reply.Description))
                    {
                        error = reply.Description;
                    }
                }
                catch (JsonException)
                {
                }
            }
            if (error == null)
            {
                return true;
            }
            if (showError)
            {
                ScreenManager.getInst().ShowCommandPopup(error, commandServer);
            }
            return false;
        }

        /// <summary>"dd/MM/yyyy HH:mm:ss.ffff" of a time in milliseconds since DateTime.MinValue.</summary>
        public static string GetFormatTime(double formatTime)
        {
            return DateTime.MinValue.AddMilliseconds(formatTime).ToString("dd/MM/yyyy HH:mm:ss.ffff", System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string[] ConvertStringToArray2(string data, char separator)
        {
            return data.Split(separator);
        }

        /// <summary>A normal room's number (0, 1, 2) from its base money.</summary>
        public static int ConvertNumberRoomNormal(int multiBaseMoney)
        {
            return Math.Max(0, Array.IndexOf(Config.GetInstance().configSetting.baseMoneyArray, multiBaseMoney));
        }

        /// <summary>A battle room's number from its bet.</summary>
        public static int ConvertNumberRoomBattle(long money)
        {
            return Math.Max(0, Array.IndexOf(Config.GetInstance().configSetting.battleBetArray, (int)money));
        }

        /// <summary>The phrase of a normal room's name (NGU_SI, NGU_TUONG, NGU_THAN) from its base money.</summary>
        public static string ConvertNameNormalToMoney(int multiBaseMoney)
        {
            return ((TYPE_ROOM)(ConvertNumberRoomNormal(multiBaseMoney) + 1)).ToString();
        }

        /// <summary>A design position on this screen.</summary>
        public static Vector3 GetPositonFollowScale(float x, float y)
        {
            return new Vector3(x * Constant.scaleX, y * Constant.scaleY, 0);
        }

        /// <summary>Seat 1's position turned to the seat's side of the table.</summary>
        public static Vector2 GetPositionBySittingId(int sittingId, Vector2 position)
        {
            return Vector2.Scale(position, SeatDirection(sittingId));
        }

        /// <summary>A position seen from the player's seat: the table turns so the player sits at the bottom.</summary>
        public static Vector3 ReCalculatorPositionBySittingId(int sittingId, Vector3 position)
        {
            Vector2 direction = SeatDirection(sittingId);
            return new Vector3(position.x * direction.x, position.y * direction.y, position.z);
        }

        static Vector2 SeatDirection(int sittingId)
        {
            Config config = Config.GetInstance();
            ConfigSetting setting = config.configSetting;
            if (sittingId == setting.sitting_2_id)
            {
                return config.CONST_SITTINGID_2;
            }
            if (sittingId == setting.sitting_3_id)
            {
                return config.CONST_SITTINGID_3;
            }
            if (sittingId == setting.sitting_4_id)
            {
                return config.CONST_SITTINGID_4;
            }
            return config.CONST_SITTINGID_1;
        }
    }
}
