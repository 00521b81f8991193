/*
 * Four suits valued thirteen apart, from BICH at zero to CO at 39.
 */
using UnityEngine;

namespace Assets.Scripts.Model.Tournament.PokerTournament {
    public enum Suite {

        BICH = 0,
        TEP = 13,
        RO = 26,
        CO = 39
    }
}
