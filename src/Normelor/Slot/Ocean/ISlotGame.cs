/*
 * Declares the callbacks that a Unity script invokes on an Ocean slot game: join, spin and bonus
 * results, jackpot, account info and messages.
 */
namespace Normelor.Slot.Ocean
{
    /// <summary>
    /// Unity script call this function
    /// </summary>
    public interface ISlotGame
    {
        void JoinGame(GamePlayer game);
        void ResultSpin(GamePlayer game);
        void ResultBonusGame(BonusGameData data);
        void UpdateJackpot(long data);
        void UpdateSlotAccountInfo(SlotAccountInfo info);
        /// <summary>
        /// Arguments run message, timeout, id here, while Dancing takes id first.
        /// </summary>
        void Message(string message, int timeout, int id);
    }
}
