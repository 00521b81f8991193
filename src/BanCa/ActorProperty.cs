/*
 * Holds the state of one actor in a room: identity, balances, seat, gun, level, experience, VIP
 * points and avatar. The constructor fills every field except status, which stays NONE until other
 * code assigns it.
 */
using System.Security.Cryptography;
using UnityEngine;




namespace CytaLor
{
public class ActorProperty
{


    /// <summary>
    /// Only this class can set the name, so it stays fixed after construction.
    /// </summary>
    public string actorName
    {
        get;
        private set;
    }

    public string nickName;
    public ACTOR_STATUS status = ACTOR_STATUS.NONE;
    public VIEWER_TYPE viewerType = VIEWER_TYPE.NONE;
    public long money = 0;
    public long battleMoney;
    public long peerId;
    public bool isBoot;
    public int sittingId;
    public int currentGunID = 0;
    public int currentLevel = 0;
    public int currentExp = 0;
    public int vipPoint = 0;
    public int avatarID = 0;
    public long earnedBattleMoney;


    /// <summary>
    /// The id argument is stored as peerId; isBoot defaults to false and viewerType to NONE when
    /// they are omitted.
    /// </summary>
    public ActorProperty(string actorName, string nickName, long money,long battleMoney, long id, int sittingId, int currentGunId, int currentLevel, int  currentExp,int vipPoint, int avatarID, long earnedBattleMoney
                         ,bool isBoot = false, VIEWER_TYPE viewerType = VIEWER_TYPE.NONE)
	{
		this.actorName = actorName;
        this.money = money;
        this.battleMoney = battleMoney;
        this.peerId = id;
		this.sittingId = sittingId;
		this.currentGunID = currentGunId;
		this.isBoot = isBoot;
		this.currentLevel = currentLevel;
		this.currentExp = currentExp;
        this.nickName = nickName;
        this.vipPoint = vipPoint;
        this.avatarID = avatarID;
        this.earnedBattleMoney = earnedBattleMoney;
        this.viewerType = viewerType;
    }
}
}
