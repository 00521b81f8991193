/*
 * Holds the logged-in player's identity, level, avatar and two balances in one lazily created
 * instance. Login code fills it from a ClientAccountModel through SetupInfo or from an
 * AccountModel through SetUpInfo, and balance responses later update it through SetupMoney. Each
 * of these setup methods clamps negative balances to 0, and both account setups reset an avatar id
 * at or past the GameManager's avatar sprite count to 0.
 */
using UnityEngine;
using System;

namespace ObroTor
{
    /// <summary>
    /// Used to save Main Player in the game
    /// </summary>
    public class ObroTorMainPlayerInfo
    {
        // player id
        private long playerId;
        // username
        private string userName;
        private string nickName;
        // level
        private int currentLevel;
        // vip name
        private string vipName;

        /// <summary>
        /// Private so Instance is the only way to reach the object.
        /// </summary>
        private ObroTorMainPlayerInfo()
        {
        }

        private static ObroTorMainPlayerInfo _instance;

        #region Properties
    
    /// <summary>
    /// player Id
    /// </summary>
 	
        public long PlayerID
        {
            get { return playerId; }
        }
    /// <summary>
    /// username
    /// </summary>
 	
        public string UserName
        {
            get { return userName; }
        }
        public string NickName
        {
            get { return nickName; }
        }
    /// <summary>
    /// balance
    /// </summary>
 	
        public long OutGameBalance {
            // Public auto-properties: other code can write the balances directly, bypassing the
            // clamping done by the setup methods.
            get; set;
        }

        public long InGameBalance
        {
            get; set;
        }
    /// <summary>
    /// level
    /// </summary>
 	
        public int CurrentLevel
        {
            get { return currentLevel; }
        }
        public int AvatarId
        {
            get; set;
        }
    /// <summary>
    /// Vip name
    /// </summary>
 	
        public string VipName
        {
            get { return vipName; }
        }
        #endregion
        #region API
    /// <summary>
    /// Singleton
    /// </summary>
        public static ObroTorMainPlayerInfo Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ObroTorMainPlayerInfo();
                }

                return _instance;
            }
        }
        /// <summary>
        /// Setup info for Main player
        /// </summary>
        /// <param name="clientAccountModel"></param>
        public void SetupInfo(ClientAccountModel clientAccountModel)
        {
            playerId = clientAccountModel.playerId;
            nickName = clientAccountModel.nickName;
            userName = clientAccountModel.username;
            OutGameBalance = clientAccountModel.outGameBalance;
            if (OutGameBalance < 0)
            {
                OutGameBalance = 0;
            }
            InGameBalance = clientAccountModel.playerInGameBalance;
            if (InGameBalance < 0)
            {
                InGameBalance = 0;
            }
            // Example: with 5 avatar sprites, an id of 5 or 7 becomes 0 while 4 stays; the passed
            // model is changed as well, not only AvatarId.
            if (clientAccountModel.avatarId >= BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count)
            {
                clientAccountModel.avatarId = 0;
            }
            AvatarId = clientAccountModel.avatarId;
            currentLevel = clientAccountModel.currentLevel;
            // VipName is derived from the level, so the two stay in step only when set through
            // these setup methods.
            vipName = AppUtils.GetVipName(currentLevel);
        }

        /// <summary>
        /// Unlike SetupInfo this path sets no in-game balance, so InGameBalance keeps its previous
        /// value; the level comes from VipMemberType.
        /// </summary>
        public void SetUpInfo(AccountModel accountModel)
        {
            playerId = accountModel.AccountID;
            userName = accountModel.UserName;
            nickName = accountModel.NickName;
            OutGameBalance = accountModel.NormelorBalance;
            if (OutGameBalance <0)
            {
                OutGameBalance = 0;
            }
            currentLevel = accountModel.VipMemberType;
            vipName = AppUtils.GetVipName(accountModel.VipMemberType);
            if (accountModel.AvatarID >= BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count)
            {
                accountModel.AvatarID = 0;
            }
            AvatarId = accountModel.AvatarID;
        }
        public void SetName(string name)
        {
            // Both user name and nick name take the same value.
            userName = name;
            nickName = name;
        }
        /// <summary>
        /// outGameBalance defaults to 0, so a one-argument call also zeroes OutGameBalance.
        /// Example: SetupMoney(-5, 100) gives 0 and 100; SetupMoney(50) gives 50 and 0.
        /// </summary>
        public void SetupMoney(long inGameBalance, long outGameBalance = 0)
        {
            if (inGameBalance >= 0)
            {
                InGameBalance = inGameBalance;
            }
            else
            {
                InGameBalance = 0;
            }
            if (outGameBalance >= 0)
            {
                OutGameBalance = outGameBalance;
            }
            else
            {
                OutGameBalance = 0;
            }
        }
        #endregion
    }
}
