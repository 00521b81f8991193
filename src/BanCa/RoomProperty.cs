/*
 * A plain data record for one room: its ids, money, join flag, game type, multiplier and status.
 */
using UnityEngine;

namespace CytaLor
{
public class RoomProperty{
    public string nameId;
    public long roomId;
    public long money;
    public bool isCanJoin;
    public int typeGame;
    public int multiBaseMoney;
    public ROOM_STATUS roomStatus;
}
}
