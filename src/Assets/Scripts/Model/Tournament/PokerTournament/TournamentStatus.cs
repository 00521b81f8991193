/*
 * Tournament states from Creating at zero to Canceled at five; unset reads as Creating.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament {

    public enum TournamentStatus {

        Creating = 0,
        Matched = 1,
        Playing = 2,
        Paused = 3,
        Finished = 4,
        Canceled = 5
    }
}
