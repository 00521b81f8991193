namespace Normelor.Slot.Dancing
{
    /// <summary>
    /// Unity script call this function
    /// </summary>
    public interface ISlotGame
    {
        void JoinGame(GamePlayer game);
        void ResultSpin(GamePlayer game);
        /// <summary>
        /// This interface adds the accumulate game and AccountTicket members, which the Ocean
        /// interface lacks.
        /// </summary>
        void ResultAccumulateGame(AccumulateGame data);
        void ResultBonusGame(BonusGameData data);
        void UpdateJackpot(JackpotData data);
        void UpdateSlotAccountInfo(SlotAccountInfo info);
        /// <summary>
        /// Arguments run in the order id, message, timeout, unlike the Ocean and
        /// VuongQuocNormelorNew interfaces.
        /// </summary>
        void Message(int id, string message, int timeout);
        void AccountTicket(AccountTicket[] data);
    }
}
