/*
 * A gun-selection button: on Start it shows the configured price for its gun slot, and on click it
 * asks the in-game controller to switch to that slot. The price is read only once, so config
 * changes made after Start do not appear until the object starts again.
 */
namespace CytaLor
{
    using UnityEngine;
    using UnityEngine.UI;

    public class BtnGunControl : MonoBehaviour
    { 
        /// <summary>
        /// Slot numbers 1 to 7 read gun_id_N_money and 8 reads the special gun's price. Any other
        /// value leaves the displayed price at 0.
        /// </summary>
        public int gun;
        public InGameControl inGameControl;
        public Text gunText;

        void Start()
        {
            long price = 0;
            if (gun == 1)
            {
                price = Config.GetInstance().configSetting.gun_id_1_money;
            }
            if (gun == 2)
            {
                price = Config.GetInstance().configSetting.gun_id_2_money;
            }
            if (gun == 3)
            {
                price = Config.GetInstance().configSetting.gun_id_3_money;
            }
            if (gun == 4)
            {
                price = Config.GetInstance().configSetting.gun_id_4_money;
            }
            if (gun == 5)
            {
                price = Config.GetInstance().configSetting.gun_id_5_money;
            }
            if (gun == 6)
            {
                price = Config.GetInstance().configSetting.gun_id_6_money;
            }
            if (gun == 7)
            {
                price = Config.GetInstance().configSetting.gun_id_7_money;
            }
            if (gun == 8)
            {
                price = Config.GetInstance().configSetting.gun_id_special_money;
            }
            gunText.text = AppUtils.formatMoneyInfo(price);
        }

        public void ChangeGunSent()
        {
            inGameControl.SendRequestChangeTypeGun(gun);
        }
    }
}
