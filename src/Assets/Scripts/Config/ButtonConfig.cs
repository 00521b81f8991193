/*
 * Provides the default enabled state of each HUD button: GetDefault builds a fresh ButtonConfig
 * whose dictionary maps each ButtonHud.EButton value, cast to int, to whether that button is on.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Config
{
    public class ButtonConfig
    {
        public Dictionary<int, bool> EnableButton;
        public static ButtonConfig GetDefault()
        {
            var ButtonConfig = new ButtonConfig();
            // Every listed button is enabled except InTaiXiu. A button left out has no key, so
            // reading it with the indexer throws KeyNotFoundException, and listing one enum value
            // twice throws ArgumentException when the initializer calls Add.
            ButtonConfig.EnableButton = new Dictionary<int, bool>
            {
                {(int)ButtonHud.EButton.Home,true},
                {(int)ButtonHud.EButton.Event,true},
                {(int)ButtonHud.EButton.Inbox,true},
                {(int)ButtonHud.EButton.Leaderboard,true},
                {(int)ButtonHud.EButton.Rule,true},                
                {(int)ButtonHud.EButton.InHome,true},
                {(int)ButtonHud.EButton.InNapRut,true},
                {(int)ButtonHud.EButton.InDaiLy,true},
                {(int)ButtonHud.EButton.InChuyenDiem,true},
                {(int)ButtonHud.EButton.InMarket,true},
                {(int)ButtonHud.EButton.InSoiCau,true},
                {(int)ButtonHud.EButton.InBaiCao,true},
                {(int)ButtonHud.EButton.InLieng,true},
                {(int)ButtonHud.EButton.InXito,true},
                {(int)ButtonHud.EButton.InMini,true},
                {(int)ButtonHud.EButton.InSlot,true},
                {(int)ButtonHud.EButton.InTaiXiu,false},
            };
            return ButtonConfig;
        }
    }
}
