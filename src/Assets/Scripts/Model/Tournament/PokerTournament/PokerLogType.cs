/*
 * Log kinds numbered in play order, Dealer at one through the four betting rounds to Finish at
 * eight.
 */
namespace Assets.Scripts.Model.Tournament.PokerTournament {

    public enum PokerLogType {
        None = 0,
        Dealer = 1,
        DealPrivate = 2,
        ActionPreFlop = 3,
        ActionFlop = 4,
        ActionTurn = 5,
        ActionRiver = 6,
        Showdown = 7,
        Finish = 8

    }
}
