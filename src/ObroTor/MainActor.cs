/*
 * Input and shooting logic for the local player's actor. The constructor subscribes handlers to
 * TouchManager: only Shot for a viewer, and target, gun-change and rotation handlers as well
 * otherwise. ClearEventMainActor undoes this. Shot checks the balance against the current gun's
 * per-shot cost, builds bullet properties for the shot type and adds the bullet to the game
 * logic's collection. SendShotingInfo then sends it to the server in the online screen, or hands
 * it to the offline logic.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace ObroTor
{
    public class MainActor : Actor
    {
        /// <summary>
        /// Ids of bullets reported to the server. They are appended only on the connected in-game
        /// path, and this class never removes any.
        /// </summary>
        public List<string> listBulletId = new List<string>();

        /// <summary>
        /// Auto targeting is switched off on creation. A viewer registers only Shot, which for a
        /// viewer just opens the shop.
        /// </summary>
        public MainActor(ActorProperties actorProperties, BancaGameLogic banCaGameLogic)
            : base(actorProperties, actorProperties.sittingId, banCaGameLogic)
        {
            Singleton<UIManager>.Instance.InGamePanel.UpdateRatiusJackpot(actorProperties.currentGunID);

            TouchManager.instance.ChangeAutoTarget(false);
            TouchManager.instance.RegisterAction(Shot);

            if (!actorProperties.isViewer)
            {
                TouchManager.instance.RegisterActionCheckFish(HandleCheckFishTarget);
                TouchManager.instance.RegisterChangeGun(EventChangeGun);
                TouchManager.instance.RegisterRotationGun(EventRotationGun);
                TouchManager.instance.RegisterActionGunRotationMouse(GunRotationMouse);
            }
        }
        /// <summary>
        /// Removes every handler the constructor can register, including the non-viewer ones, so it
        /// can be called the same way for viewers.
        /// </summary>
        public void ClearEventMainActor()
        {
            TouchManager.instance.RemoveAction(Shot);
            TouchManager.instance.RemoveActionCheckFish(HandleCheckFishTarget);
            TouchManager.instance.RemoveChangeGun();
            TouchManager.instance.RemoveRotationGun();
            TouchManager.instance.RemoveActionGunRotationMouse();
        }
        /// <summary>
        /// Null properties end the shot at once. A viewer gets the shop instead of a bullet. Any
        /// other shot first resets the idle timer through OnAction.
        /// </summary>
        public void Shot(TYPE_SHOT typeGunShot)
        {
            if (ActorProperties == null)
            {
                return;
            }
            if (ActorProperties.isViewer)
            {
                OpenShop();
                return;
            }
            ObroTorCountTimeInGame._instance.OnAction();

            // If the balance is below the current gun's cost, auto mode is turned off and a popup
            // offers the shop; no bullet is built. For example, money 50 with a cost of 100 stops
            // here.
            if (ActorProperties.money < actorUI.GetMoneyPerShotByCurrentGunId(ActorProperties.currentGunID))
            {
                Singleton<UIManager>.Instance.InGamePanel.OffAuto();
                TouchManager.instance.ChangeAutoTarget(false);
                Singleton<UIManager>.Instance.PopupPanel.ShowConfirmPopup(TextManager.GetText("NOT_ENOUGHT_MONEY_SHOOT"), OpenShop, Singleton<UIManager>.Instance.InGamePanel.EventSendBack, POPUP_LEVEL_PRIORITY.NONE, "BUTTON_ACCEPT");
                return;
            }
            BulletProperties bulletPro = null;
            Bullet bullet = null;
            // Each branch fills both bulletPro and bullet before the bullet is added and sent
            // below.
            if (typeGunShot == TYPE_SHOT.NORMAL)
            {
                bulletPro = new BulletProperties(this);
                bullet = new Bullet(this, banCaGameLogic, bulletPro);

                EffectShootingPlayer();
            }
            else if (typeGunShot == TYPE_SHOT.TARGET)
            {
                Vector2 dir;
                // TARGET aims at the fish TouchManager has locked. dir comes back through out and
                // drives the firing effect.
                bulletPro = new BulletProperties(this, TouchManager.instance.GetFishTarget().transform, out dir);
                bullet = new Bullet(this, banCaGameLogic, bulletPro);

                EffectShootingNoClick(dir);
            }
            else if (typeGunShot == TYPE_SHOT.AUTO)
            {
                // AUTO takes any fish currently in the game. With none, the shot is dropped
                // without sending, after OnAction has already reset the idle timer.
                Transform fish = banCaGameLogic.fishCollection.GetFishObjectInGame();
                if (fish == null)
                {
                    return;
                }
                Vector2 dir;
                bulletPro = new BulletProperties(this, fish, out dir);
                bullet = new Bullet(this, banCaGameLogic, bulletPro);

                EffectShootingNoClick(dir);
            }
            else if (typeGunShot == TYPE_SHOT.KEYBOARD)
            {
                // KEYBOARD fires toward the gun's fire transform position. If that transform is
                // missing, nothing is fired.
                Transform transFire = gunUI.GetTransFire();
                if (transFire == null)
                {
                    return;
                }
                bulletPro = new BulletProperties(this, (Vector2)transFire.position);
                bullet = new Bullet(this, banCaGameLogic, bulletPro);

                EffectShootingNoClick();
            }
            // The bullet joins the local collection before the server or offline logic is told
            // about it.
            banCaGameLogic.bulletCollection.AddBullet(bullet);
            SendShotingInfo(bulletPro);
        }
        void OpenShop()
        {
            Singleton<UIManager>.Instance.PopupPanel.ShowShopPopup(SHOP_STATE.CHANGE_GEM);
        }
        public void GunRotationMouse()
        {
            gunUI.GunLookAt();
        }
        /// <summary>
        /// Runs only while isTurnTarget is set. It casts a zero-length ray at the mouse's world
        /// position and locks the first hit tagged "Fish" in RaycastAll's order; break stops after
        /// that one.
        /// </summary>
        public void HandleCheckFishTarget()
        {
            if (ActorProperties == null)
            {
                return;
            }
            if (ActorProperties.isTurnTarget)
            {
                Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                RaycastHit2D[] hits = Physics2D.RaycastAll(pos, Vector2.zero);
                for (int i = 0; i < hits.Length; i++)
                {
                    if (hits[i].collider != null && hits[i].collider.gameObject.tag == "Fish")
                    {
                        TouchManager.instance.AddFishTarget(hits[i].collider.gameObject);
                        // The logical Fish is looked up by the fishId on the hit's FishUI, so the
                        // UI lock refers to the collection's record.
                        Fish fish = banCaGameLogic.fishCollection.GetFishById(hits[i].transform.GetComponent<FishUI>().fishProperties.fishId);

                        actorUI.LockFishTargetUI(fish);
                        break;
                    }
                }
            }
        }
        public void EventChangeGun(bool isAdd)
        {
            actorUI.ChangeGunButtonClick(isAdd);
        }
        public void EventRotationGun(bool rotationRight, float eulerAngles)
        {
            gunUI.RotationByKeyBoard(rotationRight, eulerAngles);
        }
        /// <summary>
        /// Routing depends on the current screen. INGAME sends only while connected, so a
        /// disconnected shot is neither sent nor recorded in listBulletId. OFFLINE passes the JSON,
        /// seat and gun id to LogicOffline. Any other screen does nothing.
        /// </summary>
        public void SendShotingInfo(BulletProperties bulletProperties)
        {
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                if (MyNetworkManager.Inst.IsConnecting)
                {
                    string string_pro = bulletProperties.GetInfoStringJson(ActorProperties.sittingId);

                    listBulletId.Add(bulletProperties.bulletId);
                    Dictionary<byte, object> Indata = new Dictionary<byte, object>();
                    // Key 1 of the request dictionary carries the bullet JSON built for this seat.
                    Indata[1] = string_pro;
                    SendRequest.MST_Client_Shot(Indata);
                }
            }
            else if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
            {
                LogicOffline.Instance.ListenShot(bulletProperties.GetInfoStringJson(ActorProperties.sittingId), ActorProperties.sittingId, ActorProperties.currentGunID);
            }
        }
    }
}
