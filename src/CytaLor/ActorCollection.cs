/*
 * Keeps the actors seated at the table as a List<Actor>, with lookups by peerId and by sittingId.
 * SetupPlayer spawns a pooled cannon at one of four seat slots for each incoming player. Until the
 * local player's actor exists, each call's rate is buffered in rateGuns; once it exists, every
 * actor not yet placed is moved relative to the local seat, bound to its info view, given its
 * progress rate and refreshed. RemoveActor resets an actor and returns it to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CytaLor
{
    public class ActorCollection : List<Actor>
    {
        /// <summary>
        /// Seat slot positions, rotations and sizes for slots 0 to 3, rebuilt by
        /// SetupArrayPlayerInfo.
        /// </summary>
        Vector3[] pos;
        Vector3[] rot;
        Vector3[] size;
        Vector3 sizeActor;
        /// <summary>
        /// Rates from SetupPlayer calls made before the local player's actor existed, kept in call
        /// order.
        /// </summary>
        List<float> rateGuns = new List<float>();
        /// <summary>
        /// Returns 0 when no actor has that peerId; otherwise the first match wins.
        /// </summary>
        public int GetSittingIdByPlayerId(long userID)
        {
            foreach (Actor actor in this)
            {
                if (actor.property.peerId == userID)
                {
                    return actor.property.sittingId;
                }
            }

            return 0;
        }

        /// <summary>
        /// Linear search that returns null when nobody matches.
        /// </summary>
        public Actor GetActorById(long id)
        {
            foreach (var actor in this)
            {
                if(actor.property.peerId == id)
                {
                    return actor;
                }
            }
            return null;
        }

        public Actor GetActorBySittingId(int id)
        {
            foreach (var actor in this)
            {
                if (actor.property.sittingId == id)
                {
                    return actor;
                }
            }
            return null;
        }

        public void RemoveActorById(long playerId)
        {
            // Unknown ids are ignored, and only the first match is removed. The actor object
            // itself is not reset or recycled here.
            int index = this.FindIndex((actor) => actor.property.peerId == playerId);
            if (index == -1)
                return;
            base.RemoveAt(index);
        }

        /// <summary>
        /// Clears only the flag; UI toggles are left as they are.
        /// </summary>
        public void StopShootingAllPlayer()
        {
            for (int i = 0; i < Count; i++)
            {
                base[i].isAutoShooting = false;
            }
        }

        public void SetupPlayer(ActorProperty property, float rateGun)
        {
            try
            {
                #region player
                if (property != null)
                {
                    // debug
                    if (property.sittingId == 11)
                        return;
                    // Configured seat ids map to slots 0 to 3. Any other seat id creates nothing
                    // but still goes on to the positioning step.
                    if (property.sittingId == Config.GetInstance().configSetting.sitting_1_id)
                    {
                        CreateObject(0, property);
                    }
                    else if (property.sittingId == Config.GetInstance().configSetting.sitting_2_id)
                    {
                        CreateObject(1, property);
                    }
                    else if (property.sittingId == Config.GetInstance().configSetting.sitting_3_id)
                    {
                        CreateObject(2, property);
                    }
                    else if (property.sittingId == Config.GetInstance().configSetting.sitting_4_id)
                    {
                        CreateObject(3, property);
                    }
                }
                

                // co them dieu kien nua la player ko rong de kiem tra khi thoat room van tinh rateGun
                if (MainPlayerInfo._instance.actor != null || property == null)
                {
                    for (int i = 0; i < this.Count; i++)
                    {
                        // Each actor is positioned only once; the flag stays set until ResetInfo
                        // clears it.
                        if (!base[i].isReChangePosititionBySittingId)
                        {
                            base[i].isReChangePosititionBySittingId = true;
                            base[i].transform.localPosition = AppUtils.ReCalculatorPositionBySittingId(
                                MainPlayerInfo._instance.GetActorSittingId(), base[i].transform.localPosition);


                            base[i].SetupInfoView(InGameUI.instance.GetInfoActorByActor(base[i]));

                            // Buffered rates line up with the actor list. If two players arrived
                            // before the local one, rateGuns holds r1 and r2, actors 0 and 1 get
                            // those, and the last actor gets this call's rateGun.
                            if (rateGuns.Count != 0)
                            {
                                if (i < this.Count - 1)
                                    base[i].actorView.UpdateProgress(rateGuns[i], base[i].property.peerId);
                                else
                                    base[i].actorView.UpdateProgress(rateGun, base[i].property.peerId);
                            }


                            // neu trong room k co ai reset ban dau cac thong so progress la 0 thi moi tinh rateGun
                            if (rateGuns.Count == 0)
                            {
                                // With nothing buffered, the last actor receives rateGun again on
                                // every pass of the loop.
                                base[this.Count - 1].actorView.UpdateProgress(rateGun, base[this.Count - 1].property.peerId);
                            }
                            long money = 0;
                            bool isMe = (base[i].property.peerId == MainPlayerInfo._instance.id);
                            if (isMe)
                            {
                                // The shot controller is bound to the local player's actor; in
                                // boot builds its auto toggle is also switched on.
                                InGameUI.instance.shotController.Init(base[i]);
                                if (Config.isBuildBoot)
                                {
                                    GameLogic.instance.inGameUI.clickAutoButton.isOn = true;
                                }
                            }
                            // Battle games show battleMoney; other game types show money.
                            if (GameLogic.instance.gameType == GAME_TYPE.BATTLE_GAME_TYPE)
                                money = base[i].property.battleMoney;
                            else
                                money = base[i].property.money;

                            base[i].UpdateInfoActor(money, isMe);


                        }
                    }
                    // The buffer is emptied once it has been used.
                    rateGuns.Clear();
                }
                else
                {
                    //read reg rate guns
                    rateGuns.Add(rateGun);
                }
                #endregion 
            }
            catch (Exception e)
            {
                // Any exception during setup is logged and followed by a popup carrying
                // COMMAND_SERVER.BLOCK_USER.
                AppUtils.DebugLog(e.ToString());
                ScreenManager.getInst().ShowCommandPopup("ERROR_UNKNOW", COMMAND_SERVER.BLOCK_USER);
            }
        }

        public void RemoveActor(ActorProperty property)
        {            
            Actor actor = GetActorById(property.peerId);
			if(actor == null)
			{
				return;
			}
			if (actor.actorView.infoActorView != null)
				actor.actorView.infoActorView.hightScoreView.Reset();

            // Reset runs before recycling, so the pooled object carries no player data back into
            // the pool.
            actor.ResetInfo();
			ObjectPool.Recycle(actor.gameObject);
            Remove(actor);           
        }

        private void CreateObject(int index, ActorProperty property)
        {
            // Slot data is rebuilt before the cannon is spawned at pos[index] with rot[index].
            SetupArrayPlayerInfo(index);
            Actor gun = ObjectPool.Spawn<Actor>(Singleton<PrefabsControl>.Instance.gun.GetComponent<Actor>(),
                InGameUI.instance.actorPack.transform, pos[index], Quaternion.Euler(rot[index]));
            // OfflineActor is switched off and Actor switched on, so the shared prefab runs as an
            // online cannon.
            gun.GetComponent<OfflineActor>().enabled = false;
            gun.GetComponent<Actor>().enabled = true;
            gun.GetComponent<RectTransform>().localScale = Vector3.one;
            gun.SetupProperty(property);
            gun.bulletPack = InGameUI.instance.bulletPack;
            this.Add(gun);
            if(property.sittingId == Config.GetInstance().configSetting.sitting_1_id)
            {
                gun.vectorDirection = Config.GetInstance().CONST_SITTINGID_1;
            }
            else if(property.sittingId == Config.GetInstance().configSetting.sitting_2_id)
            {
                gun.vectorDirection = Config.GetInstance().CONST_SITTINGID_2;
            }
            else if (property.sittingId == Config.GetInstance().configSetting.sitting_3_id)
            {
                gun.vectorDirection = Config.GetInstance().CONST_SITTINGID_3;
            }
            else if (property.sittingId == Config.GetInstance().configSetting.sitting_4_id)
            {
                gun.vectorDirection = Config.GetInstance().CONST_SITTINGID_4;
            }
            bool isMe = (property.peerId == MainPlayerInfo._instance.id);
            if (isMe)
            {
                // The local player's actor is published here; SetupPlayer checks it to decide when
                // to stop buffering rates.
                MainPlayerInfo._instance.actor = gun;
            }
        }

        private void SetupArrayPlayerInfo(int index)
        {
            // All four slots are rebuilt on each call, with positions taken from config via each
            // seat id.
            sizeActor = Vector3.one;
            pos = new Vector3[4];
            rot = new Vector3[4];
            size = new Vector3[4];

            pos[0] = AppUtils.GetPositionBySittingId(Config.GetInstance().configSetting.sitting_1_id, Config.GetInstance().PLAYER_POSITION);
            // Z rotations are -45, 45, 135 and -135 degrees for slots 0 to 3.
            rot[0] = new Vector3(0.0f, 0.0f, -45.0f);
            size[0] = sizeActor;

            pos[1] = AppUtils.GetPositionBySittingId(Config.GetInstance().configSetting.sitting_2_id, Config.GetInstance().PLAYER_POSITION);
            rot[1] = new Vector3(0.0f, 0.0f, 45.0f);
            size[1] = sizeActor;

            pos[2] = AppUtils.GetPositionBySittingId(Config.GetInstance().configSetting.sitting_3_id, Config.GetInstance().PLAYER_POSITION);
            rot[2] = new Vector3(0.0f, 0.0f, 135.0f);
            size[2] = sizeActor;

            pos[3] = AppUtils.GetPositionBySittingId(Config.GetInstance().configSetting.sitting_4_id, Config.GetInstance().PLAYER_POSITION);
            rot[3] = new Vector3(0.0f, 0.0f, -135.0f);
            size[3] = sizeActor;
        }
    }
}
