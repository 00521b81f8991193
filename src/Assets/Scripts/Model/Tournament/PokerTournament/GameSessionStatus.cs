/*
 * Session states from Waiting at zero to Canceled at four; unset reads as Waiting.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament {

    public enum GameSessionStatus {

        Waiting = 0,
        Playing = 1,
        Paused = 2,
        Finished = 3,
        Canceled = 4
    }
}
