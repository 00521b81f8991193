namespace ObroTor {

    /// <summary>
    /// Room tiers run from 1 to 3, with NONE = 0 meaning no room.
    /// </summary>
    public enum ROOM_TYPE
    {
        NONE = 0,

        //--- PHÒNG NGỰ SĨ .
        NGU_SI = 1,

        //--- PHÒNG NGỰ TƯƠNG .
        NGU_TUONG = 2,

        //--- PHÒNG NGỰ THẦN .
        NGU_THAN = 3,
    }
}
