/*
 * None is -1 while TuQuyBa is zero, so an unset field reads as TuQuyBa, not None.
 */
using UnityEngine;

namespace Assets.Scripts.Model.TienLenMienNam
{
    public enum ToiTrangType
    {
        None = -1,
        TuQuyBa = 0,
        BaDoiThongChuaBaBich = 1,
        SanhRong = 2,
        NamDoiThong = 3,
        SauDoiBatKy = 4,
        TuQuyHai = 5
    }
}
