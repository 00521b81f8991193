/*
 * Drives one seat's shooter in an offline round. It keeps its own copy of the seat's property,
 * checks a per-gun cost against that seat's money, spawns pooled bullets into OfflineLogic's
 * shared list and charges for mouse, keyboard and auto shots. Update's auto-fire uses a configured
 * interval for a non-boot seat and a random interval for a boot seat. Each auto shot aims at the
 * first fish inside the canvas. The main player's money lives in OfflineMainPlayerInfo and is read
 * and written there. ResetInfo clears the state so the component can serve another seat.
 */
using UnityEngine;

namespace CytaLor
{
    public class OfflineActor : MonoBehaviour
    {
        /// <summary>
        /// SetupProperty replaces this with a new ActorProperty, so later gun and money changes
        /// apply to that object and not the caller's. It is null after ResetInfo.
        /// </summary>
        public ActorProperty property;
        public ActorView actorView;
        public GameObject bulletPack;
        public RectTransform trans;
        /// <summary>
        /// SetupProperty turns this on for boot seats. Update pairs it with property.isBoot to
        /// choose the timer.
        /// </summary>
        public bool isAutoShooting;
        public Vector2 vectorDirection;
        public bool isReChangePosititionBySittingId;
        float timeCount = 0;
        float timeCountAI = 0;
        /// <summary>
        /// Starts at 0, so a boot seat fires on its first Update and then waits a freshly drawn
        /// random delay.
        /// </summary>
        float timeAIShooting = 0;

        public void SetupProperty(ActorProperty property)
        {
            // The copy always gets VIEWER_TYPE.NONE, whatever the source held.
            this.property = new ActorProperty(property.actorName, property.nickName, property.money, property.battleMoney,
                        property.peerId, property.sittingId,
                        property.currentGunID, property.currentLevel, property.currentExp, property.vipPoint,
                           property.avatarID, property.earnedBattleMoney, property.isBoot, VIEWER_TYPE.NONE);

            // Here property is the parameter, which hides the field, though both carry the same
            // isBoot value.
            if (property.isBoot)
            {
                isAutoShooting = true;
            }
        }

        public void SetupInfoView(InfoActorView infoActorView)
        {
            if (infoActorView != null)
            {
                actorView.infoActorView = infoActorView;
                actorView.infoActorView.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// The target is a world-space point. The bullet gets a slope and two direction signs
        /// instead of a vector.
        /// </summary>
        void CreateBulletObject(Vector3 mousePosion)
        {
            float positionMouseX = mousePosion.x;
            float positionMouseY = mousePosion.y;
            float positionPlayerX = 0;
            float positionPlayerY = 0;

            positionPlayerX = trans.position.x;
            positionPlayerY = trans.position.y;
            SetAudioByGunId();

            int directionX = 1;
            int directionY = 1;

            // Absolute slope |dy|/|dx| after Converter scaling. For example, scaled dy 3 and dx 4
            // give 0.75. The signs are kept separately below.
            float resultAngle = Mathf.Abs(Converter.ConvertFollowScaleY(positionMouseY - positionPlayerY)) / Mathf.Abs(Converter.ConvertFollowScaleX(positionMouseX - positionPlayerX));

            // A target level with the player counts as positive on that axis.
            if (positionMouseY < positionPlayerY)
            {
                directionY = -1;
            }
            else
            {
                directionY = 1;
            }
            if (positionMouseX < positionPlayerX)
            {
                directionX = -1;
            }
            else
            {
                directionX = 1;
            }

            // The bullet spawns at the actor's local position under bulletPack and is listed in
            // OfflineLogic before Init. It gets an empty bullet id and the seat's boot flag.
            var obj = ObjectPool.Spawn(PrefabsControl.Instance.bulletOffline, bulletPack.transform, trans.localPosition);
            OfflineLogic.instance.listBullet.Add(obj.GetComponent<OfflineBullet>());
            obj.GetComponent<OfflineBullet>().Init((int)property.peerId, property.currentGunID, resultAngle, directionX, directionY, (long)OfflineLogic.instance.inGameControl.GetCurrentTimeClient(), string.Empty, property.isBoot);
            actorView.PlayTweenScaleGun();
            // Charging happens after the spawn. Callers must check IsEnoughtMoney first.
            OfflineLogic.instance.SubtractMoneyShooting(property);
        }

        /// <summary>
        /// Replays a recorded bullet with the bullet prefab and its Bullet component: owner -1, the
        /// recorded id and create time, and boot flag false. It deducts no money and sets the gun's
        /// look direction from the velocity.
        /// </summary>
        public void CreateBulletObject(OfflineBulletInfo info)
        {
            SetAudioByGunId();
            // Runs before the velocity is read, so the signs and slope below use the changed
            // direction.
            info.ChangeDirection();
            var obj = ObjectPool.Spawn(PrefabsControl.Instance.bullet, bulletPack.transform, trans.localPosition);
            OfflineLogic.instance.listBullet.Add(obj.GetComponent<OfflineBullet>());

            // Zero velocity counts as negative here, while the mouse overload treats a level
            // target as positive.
            int directionX = (info.velocityX > 0) ? 1 : -1;
            int directionY = (info.velocityY > 0) ? 1 : -1;
            float resultAngle = Mathf.Abs(info.velocityY / info.velocityX);

            obj.GetComponent<Bullet>().Init(-1, property.currentGunID, resultAngle, directionX, directionY, (long)info.GetCreateTime(), info.bulletId, false);
            Vector2 direction = new Vector2(info.velocityX, info.velocityY).normalized;
            actorView.GunLookAt(direction);
            actorView.PlayTweenScaleGun();
        }

        /// <summary>
        /// The gun is aimed at the cursor before the screen position is converted to world space
        /// and fired at.
        /// </summary>
        public void Shot()
        {
            if (IsEnoughtMoney(GetMoney()))
            {
                actorView.GunLookAt();
                CreateBulletObject(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }

        /// <summary>
        /// Fires toward the gun barrel's world position, so the shot follows the gun's current
        /// rotation.
        /// </summary>
        public void ShotKeyBoard()
        {
            if (IsEnoughtMoney(GetMoney()))
            {
                CreateBulletObject(actorView.gunBarrel.transform.position);
            }
        }

        /// <summary>
        /// Cost by gun id: 1→500, 2→1000, 3→1500, 4→2500, 5→5000, 6→7500, 7→10000. Any other id,
        /// such as 8, costs 0. For example, gun 4 with 2000 money returns false.
        /// </summary>
        public bool IsEnoughtMoney(long money)
        {
            long moneyToNeed = 0;
            if (property.currentGunID == 1)
            {
                moneyToNeed = 500;
            }
            else if (property.currentGunID == 2)
            {
                moneyToNeed = 1000;
            }
            else if (property.currentGunID == 3)
            {
                moneyToNeed = 1500;
            }
            else if (property.currentGunID == 4)
            {
                moneyToNeed = 2500;
            }
            else if (property.currentGunID == 5)
            {
                moneyToNeed = 5000;
            }
            else if (property.currentGunID == 6)
            {
                moneyToNeed = 7500;
            }
            else if (property.currentGunID == 7)
            {
                moneyToNeed = 10000;
            }

            if (moneyToNeed <= money)
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// Scans listFish in order and fires one bullet at the first fish whose local position is
        /// within half the canvas width and height of the centre. It does nothing when money is
        /// short, the list is null or empty, or no fish is in range.
        /// </summary>
        public void CreateBulletAuto(long money)
        {
            if (IsEnoughtMoney(money))
            {
                var fishs = OfflineLogic.instance.listFish;
                if (fishs != null && fishs.Count > 0)
                {
                    for (int i = 0; i < fishs.Count; i++)
                    {
                        float positionFishX = 0; float positionFishY = 0;
                        positionFishX = fishs[i].rectTransform.localPosition.x;
                        positionFishY = fishs[i].rectTransform.localPosition.y;

                        if (positionFishX >= -Constant.canvasWidth / 2 && positionFishX <= Constant.canvasWidth / 2 && positionFishY >= -Constant.canvasHeight / 2 && positionFishY <= Constant.canvasHeight / 2)
                        {
                            Vector3 targetPostion = fishs[i].rectTransform.position;
                            Vector3 direction = (targetPostion - trans.position).normalized;

                            // With Vector3.forward as the look axis, the rotation stays in the
                            // screen plane and turns the actor's up axis toward the fish.
                            transform.rotation = Quaternion.LookRotation(Vector3.forward, direction);
                            CreateBulletObject(targetPostion);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gun 8 plays the free change-gun sound. All other ids play the normal one.
        /// </summary>
        public void ChangeGunType(int gunId)
        {
            property.currentGunID = gunId;
            actorView.ChangeGunImageOffline(gunId);
            if (gunId != 8)
            {
                AudioManager.getInst().PlayChangeGunAudio();
            }
            else
            {
                AudioManager.getInst().PlayChangeGunAudioFree();
            }
        }

        void Update()
        {
            if (isAutoShooting && !property.isBoot)
            {
                timeCount += Time.deltaTime;
                // AutoShootingVelocity is read as milliseconds. For example, 250 fires every 0.25
                // s while money allows.
                if (timeCount >= FishHunterApiConfig.Instance.gameData.gameParameter.AutoShootingVelocity / 1000f)
                {
                    timeCount = 0;
                    CreateBulletAuto(GetMoney());
                }
            }

            //Ban cua Ai
            if (isAutoShooting && property.isBoot)
            {
                timeCountAI += Time.deltaTime;
                if (timeCountAI >= timeAIShooting)
                {
                    timeCountAI = 0;
                    CreateBulletAuto(GetMoney());
                    // The next delay is drawn between the configured minimum and maximum. Those
                    // are multiplied by 1000 for Random.Range and divided back to seconds.
                    timeAIShooting = UnityEngine.Random.Range(Config.GetInstance().MIN_TIME_AI_SHOOTING_OFF * 1000, Config.GetInstance().MAX_TIME_AI_SHOOTING_OFF * 1000) / 1000f;
                }
            }
        }

        public long GetMoney()
        {
            // The main player's balance is kept in OfflineMainPlayerInfo, so it is read from
            // there. Other seats use their own property.
            if (OfflineMainPlayerInfo._instance.actor.property.peerId == property.peerId)
            {
                return OfflineMainPlayerInfo._instance.money;
            }
            else
            {
                return property.money;
            }
        }

        /// <summary>
        /// The argument is a delta added to the property balance. For the main player, the new
        /// total is also copied into OfflineMainPlayerInfo before the label refreshes.
        /// </summary>
        public void SetMoney(long money)
        {
            if (property.peerId == OfflineMainPlayerInfo._instance.id)
            {
                property.money += money;
                OfflineMainPlayerInfo._instance.money = property.money;
            }
            else
            {
                property.money += money;
            }
            actorView.UpdateMoneyView(property.money);
        }

        /// <summary>
        /// Calling ChangeGunType with the current gun refreshes the gun image and also plays a
        /// change-gun sound.
        /// </summary>
        public void UpdateInfoActor(long money, bool isMe)
        {
            actorView.UpdateMoneyView(money);
            actorView.infoActorView.UpdateNamePlayer(property.nickName);
            ChangeGunType(property.currentGunID);
        }

        /// <summary>
        /// Update tests isAutoShooting first, so clearing it stops Update from reading the nulled
        /// property. infoActorView must still be set here, because it is hidden before being
        /// detached.
        /// </summary>
        public void ResetInfo()
        {
            isAutoShooting = false;
            timeCount = 0;
            timeCountAI = 0;
            timeAIShooting = 0;
            property = null;
            vectorDirection = Vector2.zero;
            isReChangePosititionBySittingId = false;
            actorView.infoActorView.gameObject.SetActive(false);
            actorView.fireGun.Hide();
            actorView.infoActorView = null;
            actorView.animationChangeGun.Reset();
        }

        /// <summary>
        /// Shot sound by gun: ids 1–2 share one clip, 3–4 another, 5–7 a third, and every other id,
        /// including 8, plays the last.
        /// </summary>
        void SetAudioByGunId()
        {
            if (property.currentGunID == 1)
            {
                AudioManager.getInst().PlayGunShootAudio123();
            }
            else if (property.currentGunID == 2)
            {
                AudioManager.getInst().PlayGunShootAudio123();
            }
            else if (property.currentGunID == 3)
            {
                AudioManager.getInst().PlayGunShootAudio456();
            }
            else if (property.currentGunID == 4)
            {
                AudioManager.getInst().PlayGunShootAudio456();
            }
            else if (property.currentGunID == 5)
            {
                AudioManager.getInst().PlayGunShootAudio7();
            }
            else if (property.currentGunID == 6)
            {
                AudioManager.getInst().PlayGunShootAudio7();
            }
            else if (property.currentGunID == 7)
            {
                AudioManager.getInst().PlayGunShootAudio7();
            }
            else
            {
                AudioManager.getInst().PlayGunShootAudio8();
            }
        }

        public void GunLookAt()
        {
            actorView.GunLookAt();
        }
    }
}
