using System.Collections.Generic;
using UnityEngine;

namespace CytaLor
{
    /// <summary>
    /// The room's live state: actors, fish and bullets on screen, the room, the game type and state,
    /// and the server time of the frame. A hit of this player's bullet (or of a bot this client drives)
    /// is reported to the server; the server's kill then ends the fish.
    /// </summary>
    public class GameLogic : MonoBehaviour
    {
        public static GameLogic instance;

        public InGameUI inGameUI;
        public InGameControl inGameControl;
        public GameObject fishPack;

        public ActorCollection actorCollection;
        public RoomProperty roomProperty;
        public GAME_TYPE gameType;
        public GAME_STATE gameState = GAME_STATE.NORMAL;
        public bool isViewer;
        public bool isBadViewer;
        public bool startGame;
        public long moneyBattle;
        public double curTimeServer;
        public List<Fish> listFish = new List<Fish>();
        public List<Bullet> listBullet = new List<Bullet>();

        void Awake()
        {
            instance = this;
        }

        public void Init()
        {
            inGameControl.Init();
        }

        public void SetGameState(GAME_STATE state)
        {
            gameState = state;
        }

        /// <summary>A due fish comes out of its pool onto its path.</summary>
        public void CreateFish(FishProperty fishProperty, long curTime)
        {
            GameObject[] prefabs = Singleton<PrefabsControl>.Instance.fish;
            GameObject prefab = prefabs[Mathf.Clamp(fishProperty.fishTypeID % 100 - 1, 0, prefabs.Length - 1)];
            Fish fish = ObjectPool.Spawn(prefab, fishPack.transform).GetComponent<Fish>();
            fish.Init(fishProperty);
            listFish.Add(fish);
        }

        public bool IsExistFish(int fishId)
        {
            return GetFishById(fishId) != null;
        }

        public Fish GetFishById(int fishId)
        {
            return listFish.Find(fish => fish.fishId == fishId);
        }

        /// <summary>
        /// A bullet that reaches a fish nets it and is spent. The shooter's client asks the server
        /// whether the fish dies (a jackpot fish, type above 1000, by its own request).
        /// </summary>
        public void FishCollider(Fish fish, Bullet bullet)
        {
            CreateSnare(bullet.trans, bullet.gunId);
            listBullet.Remove(bullet);
            ObjectPool.Recycle(bullet.gameObject);
            fish.ChangeFishImageCollision();

            bool isJackpot = fish.fishType > 1000;
            Actor shooter = actorCollection != null ? actorCollection.GetActorBySittingId(bullet.userId) : null;
            if (MainPlayerInfo._instance.actor != null && bullet.userId == MainPlayerInfo._instance.GetActorSittingId())
            {
                if (isJackpot)
                {
                    inGameControl.SendRequestShootingJackpot(fish.fishId, bullet.gunId, bullet.bulletIdClient, fish.fishType);
                }
                else
                {
                    inGameControl.SendRequestFishHeadshot(fish.fishId, bullet.gunId, bullet.bulletIdClient, fish.fishType);
                }
            }
            else if (shooter != null && shooter.property.isBoot && shooter.isAutoShooting)
            {
                if (isJackpot)
                {
                    inGameControl.SendRequestAIShootingJackpot(fish.fishId, bullet.gunId, bullet.bulletIdClient, fish.fishType);
                }
                else
                {
                    inGameControl.SendRequestFishHeadshotAI(fish.fishId, bullet.gunId, bullet.bulletIdClient, fish.fishType);
                }
            }
            fish.ColisionBullet(bullet.bulletIdClient);
        }

        /// <summary>
        /// The server's kill: the fish dies at once when the killing bullet has already reached it
        /// (or for a treasure); otherwise it dies when that bullet arrives, or after its time-out.
        /// </summary>
        public void KillFish(int fishId, int userId, long money, string bulletId, int skinBetMoney, FISH_REWARD_TYPE rewardType, bool isTreasure)
        {
            Fish fish = GetFishById(fishId);
            if (fish == null)
            {
                return;
            }
            if (isTreasure || fish.CheckFishBeKilledConstainBullet(bulletId))
            {
                fish.SetKillFish(bulletId, userId, money, rewardType, false);
                RemoveFish(fishId, userId, money);
                return;
            }
            fish.SetKillFish(bulletId, userId, money, rewardType);
        }

        /// <summary>The fish leaves the room's list and plays its death, with the killer's coins.</summary>
        public void RemoveFish(int fishId, int userId, long money)
        {
            Fish fish = GetFishById(fishId);
            if (fish == null)
            {
                return;
            }
            listFish.Remove(fish);
            fish.PlayAnimationDie(userId);
        }

        /// <summary>The server knows no such fish: it leaves at once.</summary>
        public void NotFindFish(int fishId)
        {
            Fish fish = GetFishById(fishId);
            if (fish == null)
            {
                return;
            }
            listFish.Remove(fish);
            fish.ReturnObjectToPool();
        }

        /// <summary>A fish the server cleared swims off fast and is dropped from the room's list.</summary>
        public void RemoveFishRedundancy(int fishId)
        {
            Fish fish = GetFishById(fishId);
            if (fish != null)
            {
                fish.RemoveFishRedundancy();
            }
        }

        public void RemoveListFishRedundancy()
        {
            for (int i = 0; i < listFish.Count; i++)
            {
                listFish[i].RemoveFishRedundancy();
            }
        }

        /// <summary>The jackpot fish (type above 1000) swim off.</summary>
        public void RemoveJackpot()
        {
            for (int i = 0; i < listFish.Count; i++)
            {
                if (listFish[i].fishType > 1000)
                {
                    listFish[i].RemoveFishRedundancy();
                }
            }
        }

        /// <summary>The jackpot is taken: its fish dies for the taker, and the win shows with the room's picture.</summary>
        public void TakeJackpot(Fish fish, long peerId, long money, long seconds)
        {
            if (fish != null)
            {
                listFish.Remove(fish);
                fish.PlayAnimationDie((int)peerId);
            }
            GameObject effect = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.jackpotEffect, inGameUI.transform);
            effect.GetComponent<JackpotScript>().SetMoneyJackpot(money, AppUtils.ConvertNumberRoomNormal(roomProperty.multiBaseMoney));
        }

        public void CreateSnare(RectTransform rectTransform)
        {
            GameObject snare = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.snare, inGameUI.bulletPack.transform);
            snare.GetComponent<SnareView>().Init(rectTransform);
        }

        void CreateSnare(RectTransform rectTransform, int gunId)
        {
            GameObject snare = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.snare, inGameUI.bulletPack.transform);
            snare.GetComponent<SnareView>().Init(rectTransform, gunId);
        }

        public void ClearFish()
        {
            for (int i = listFish.Count - 1; i >= 0; i--)
            {
                listFish[i].ReturnObjectToPool();
            }
            listFish.Clear();
        }

        public void ClearBullet()
        {
            for (int i = listBullet.Count - 1; i >= 0; i--)
            {
                ObjectPool.Recycle(listBullet[i].gameObject);
            }
            listBullet.Clear();
        }

        public void ClearAllPrefabs()
        {
            ClearFish();
            ClearBullet();
        }
    }
}
