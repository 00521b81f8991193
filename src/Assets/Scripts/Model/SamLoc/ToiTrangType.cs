/*
 * Kinds run from SanhRong at nine down to five; None is -1, so zero matches no member.
 */
using UnityEngine;

namespace Assets.Scripts.Model.SamLoc
{
    public enum ToiTrangType
    {
        SanhRong = 9,
        TuQuyHai = 8,
        HaiTuQuy = 7,
        MuoiLaDongMau = 6,
        NamDoiBatKy = 5,
        None = -1
    }
}
