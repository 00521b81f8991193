/*
 * Continue is zero here, unlike PlayerStatus, where End is zero instead.
 */
using UnityEngine;

namespace Assets.Scripts.Model.Tournament {
    public enum RoomStatus {
        Continue = 0,
        End = 1,
        Cancel = 2
    }
}
