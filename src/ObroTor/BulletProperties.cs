/*
 * Holds one bullet's id, seat, velocity, gun type, creation time and optional locked fish. It is
 * built either from local input or from a comma-separated string received for another seat. The
 * local constructors aim from the gun at a point, scaling the configured bullet speed by the
 * direction's cosine and sine. GetInfoStringJson writes the same seven-field string that the
 * parsing constructor reads, passing the velocity through SlicePosition for the main actor's seat.
 */
using System;
using System.Globalization;
using UnityEngine;
namespace ObroTor
{
    public class BulletProperties
    {
        #region COMPONENT_PROPERTIES
        public string bulletId;
        public int sittingId;
        public float velocityX, velocityY;
        public int gunType;
        public string createTimeString;
        /// <summary>
        /// Set true by every constructor except the string-parsing one, which leaves it false, so
        /// only locally created bullets send hit requests.
        /// </summary>
        private bool isMainActor;
        #endregion
        public int fishIdTarget = -1;
        public BulletProperties()
        {
            isMainActor = true;
        }

        public BulletProperties(string bulletInfoData,int mainActorSittingId)
        {
            // Fields in order: seat, velocity x, velocity y, gun type, bullet id, creation time,
            // target fish id; the velocities use invariant culture and pass through SlicePosition
            // for the main actor's seat.
            string[] bulletSplits = bulletInfoData.Split(new char[] { ',' });
            sittingId = int.Parse(bulletSplits[0]);
            Vector2 targetPosition = SlicePosition.GetPositionSliceBySittingId(mainActorSittingId, new Vector2(float.Parse(bulletSplits[1], CultureInfo.InvariantCulture), float.Parse(bulletSplits[2], CultureInfo.InvariantCulture)));
            velocityX = targetPosition.x;
            velocityY = targetPosition.y;
            gunType = int.Parse(bulletSplits[3]);
            bulletId = bulletSplits[4];
            createTimeString = bulletSplits[5];
            fishIdTarget = int.Parse(bulletSplits[6]);
        }

        public BulletProperties(Actor actor)
        {
            // The id joins the seat number and the seconds since startup: seat 3 at 12.5 s gives
            // "312.5".
            bulletId = actor.ActorProperties.sittingId.ToString() + Time.realtimeSinceStartup.ToString(CultureInfo.InvariantCulture);
            gunType = actor.ActorProperties.currentGunID;
            sittingId = actor.ActorProperties.sittingId;
            Vector2 position = actor.gunUI.transform.position;
            Vector2 click = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Example: a gun at (0, 0) and a click at (3, 4) give distance 5, cos 0.6 and sin 0.8,
            // so a speed of 10 becomes velocity (6, 8).
            float distance = (click - position).magnitude;
            float cosAlfa = (click.x - position.x) / distance;
            float sinAlfa = (click.y - position.y) / distance;
            velocityX = Fishing2ApiConfig.Instance.gameData.GameParameter.BulletVelocity * cosAlfa;
            velocityY = Fishing2ApiConfig.Instance.gameData.GameParameter.BulletVelocity * sinAlfa;
            isMainActor = true;
        }

        public BulletProperties(Actor actor, Transform target,out Vector2 click)
        {
            FishMove fishMove = target.GetComponent<FishMove>();
            bulletId = actor.ActorProperties.sittingId.ToString() + Time.realtimeSinceStartup.ToString(CultureInfo.InvariantCulture);
            gunType = actor.ActorProperties.currentGunID;
            sittingId = actor.ActorProperties.sittingId;
            Vector2 position = actor.gunUI.transform.localPosition;
            // Flight time is the current local distance to the fish divided by bullet speed;
            // FishMove predicts where the fish will be after that time, and that point is both
            // aimed at and returned through click.
            float time = (target.localPosition - actor.gunUI.transform.localPosition).magnitude / Fishing2ApiConfig.Instance.gameData.GameParameter.BulletVelocity;
            click = fishMove.GuessPositionFish(time);
            float distance = (click - position).magnitude;
            float cosAlfa = (click.x - position.x) / distance;
            float sinAlfa = (click.y - position.y) / distance;
            velocityX = Fishing2ApiConfig.Instance.gameData.GameParameter.BulletVelocity * cosAlfa;
            velocityY = Fishing2ApiConfig.Instance.gameData.GameParameter.BulletVelocity * sinAlfa;
            isMainActor = true;
            // The fish is locked as target only when the actor has targeting turned on.
            if (actor.ActorProperties.isTurnTarget)
            {
                fishIdTarget = target.GetComponent<FishUI>().fishProperties.fishId;
            }
        }

        public BulletProperties(Actor actor, Vector2 target)
        {
            bulletId = actor.ActorProperties.sittingId.ToString() + Time.realtimeSinceStartup.ToString(CultureInfo.InvariantCulture);
            gunType = actor.ActorProperties.currentGunID;
            sittingId = actor.ActorProperties.sittingId;
            Vector2 position = actor.gunUI.transform.position;
            Vector2 click = target;
            float distance = (click - position).magnitude;
            float cosAlfa = (click.x - position.x) / distance;
            float sinAlfa = (click.y - position.y) / distance;
            velocityX = Fishing2ApiConfig.Instance.gameData.GameParameter.BulletVelocity * cosAlfa;
            velocityY = Fishing2ApiConfig.Instance.gameData.GameParameter.BulletVelocity * sinAlfa;
            isMainActor = true;
        }
        public bool IsMainActor { get => isMainActor; }

        public string GetInfoStringJson(int mainActorSittingId)
        {
            // Creation time is refreshed from server time on every call, so calling this changes
            // the field.
            createTimeString = AppUtils.GetFormatTime(SyncTimeControl.Instance.GetCurrentTimeServer());
            Vector2 targetPosition = SlicePosition.GetPositionSliceBySittingId(mainActorSittingId, new Vector2(velocityX, velocityY));
            string stringInfo = sittingId.ToString() + "," + targetPosition.x.ToString(CultureInfo.InvariantCulture) + "," + targetPosition.y.ToString(CultureInfo.InvariantCulture) + "," + gunType.ToString() + "," + bulletId + "," + createTimeString + "," + fishIdTarget.ToString();
            return stringInfo;
        }
    }
}
