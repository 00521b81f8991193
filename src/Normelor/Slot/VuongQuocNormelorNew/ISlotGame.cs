namespace Normelor.Slot.VuongQuocNormelorNew
{
    /// <summary>
    /// Unity script call this function
    /// </summary>
    public interface ISlotGame
    {
        /// <summary>
        /// Parameter types come from the VuongQuocNormelor namespace, so implementers work with
        /// that game's data types.
        /// </summary>
        void JoinGame(Normelor.Slot.VuongQuocNormelor.GamePlayer game);
        void ResultSpin(Normelor.Slot.VuongQuocNormelor.GamePlayer game);
        void ResultBonusGame(Normelor.Slot.VuongQuocNormelor.BonusGameData data);
        /// <summary>
        /// The jackpot arrives as a bare long here, not as a data object.
        /// </summary>
        void UpdateJackpot(long data);
        void UpdateSlotAccountInfo(Normelor.Slot.VuongQuocNormelor.SlotAccountInfo info);
        /// <summary>
        /// Arguments run in the order message, timeout, id; the Dancing and Olympia interfaces put
        /// id first.
        /// </summary>
        void Message(string message, int timeout, int id);
    }
}
