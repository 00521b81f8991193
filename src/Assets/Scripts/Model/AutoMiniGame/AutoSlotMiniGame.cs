namespace Assets.Scripts.Model.AutoMiniGame
{
    /// <summary>A mini game's room, money and auto spin (on, and the spins left).</summary>
    public class AutoSlotMiniGame
    {
        public byte RoomId = 1;
        public int BetType = 1;
        public bool IsAutoSlot;
        public int AutoSpinTimes;
    }
}
