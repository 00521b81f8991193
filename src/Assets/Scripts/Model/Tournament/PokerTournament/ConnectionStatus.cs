/*
 * Only two states, with no leaving state; Disconnected is zero and the default.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament {

    public enum ConnectionStatus {

        Disconnected = 0,
        Connected = 1
    }
}
