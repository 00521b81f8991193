using System.Collections.Generic;

namespace CytaLor
{
    /// <summary>The outcome of a web call: the body, or an error code, or a timeout.</summary>
    public class ResponseData
    {
        public string data;
        public int errorCode;
        public int statusCodeFishingJoy;
        public bool isTimeOut;
    }

    /// <summary>
    /// The room and gun settings the fish server sends at login (key 8): the second fish game's
    /// settings and the special gun of the special turn.
    /// </summary>
    public class ConfigSetting : ObroTor.ConfigSetting
    {
        public int gun_id_special;
        public long gun_id_special_money;
    }

    /// <summary>The game's data from the web: speeds, exchange ratios, gun and fish multipliers, prizes.</summary>
    public class GameData
    {
        public GameParameter gameParameter;
        public int[] fishMultiMoney;
        public long gun_id_1_money;
        public long gun_id_2_money;
        public long gun_id_3_money;
        public long gun_id_4_money;
        public long gun_id_5_money;
        public long gun_id_6_money;
        public long gun_id_7_money;
        public long gun_id_8_money;
        public int MaskFishMulti;
        public LockFunction LockFunction;
        public List<Prize> ListPrizes = new List<Prize>();
        /// <summary>The fish paths (a PathConfig as JSON).</summary>
        public string FishPath;
    }

    public class GameParameter
    {
        public float BulletVelocity;
        public float NormalShootingVelocity;
        public float AutoShootingVelocity;
        public float NormelorToGemRatio;
        public float GemToNormelorRatio;
    }

    public class LockFunction
    {
        public bool IsOpenVerifyCaptcha;
        public bool IsOpenTreasure;
    }

    public class Prize
    {
        public int RoomID;
        public int PrizeID;
        public long PrizeValue;
    }

    public class UserAuthDetail
    {
        public int error;
        public long GemBalance;
    }

    public class IpServerResponse
    {
        public string Ip;
    }

    public class HistoryModel
    {
        public string Action_time;
        public string Game_type;
        public string Amount;
        public string Description;
    }

    public class PlayerBalanceModel
    {
        public long ErrorCode;
        public long Balance;
        public long BalanceNormelor;
    }

    public class ResponseValidateCaptCha
    {
        public bool status;
        public string Description;
    }

    public class ResponseFishingJoy
    {
        public long ErrorCode;
        public string Description;
    }

    public class JackPotModel
    {
        public int GameRoomID;
        public long JackpotFund;
    }

    public class HistoryTransaction
    {
        public string CreatedTime;
        public string Description;
        public long Amount;
        public long Balance;
    }

    /// <summary>Today's kills by fish type (key 1 is the first type).</summary>
    public class FishToday
    {
        public Dictionary<int, int> fishStore = new Dictionary<int, int>();
    }
}
