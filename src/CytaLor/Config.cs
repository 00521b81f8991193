using UnityEngine;

namespace CytaLor
{
    /// <summary>
    /// The fish game's settings: build switches and addresses (static), the layout and timing
    /// constants, and the room and gun settings the server sends at login.
    /// </summary>
    public class Config
    {
        public static bool isBuildBoot = false;
        public static bool isBuildBundle = false;
        public static bool isShowDebug = false;
        public static int Version_code;
        public static string CONFIG_URL;
        public static int Merchant = 1;
        public static float TARGET_WIDTH = 1280f;
        public static float TARGET_HEIGHT = 720f;

        private static Config instance;

        public ConfigSetting configSetting;

        public string KEY_SOUND = "KEY_SOUND";
        public string KEY_MUSIC = "KEY_MUSIC";

        /// <summary>Which way each seat faces: seats 1 and 2 at the bottom, 3 and 4 turned round at the top.</summary>
        public Vector2 CONST_SITTINGID_1 = new Vector2(1, 1);
        public Vector2 CONST_SITTINGID_2 = new Vector2(-1, 1);
        public Vector2 CONST_SITTINGID_3 = new Vector2(-1, -1);
        public Vector2 CONST_SITTINGID_4 = new Vector2(1, -1);
        /// <summary>Seat 1's gun and info box; the other seats mirror them by their direction.</summary>
        public Vector2 PLAYER_POSITION = new Vector2(-300, -330);
        public Vector2 INFOBOX_POSITION = new Vector2(-480, -320);

        public float LIST_INGAME_POS_X = 600;
        public float LIST_INGAME_POS_Y = 300;
        public float BTN_SHOP_INGAME_POS_X = 600;
        public float BTN_SHOP_INGAME_POS_Y = 220;
        public float BTN_SETTING_INGAME_POS_X = 600;
        public float BTN_SETTING_INGAME_POS_Y = 140;
        public float BTN_HELP_INGAME_POS_X = 600;
        public float BTN_HELP_INGAME_POS_Y = 60;
        public float BTN_BACK_INGAME_POS_X = -600;
        public float BTN_BACK_INGAME_POS_Y = 300;
        public float BTN_AUTO_INGAME_POS_X = 600;
        public float BTN_AUTO_INGAME_POS_Y = -20;
        public float GLOBAL_NOTIFY_POS_Y = 250;
        public float GLOBAL_NOTIFY_START_POS_X = 700;
        public float GLOBAL_NOTIFY_END_POS_X = -700;
        public float INGAME_NOTIFY_START_POS_X = 500;
        public float INGAME_NOTIFY_END_POS_X = -500;

        /// <summary>Seconds between two pings that resynchronise the server clock.</summary>
        public float DELTA_SYNC_TIME = 5f;
        public float TIME_FRAME_PER_SECOND = 0.08f;
        public float TIME_SCORE_EXIT = 1f;
        public float TIME_SCALE_SCORE = 0.3f;
        public float TIME_SCALE_GUN = 0.2f;
        public float TIME_PLAY_FISH_ANIMATION_DIE = 1f;
        public float TIMEOUT_INVITE = 10f;
        public float FISH_TIME_OUT = 3f;
        /// <summary>Seconds before a loading screen gives up.</summary>
        public float TIMEOUT_LOADING = 15f;
        public float MIN_TIME_AI_SHOOTING = 0.3f;
        public float MAX_TIME_AI_SHOOTING = 1f;
        public float MIN_TIME_AI_SHOOTING_OFF = 0.3f;
        public float MAX_TIME_AI_SHOOTING_OFF = 1f;

        /// <summary>The one Config; a setting passed in (the login's) replaces the room and gun settings.</summary>
        public static Config GetInstance(ConfigSetting configSetting = null)
        {
            if (instance == null)
            {
                instance = new Config();
            }
            if (configSetting != null)
            {
                instance.configSetting = configSetting;
            }
            return instance;
        }
    }
}
