/*
 * Comma-separated text formats for client messages. BulletInfo and FishCollissionData turn their
 * fields into strings, writing floats with the invariant culture. BulletInfo can also be parsed
 * back by BULLET_INFO_INDEX positions, and it converts its creation time and direction on request.
 */
using System.Globalization;
using System;
using UnityEngine;

namespace CytaLor
{
    #region Client send
    public class BulletInfo
    {
        public int sittingId;
        public float velocityX, velocityY;
        public int gunId;
        public string bulletId;

        public string createTimeString;
        private double timeCreated;

        private long money;

        public BulletInfo() { }

        public BulletInfo(int sittingId, float velocityX, float velocityY, int gunId, string bulletId)
        {
            this.sittingId = sittingId;
            this.velocityX = velocityX;
            this.velocityY = velocityY;
            this.gunId = gunId;
            this.bulletId = bulletId;
        }

        /// <summary>
        /// Fields must appear in the order GetInfoStringJson writes them. Floats are parsed with
        /// the invariant culture, so the decimal separator is '.'. timeCreated is set only by
        /// SetCreateTime.
        /// </summary>
        public BulletInfo(string bulletInfoData)
        {
            string[] bulletInfo = AppUtils.ConvertStringToArray2(bulletInfoData, ',');
            this.sittingId = int.Parse(bulletInfo[(int)BULLET_INFO_INDEX.SITTING_ID]);
            this.velocityX = float.Parse(bulletInfo[(int)BULLET_INFO_INDEX.VELOCITY_X], CultureInfo.InvariantCulture);
            this.velocityY = float.Parse(bulletInfo[(int)BULLET_INFO_INDEX.VELOCITY_Y], CultureInfo.InvariantCulture);
            this.gunId = int.Parse(bulletInfo[(int)BULLET_INFO_INDEX.GUN_ID]);
            this.bulletId = bulletInfo[(int)BULLET_INFO_INDEX.BULLET_ID];
            this.createTimeString = bulletInfo[(int)BULLET_INFO_INDEX.TIME_CREATE];
        }

        /// <summary>
        /// Takes a fresh server time on every call, so two calls can produce different strings. For
        /// example, seat 1, velocity (0.5, −0.25), gun 3 and bullet "b1" give "1,0.5,-0.25,3,b1,"
        /// followed by the time.
        /// </summary>
        public string GetInfoStringJson()
        {
            createTimeString = AppUtils.GetFormatTime(GameControl.getInst().GetCurrentTimeServer());

            string resultString = sittingId.ToString() + "," +
                                    velocityX.ToString(CultureInfo.InvariantCulture) + "," +
                                    velocityY.ToString(CultureInfo.InvariantCulture) + "," +
                                    gunId.ToString() + "," +
                                    bulletId + "," +
                                    createTimeString;
            return resultString;
        }

        public double GetCreateTime()
        {
            return timeCreated;
        }

        public long GetMoney()
        {
            return money;
        }

        public void SetMoney(long money)
        {
            this.money = money;
        }

        /// <summary>
        /// Accepts only the exact day/month/year format with four fraction digits and throws
        /// FormatException otherwise. The result is milliseconds since DateTime.MinValue.
        /// </summary>
        public void SetCreateTime(string createTime)
        {
            DateTime currentDate = DateTime.ParseExact(createTime, "dd/MM/yyyy HH:mm:ss.ffff", CultureInfo.InvariantCulture);
            timeCreated = (currentDate - DateTime.MinValue).TotalMilliseconds;
        }

        /// <summary>
        /// Multiplies each velocity component by the actor's direction, or by the default vector
        /// while no actor is set.
        /// </summary>
        public void ChangeDirection()
        {
            this.velocityX *= MainPlayerInfo._instance.GetActorDirection().x;
            this.velocityY *= MainPlayerInfo._instance.GetActorDirection().y;
        }
    }

    public class FishCollissionData
    {
        public int fishId;
        public int gunType;
        public string bulletId;

        public FishCollissionData() { }

        public FishCollissionData(int fishId, int gunType, string bulletId)
        {
            this.fishId = fishId;
            this.gunType = gunType;
            this.bulletId = bulletId;
        }

        /// <summary>
        /// Writes "fishId,gunType,bulletId"; for example, 12, 3 and "b1" give "12,3,b1".
        /// </summary>
        public string GetInfoStringJson()
        {
            string resultString = fishId.ToString() + "," +
                                    gunType.ToString() + "," +
                                    bulletId;

            return resultString;
        }
    }
    #endregion
}
