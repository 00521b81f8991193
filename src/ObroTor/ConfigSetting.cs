/*
 * Game configuration held as public fields with no behaviour: four seat ids, nine gun ids each
 * with a matching money field, timing values, several int arrays and an info string. Nothing here
 * validates values or ties the arrays to the guns.
 */
using UnityEngine;

namespace ObroTor
{
    public class ConfigSetting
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
        public int gun_id_8;
        public int gun_id_9;
        /// <summary>
        /// The digit in each gun_id_N_money name matches gun_id_N; only the naming links the two
        /// fields.
        /// </summary>
        public long gun_id_1_money;
        public long gun_id_2_money;
        public long gun_id_3_money;
        public long gun_id_4_money;
        public long gun_id_5_money;
        public long gun_id_6_money;
        public long gun_id_7_money;
        public long gun_id_8_money;
        public long gun_id_9_money;
        public int bulletTime;
        public int time_receive_gift;
        public int[] baseMoneyArray;
        public int[] battleBetArray;
        public int[] tempArray;
        public string configSettingInfo;
        public int[] fishMultiMoney;

    }
}
