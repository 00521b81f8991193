/*
 * Declares the callbacks that a Unity script invokes on an Olympia slot game: join, spin,
 * accumulate, x2 and bonus results, plus jackpot, account info, messages and tickets.
 */
namespace Normelor.Slot.Olympia
{
    /// <summary>
    /// Unity script call this function
    /// </summary>
    public interface ISlotGame
    {
        void JoinGame(GamePlayer game);
        void ResultSpin(GamePlayer game);
        void ResultAccumulateGame(AccumulateGameData data);
        void ResultX2Game(X2GameData data);
        void ResultBonusGame(BonusGameData data);
        /// <summary>
        /// The jackpot arrives as a JackpotData object, where Ocean passes a plain long.
        /// </summary>
        void UpdateJackpot(JackpotData data);
        void UpdateSlotAccountInfo(SlotAccountInfo info);
        void Message(int id, string message, int timeout);
        void AccountTicket(AccountTicket[] data);
    }
}
