/*
 * End is zero here, unlike RoomStatus, where Continue is zero instead.
 */
using UnityEngine;

namespace Assets.Scripts.Model.Tournament {
    public enum PlayerStatus {
        End = 0,
        Continue = 1,
        Cancel = 2
    }
}
