/*
 * Holds client configuration and room data as raw fields, many of them numbers kept as strings,
 * and turns them into the typed ConfigSetting and RoomProperty models. Each conversion copies
 * integer fields directly and parses string fields with int.Parse or long.Parse. The strings must
 * therefore hold plain decimal numbers before a conversion is called.
 */
namespace CytaLor
{
    public class Client_ConfigModel
    {
        public int sitting_1_id;
        public int sitting_2_id;
        public int sitting_3_id;
        public int sitting_4_id;
        public int gun_id_1;
        public int gun_id_2;
        public int gun_id_3;
        public int gun_id_4;
        public int gun_id_5;
        public int gun_id_6;
        public int gun_id_7;
        public string string_gun_id_1_money;
        public string string_gun_id_2_money;
        public string string_gun_id_3_money;
        public string string_gun_id_4_money;
        public string string_gun_id_5_money;
        public string string_gun_id_6_money;
        public string string_gun_id_7_money;
        public int bulletTime;
        public int time_receive_gift;
        public int base_Room_Money1;
        public int base_Room_Money2;
        public int base_Room_Money3;
        public string stringBattle_Bet1;
        public string stringBattle_Bet2;
        public string stringBattle_Bet3;
        public string stringBattle_Bet4;
        public string stringBattle_Bet5;
        public string stringBaseRoom1;
        public string stringBaseRoom2;
        public string stringBaseRoom3;
        public string stringMultiFish1;
        public string stringMultiFish2;
        public string stringMultiFish3;
        public string stringMultiFish4;
        public string stringMultiFish5;
        public string stringMultiFish6;
        public string stringMultiFish7;
        public string stringMultiFish8;
        public string stringMultiFish9;
        public string stringMultiFish10;
        public string stringMultiFish11;
        public string stringMultiFish12;
        public string stringTime_receive_gift;

        /// <summary>
        /// Copies the seat ids, gun ids and bulletTime unchanged, then parses the battle-bet and
        /// base-room strings. All parsing runs before the arrays are assigned, so a null,
        /// non-numeric or out-of-range string throws and no ConfigSetting is returned.
        /// </summary>
        public ConfigSetting GetConfigSetting()
        {
            ConfigSetting configSetting = new ConfigSetting();
            configSetting.gun_id_1 = gun_id_1;
            configSetting.gun_id_2 = gun_id_2;
            configSetting.gun_id_3 = gun_id_3;
            configSetting.gun_id_4 = gun_id_4;
            configSetting.gun_id_5 = gun_id_5;
            configSetting.gun_id_6 = gun_id_6;
            configSetting.gun_id_7 = gun_id_7;

            configSetting.sitting_1_id = sitting_1_id;
            configSetting.sitting_2_id = sitting_2_id;
            configSetting.sitting_3_id = sitting_3_id;
            configSetting.sitting_4_id = sitting_4_id;
            configSetting.bulletTime = bulletTime;

            //Room
            int bet1 = int.Parse(stringBattle_Bet1);
            int bet2 = int.Parse(stringBattle_Bet2);
            int bet3 = int.Parse(stringBattle_Bet3);
            int bet4 = int.Parse(stringBattle_Bet4);
            int bet5 = int.Parse(stringBattle_Bet5);
            //Base room
            int baseRoom1 = int.Parse(stringBaseRoom1);
            int baseRoom2 = int.Parse(stringBaseRoom2);
            int baseRoom3 = int.Parse(stringBaseRoom3);

            // Array order follows the field suffix: with stringBaseRoom1..3 of "100", "500" and
            // "1000", baseMoneyArray becomes {100, 500, 1000}, and battleBetArray[0] comes from
            // stringBattle_Bet1.
            configSetting.baseMoneyArray = new int[] { baseRoom1, baseRoom2, baseRoom3 };
            configSetting.battleBetArray = new int[] { bet1, bet2, bet3, bet4, bet5 };

            return configSetting;
        }
    }

    /// <summary>
    /// Room data whose id and money are kept as strings; a new instance starts joinable with a
    /// base-money multiplier of 1.
    /// </summary>
    public class Client_RoomProperties
    {
        public string string_roomId;
        public string string_money { get; set; }
        public string nameId { get; private set; }

        public int typeGame;
        public bool isCanJoin = true;

        public int multiBaseMoney = 1;

        /// <summary>
        /// Copies nameId, isCanJoin and multiBaseMoney as they are and parses the id and money with
        /// long.Parse. For example, "250000" becomes 250000L, while a null or non-numeric string
        /// throws before any RoomProperty is returned.
        /// </summary>
        public RoomProperty GetRoomProperties()
        {
            RoomProperty roomProperty = new RoomProperty();
            roomProperty.nameId = nameId;
            roomProperty.isCanJoin = isCanJoin;
            roomProperty.multiBaseMoney = multiBaseMoney;
            roomProperty.roomId = long.Parse(string_roomId);
            roomProperty.money = long.Parse(string_money);
            return roomProperty;
        }
    }
}
