using UnityEngine;

namespace Assets.Scripts.Model.Tournament {
    /// <summary>
    /// None is 0, so an unset status matches no game mode.
    /// </summary>
    public enum GameStatus {
        None = 0,
        Normal = 1,     //GamePlay thường
        FreeSpin = 2,   //FreeSpin
        Bonus = 3       //GamePlay Bonus
    }
}
