/*
 * Holds the local player's account values and a link to their in-game actor, as a singleton
 * created on first use. The setters push new values to the top label and the actor when those
 * exist. The getters return fixed fallback values while no actor is set.
 */
using UnityEngine;

namespace CytaLor
{
    public class MainPlayerInfo
    {
        public int levelVip;
        public long id;

        public long gem;
        public long normelor;

        public int avatarId;
        public int currentLevel;
        public int currentExp;

        public string username = string.Empty;
        public string nickname = string.Empty;
        public string password;

        public Actor actor;
        public string jsonStr;

        private static MainPlayerInfo instance;
        /// <summary>
        /// Created on first read; the setter is empty, so assigning to it has no effect.
        /// </summary>
        public static MainPlayerInfo _instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MainPlayerInfo();
                }
                return instance;
            }
            private set { }
        }
        public void SetAvatar(int avatarId)
        {
            this.avatarId = avatarId;
            AvatarManager._instance.SetAvatar(avatarId);
        }
        /// <summary>
        /// Negative values are stored as 0; for example, −50 becomes 0. The actor's money follows
        /// only outside battle games.
        /// </summary>
        public void SetGemBalance(long newGemValue)
        {
            if (newGemValue < 0)
            {
                newGemValue = 0;
            }
            gem = newGemValue;

            if (ElementTopLabel.instance != null)
            {
                ElementTopLabel.instance.SetGem(newGemValue);
            }

            if (actor != null)
            {
                if(ScreenManager.getInst().inGamePanel.gameLogic.gameType != GAME_TYPE.BATTLE_GAME_TYPE)
                {
                    actor.SetMoney(gem);
                }
            }

        }
        public long GetNormelor()
        {
            return this.normelor;
        }
        public void SetNormelor(long normelor, bool isNotifyToServer = false)
        {
            this.normelor = normelor;
            if (ElementTopLabel.instance != null)
            {
                ElementTopLabel.instance.SetNormelor(normelor);
            }
        }

        /// <summary>
        /// Returns −1 while no actor is set.
        /// </summary>
        public long GetActorId()
        {
            if(actor != null)
            {
                return actor.property.peerId;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns 2 while no actor is set.
        /// </summary>
        public int GetActorSittingId()
        {
            if(actor != null)
            {
                return actor.property.sittingId;
            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// Falls back to CONST_SITTINGID_1; BulletInfo.ChangeDirection multiplies bullet velocity
        /// by this vector.
        /// </summary>
        public Vector2 GetActorDirection()
        {
            if(actor != null)
            {
                return actor.vectorDirection;
            }
            else
            {
                return Config.GetInstance().CONST_SITTINGID_1;
            }
        }

        public void SetShotInSpecial(bool isShot)
        {
            if(actor != null)
            {
                actor.isShotInSpecial = isShot;
            }
        }
    }
}
