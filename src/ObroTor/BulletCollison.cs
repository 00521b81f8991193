/*
 * Turns a bullet's 2D trigger contact with a fish into a hit report and a net effect. On entering
 * a collider tagged Fish, it applies an optional locked target and picks a request by fish type.
 * It then removes the bullet, spawns a net halfway between the two objects and swaps the fish's
 * image. A request is sent only for main-actor bullets and only when connected or on the offline
 * screen: in-game it goes out as a byte-keyed dictionary, offline it goes to LogicOffline. Setup
 * must run before any contact.
 */
using System.Collections.Generic;
using UnityEngine;
namespace ObroTor
{
    public class BulletCollison : MonoBehaviour
    {
        private Bullet bullet;
        private BulletProperties bulletProperties;
        /// <summary>
        /// Fish hit by the latest contact; the send methods read it, so it is set before any of
        /// them runs.
        /// </summary>
        private FishProperties fishCollisionProperties;

        public void Setup(Bullet bullet)
        {
            this.bullet = bullet;
            bulletProperties = bullet.bulletProperties;
        }
        private void OnTriggerEnter2D(Collider2D other)
        {

            string nameTag = other.gameObject.tag;
            if (nameTag.Equals("Fish"))
            {
                // With a locked target (-1 means none), contacts with other fish are ignored; if
                // the target fish no longer exists, the lock is cleared and this fish counts as
                // the hit.
                if (bulletProperties.fishIdTarget != -1)
                {
                    Fish fish = bullet.FindFishByIdFromBullet(bulletProperties.fishIdTarget);
                    if (fish == null)
                    {
                        bulletProperties.fishIdTarget = -1;
                    }
                    else if (other.gameObject.GetComponent<FishUI>().fishProperties.fishId != bulletProperties.fishIdTarget)
                    {
                        return;
                    }
                   
                }

                fishCollisionProperties = other.gameObject.GetComponent<FishUI>().fishProperties;

                // Types from 1000 up go to the jackpot request; below that, 101 goes to the
                // electric request with the fish list LightingManager returns, 102 to the double
                // request, and any other type to the plain hit request.
                if (fishCollisionProperties.fishType < 1000)
                {
                    if (fishCollisionProperties.fishType == 101)
                    {
                        List<Fish> affectFishList = Singleton<LightingManager>.Instance.CheckFishInElectric(fishCollisionProperties.fishId);
                        SendShootingElectricRequest(affectFishList);
                    }
                    else if (fishCollisionProperties.fishType == 102)
                    {
                        SendHitDoubleFishRequest();
                    }
                    else
                    {
                        SendHitFishRequest();
                    }
                }
                else
                {
                    SendHitJackpot();
                }
                // The bullet is removed even when no request was sent, for example for another
                // seat's bullet.
                RemoveBullet();
                // Midpoint of the two world positions: a fish at (100, 40) and a bullet at (120,
                // 60) put the net at (110, 50).
                Vector3 snarePos = (other.gameObject.GetComponent<RectTransform>().position + gameObject.GetComponent<RectTransform>().position) / 2;
                ShowFishNet(snarePos);

                other.gameObject.GetComponent<FishUI>().ChangeFishImageCollision();
            }

        }

        #region SEND_REQUEST
        private void SendHitFishRequest()
        {
            // Payload is "fishId,gunType,bulletId", for example "17,2,312.5"; when connected on a
            // screen that is neither INGAME nor OFFLINE, nothing is sent.
            if (bulletProperties.IsMainActor == false) return;
            // Stops when disconnected, unless the offline screen is showing.
            if (MyNetworkManager.Inst.IsConnecting == false && Singleton<ScreenManager>.Instance.currentScreen != SCREEN_CODE.OFFLINE) return;
            string eventData = string.Format("{0},{1},{2}", fishCollisionProperties.fishId, bulletProperties.gunType, bulletProperties.bulletId);
            if(Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                Dictionary<byte, object> data = new Dictionary<byte, object>();
                data[1] = eventData;
                SendRequest.MST_Client_Fish_Headshot(data);
            }
            else if(Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
            {
                LogicOffline.Instance.ListenHitFish(eventData, fishCollisionProperties.fishType, bulletProperties.sittingId);
            }
        }

        /// <summary>
        /// Same guards as the plain hit, checked in the other order; offline, the fish type is not
        /// passed on.
        /// </summary>
        private void SendHitJackpot()
        {
            if (MyNetworkManager.Inst.IsConnecting == false && Singleton<ScreenManager>.Instance.currentScreen != SCREEN_CODE.OFFLINE) return;
            if (bulletProperties.IsMainActor == false) return;
            string eventData = string.Format("{0},{1},{2}", fishCollisionProperties.fishId, bulletProperties.gunType, bulletProperties.bulletId);
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                Dictionary<byte, object> data = new Dictionary<byte, object>();
                data[1] = eventData;
                SendRequest.MST_Client_Shooting_Jackpot(data);
            }
            else if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
            {
                LogicOffline.Instance.ListenHitJackpot(eventData, bulletProperties.sittingId);
            }
        }

        private void SendHitDoubleFishRequest()
        {
            if (bulletProperties.IsMainActor == false) return;
            if (MyNetworkManager.Inst.IsConnecting == false && Singleton<ScreenManager>.Instance.currentScreen != SCREEN_CODE.OFFLINE) return;
            string eventData = string.Format("{0},{1},{2}", fishCollisionProperties.fishId, bulletProperties.gunType, bulletProperties.bulletId);
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                Dictionary<byte, object> data = new Dictionary<byte, object>();
                data[1] = eventData;
                SendRequest.MST_Client_Request_Shooting_Double_Fish(data);
            }
            else if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
            {
                LogicOffline.Instance.ListenHitDoubleFish(eventData, bulletProperties.sittingId);
            }
        }

        private void SendShootingElectricRequest(List<Fish> affectFishList)
        {
            if (bulletProperties.IsMainActor == false) return;
            if (MyNetworkManager.Inst.IsConnecting == false && Singleton<ScreenManager>.Instance.currentScreen != SCREEN_CODE.OFFLINE) return;
            string eventData = string.Format("{0},{1},{2}", fishCollisionProperties.fishId, bulletProperties.gunType, bulletProperties.bulletId);
            // Affected fish ids are copied in list order and sent under key 2, next to the payload
            // under key 1.
            int[] affectIds = new int[affectFishList.Count];
            for (int i = 0; i < affectIds.Length; i++)
                affectIds[i] = affectFishList[i].fishProperties.fishId;
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                Dictionary<byte, object> data = new Dictionary<byte, object>();
                data[1] = eventData;
                data[2] = affectIds;
                SendRequest.MST_Client_Shooting_Electric_Fish(data);
            }
            else if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
            {
                // Offline also needs each affected fish's type, taken in the same order, so index
                // i of both arrays describes one fish.
                int[] affectFishType = new int[affectFishList.Count];
                for (int i = 0; i < affectIds.Length; i++)
                    affectFishType[i] = affectFishList[i].fishProperties.fishType;
                LogicOffline.Instance.ListenHitElectricFish(eventData, affectIds, affectFishType, bulletProperties.sittingId);
            }
        }
        #endregion
        private void RemoveBullet()
        {
            bullet.RemoveBullet();
        }
        private void ShowFishNet(Vector3 pos)
        {
            // The net comes from the pool, under the bullet container, and is styled by gun type.
            GameObject snarePre = ObjectPoolManager.Inst.GetSnareObject(Singleton<InGameManager>.Instance.BulletContainerObject);
            snarePre.GetComponent<SnareUI>().Init(pos, bulletProperties.gunType);
        }
    } 
}
