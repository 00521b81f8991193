namespace Assets.Scripts.Config
{
    /// <summary>
    /// The HUD buttons whose visibility ButtonConfig keys by number.
    /// </summary>
    public class ButtonHud
    {
        public enum EButton
        {
            Home,
            Event,
            Inbox,
            Leaderboard,
            Rule,
            InHome,
            InNapRut,
            InDaiLy,
            InChuyenDiem,
            InMarket,
            InSoiCau,
            InBaiCao,
            InLieng,
            InXito,
            InMini,
            InSlot,
            InTaiXiu
        }
    }
}
