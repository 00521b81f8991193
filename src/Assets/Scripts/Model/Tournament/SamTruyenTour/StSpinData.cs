using System.Collections.Generic;
using Assets.Scripts.Model.Tournament.HangvangTour;

namespace Assets.Scripts.Model.Tournament.SamTruyenTour
{
    /// <summary>
    /// A Sấm Truyền spin: the tournament spin with the St bonus steps, the bonus item that picks the
    /// multipliers, and the double-up (X2) state.
    /// </summary>
    public class StSpinData : SpinData
    {
        public new List<StBonusData> BonusData { get; set; }
        public int ItemBonus { get; set; }
        public StX2GameData X2Game { get; set; }
    }
}
