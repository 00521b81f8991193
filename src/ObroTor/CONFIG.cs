/*
 * Central store for fixed identifiers and shared settings used across the game code. Constants
 * hold the client source ids, the camera object names and the fish type codes. Mutable static
 * fields hold runtime values such as the config address, the version and the debug switch. The
 * seat and gun getters store nothing themselves: each one reads straight from the ConfigSetting
 * object, so that property must be assigned before any of them is used, or the read throws a
 * NullReferenceException.
 */
namespace ObroTor
{
    public static class CONFIG
    {
        /// <summary>
        /// A plain static field, so it stays 0 until code assigns it.
        /// </summary>
        public static int VERSION_CODE;
        /// <summary>
        /// Source code
        /// </summary>
        public const int SOURCE_ID_OTHERS = 0;
        /// <summary>
        /// Source ids run without gaps from 0 for others up to 7.
        /// </summary>
        public const int SOURCE_ID_WEB = 1;
        public const int SOURCE_ID_WAP = 2;
        public const int SOURCE_ID_IOS = 3;
        public const int SOURCE_ID_ANDROID = 4;
        public const int SOURCE_ID_WINPHONE = 5;
        public const int SOURCE_ID_PC = 6;
        public const int SOURCE_ID_OSX = 7;

        /// <summary>
        /// Defaults to MERCHANT.TIP and can be reassigned at runtime, because it is a static field
        /// and not a constant.
        /// </summary>
        public static MERCHANT Merchant = MERCHANT.TIP;

        // config url
        public static string CONFIG_URL;
        public static bool isShowDebug = false;


        /// <summary>
        /// Camera
        /// </summary>
        public const string BACKGROUND_CAMERA_NAME = "CameraBackground";
        public const string INGAME_CAMERA_NAME = "CameraInGame";
        public const string UI_CAMERA_NAME = "CameraUI";

        /// <summary>
        /// Regular fish types are numbered 1 to 17. For types 12 and 17, PathProperties replaces
        /// the path-following rotation with a fixed angle of 90 or -90 degrees.
        /// </summary>
        public const int FISH_TYPE_1 = 1;
        public const int FISH_TYPE_2 = 2;
        public const int FISH_TYPE_3 = 3;
        public const int FISH_TYPE_4 = 4;
        public const int FISH_TYPE_5 = 5;
        public const int FISH_TYPE_6 = 6;
        public const int FISH_TYPE_7 = 7;
        public const int FISH_TYPE_8 = 8;
        public const int FISH_TYPE_9 = 9;
        public const int FISH_TYPE_10 = 10;
        public const int FISH_TYPE_11 = 11;
        public const int FISH_TYPE_12 = 12;
        public const int FISH_TYPE_13 = 13;
        public const int FISH_TYPE_14 = 14;
        public const int FISH_TYPE_15 = 15;
        public const int FISH_TYPE_16 = 16;
        public const int FISH_TYPE_17 = 17;

        /// <summary>
        /// The special types 101, 102 and 1000 lie outside the range 1 to 17, so they cannot clash
        /// with a regular fish type.
        /// </summary>
        public const int ELECTRIC_FISH_TYPE = 101;
        public const int DOUBLE_FISH = 102;
        public const int JACKPOT_TYPE = 1000;
    
        /// <summary>
        /// Unlike the constants above, these are mutable statics, so their values can be changed
        /// while the game runs.
        /// </summary>
        public static int LIFE_TIME = 8;

		public static string KEY_SOUND = "soundTLN";
		public static string KEY_MUSIC = "musicTLN";

		public static int SPEED_REDUDANCY = 5;

		public static int TIMEOUT_LOADING = 15;

        /// <summary>
        /// Backing object for every SITTING_ID_* and GUN_ID_* getter below. It starts as null.
        /// </summary>
        public static ConfigSetting ConfigSetting { get; set; }

        /// <summary>
        /// The seat getters 1 to 4 read the matching ConfigSetting field on every access, so a
        /// newly assigned ConfigSetting takes effect at once.
        /// </summary>
        public static int SITTING_ID_1
        {
            get { return ConfigSetting.sitting_1_id; }
        }

        public static int SITTING_ID_2
        {
            get { return ConfigSetting.sitting_2_id; }
        }

        public static int SITTING_ID_3
        {
            get { return ConfigSetting.sitting_3_id; }
        }

        public static int SITTING_ID_4
        {
            get { return ConfigSetting.sitting_4_id; }
        }

        /// <summary>
        /// Gun ids 1 to 9 are returned as int, while the matching *_MONEY getters below return
        /// long.
        /// </summary>
        public static int GUN_ID_1
        {
            get { return ConfigSetting.gun_id_1; }
        }

        public static int GUN_ID_2
        {
            get { return ConfigSetting.gun_id_2; }
        }

        public static int GUN_ID_3
        {
            get { return ConfigSetting.gun_id_3; }
        }

        public static int GUN_ID_4
        {
            get { return ConfigSetting.gun_id_4; }
        }

        public static int GUN_ID_5
        {
            get { return ConfigSetting.gun_id_5; }
        }

        public static int GUN_ID_6
        {
            get { return ConfigSetting.gun_id_6; }
        }

        public static int GUN_ID_7
        {
            get { return ConfigSetting.gun_id_7; }
        }

        public static int GUN_ID_8
        {
            get { return ConfigSetting.gun_id_8; }
        }

        public static int GUN_ID_9
        {
            get { return ConfigSetting.gun_id_9; }
        }

        /// <summary>
        /// Each GUN_ID_n_MONEY pairs with GUN_ID_n by its number and also reads live from
        /// ConfigSetting.
        /// </summary>
        public static long GUN_ID_1_MONEY
        {
            get { return ConfigSetting.gun_id_1_money; }
        }

        public static long GUN_ID_2_MONEY
        {
            get { return ConfigSetting.gun_id_2_money; }
        }

        public static long GUN_ID_3_MONEY
        {
            get { return ConfigSetting.gun_id_3_money; }
        }

        public static long GUN_ID_4_MONEY
        {
            get { return ConfigSetting.gun_id_4_money; }
        }

        public static long GUN_ID_5_MONEY
        {
            get { return ConfigSetting.gun_id_5_money; }
        }

        public static long GUN_ID_6_MONEY
        {
            get { return ConfigSetting.gun_id_6_money; }
        }

        public static long GUN_ID_7_MONEY
        {
            get { return ConfigSetting.gun_id_7_money; }
        }

        public static long GUN_ID_8_MONEY
        {
            get { return ConfigSetting.gun_id_8_money; }
        }

        public static long GUN_ID_9_MONEY
        {
            get { return ConfigSetting.gun_id_9_money; }
        }
    }
}
