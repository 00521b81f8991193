using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    /// <summary>
    /// The offline game against the AI: no server; fish come out on the game's paths on the client's
    /// clock, and a hit kills by chance (one in the fish's multiplier), paying the gun's price times
    /// the multiplier to the shooter.
    /// </summary>
    public class OfflineLogic : MonoBehaviour
    {
        public static OfflineLogic instance;

        public OfflineControlUI inGameUI;
        public OfflineInGameControl inGameControl;
        public GameObject fishPack;
        public List<Fish> listFish = new List<Fish>();
        public List<OfflineBullet> listBullet = new List<OfflineBullet>();
        public bool isPlaying;

        int nextFishId;
        float timeCreateFish;

        void Awake()
        {
            instance = this;
        }

        public void StartGame()
        {
            ClearAll();
            nextFishId = 0;
            timeCreateFish = 0;
            isPlaying = true;
        }

        public void StopGame()
        {
            isPlaying = false;
            ClearAll();
        }

        void Update()
        {
            if (!isPlaying)
            {
                return;
            }
            if (GameLogic.instance != null)
            {
                GameLogic.instance.curTimeServer = inGameControl.GetCurrentTimeClient();
            }
            timeCreateFish += Time.deltaTime;
            if (timeCreateFish >= OfflineConfig.TIME_CREATE_FISH && listFish.Count < OfflineConfig.MAX_FISH)
            {
                timeCreateFish = 0;
                CreateFish();
            }
        }

        /// <summary>A fish of a random type on a random road, starting now.</summary>
        public Fish CreateFish()
        {
            int fishType = Random.Range(1, OfflineConfig.FISH_TYPE_COUNT + 1);
            int[] pathArray = PathStore.GetInstance().GetPathNormal(OfflineConfig.ROADS[Random.Range(0, OfflineConfig.ROADS.Length)]);
            FishProperty property = new FishProperty(++nextFishId, fishType, inGameControl.GetCurrentTimeClient(), pathArray, 0, 1, 0, FISH_KIND.NORMAL);
            GameObject prefab = Singleton<PrefabsControl>.Instance.fish[fishType - 1];
            Fish fish = ObjectPool.Spawn(prefab, fishPack.transform).GetComponent<Fish>();
            fish.Init(property);
            listFish.Add(fish);
            return fish;
        }

        /// <summary>The shot's price leaves the shooter's money.</summary>
        public void SubtractMoneyShooting(ActorProperty property)
        {
            OfflineActor actor = inGameUI.GetActor(property.peerId);
            if (actor != null)
            {
                actor.SetMoney(-OfflineConfig.GunPrice(property.currentGunID));
            }
        }

        /// <summary>
        /// The bullet is spent on the fish; the fish dies with a chance of one in its multiplier, and
        /// then the shooter wins the gun's price times the multiplier.
        /// </summary>
        public void FishCollider(Fish fish, OfflineBullet bullet)
        {
            listBullet.Remove(bullet);
            ObjectPool.Recycle(bullet.gameObject);
            if (!listFish.Contains(fish))
            {
                return;
            }
            int multi = FishMulti(fish.fishType);
            if (Random.Range(0, multi) != 0)
            {
                fish.ChangeFishImageCollision();
                return;
            }
            listFish.Remove(fish);
            fish.PlayAnimationDie(bullet.userId);
            OfflineActor actor = inGameUI.GetActor(bullet.userId);
            if (actor != null)
            {
                actor.SetMoney(OfflineConfig.GunPrice(bullet.gunId) * multi);
            }
        }

        static int FishMulti(int fishType)
        {
            int[] multi = FishHunterApiConfig.Instance.gameData.fishMultiMoney;
            return multi != null && fishType - 1 < multi.Length && multi[fishType - 1] > 0 ? multi[fishType - 1] : 2;
        }

        void ClearAll()
        {
            for (int i = listFish.Count - 1; i >= 0; i--)
            {
                listFish[i].ReturnObjectToPool();
            }
            listFish.Clear();
            for (int i = listBullet.Count - 1; i >= 0; i--)
            {
                ObjectPool.Recycle(listBullet[i].gameObject);
            }
            listBullet.Clear();
        }
    }

    /// <summary>The offline game's clock and gun buttons (guns 1 to 7, wrapping).</summary>
    public class OfflineInGameControl : GameControl
    {
        public void ChangeGunButtonClickOff(bool isAdd)
        {
            OfflineActor actor = OfflineMainPlayerInfo._instance.actor;
            int gunId = actor.property.currentGunID + (isAdd ? 1 : -1);
            if (gunId > 7)
            {
                gunId = 1;
            }
            else if (gunId < 1)
            {
                gunId = 7;
            }
            actor.ChangeGunType(gunId);
        }
    }

    /// <summary>
    /// The offline screen: the player and one AI at the table, a 60-second round, auto fire, and
    /// back to the lobby.
    /// </summary>
    public class OfflineControlUI : BaseScreen
    {
        public static OfflineControlUI instance;

        public OfflineLogic offlineLogic;
        public OfflineActor player;
        public OfflineActor playerAI;
        public InfoActorView infoActorView;
        public InfoActorView infoActorViewAI;
        public Toggle clickAutoButton;
        public CountDownOffline countDown;
        public EffectManager effectManager;

        void Awake()
        {
            instance = this;
        }

        /// <summary>A new round: both actors get the starting money, fish start, the clock runs.</summary>
        public void ShowInGameScreen()
        {
            gameObject.SetActive(true);
            OfflineMainPlayerInfo._instance.id = OfflineConfig.PLAYER_ID;
            OfflineMainPlayerInfo._instance.money = OfflineConfig.START_MONEY;
            OfflineMainPlayerInfo._instance.actor = player;
            player.SetupProperty(new ActorProperty("player", MainPlayerInfo._instance.nickname, OfflineConfig.START_MONEY, 0, OfflineConfig.PLAYER_ID, 1, 1, 0, 0, 0, 0, 0, false, VIEWER_TYPE.NONE));
            player.SetupInfoView(infoActorView);
            player.UpdateInfoActor(OfflineConfig.START_MONEY, true);
            playerAI.SetupProperty(new ActorProperty("ai", "AI", OfflineConfig.START_MONEY, 0, OfflineConfig.AI_ID, 2, 1, 0, 0, 0, 0, 0, true, VIEWER_TYPE.NONE));
            playerAI.SetupInfoView(infoActorViewAI);
            playerAI.UpdateInfoActor(OfflineConfig.START_MONEY, false);
            offlineLogic.StartGame();
            countDown.StartTimeCountDown();
            ScreenManager.getInst().HiddenLoadingScreen();
        }

        public OfflineActor GetActor(long peerId)
        {
            if (player.property != null && player.property.peerId == peerId)
            {
                return player;
            }
            if (playerAI.property != null && playerAI.property.peerId == peerId)
            {
                return playerAI;
            }
            return null;
        }

        public void ClickAuto()
        {
            player.isAutoShooting = clickAutoButton.isOn;
        }

        public void CancelShoot()
        {
            clickAutoButton.isOn = false;
            player.isAutoShooting = false;
            playerAI.isAutoShooting = false;
        }

        public override void OnBack()
        {
            ScreenManager.getInst().ShowConfirmPopup("CONTENT_EXIT_ROOM", () => HandleClickYesPopup(), null, "BUTTON_ACCEPT");
        }

        /// <summary>The round ends and the lobby shows.</summary>
        public override void HandleClickYesPopup()
        {
            CancelShoot();
            countDown.CancelTimeCountDown();
            offlineLogic.StopGame();
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN, LOBBY_TYPE.NONE);
        }
    }

    /// <summary>The offline player: who the player is, the actor and the money.</summary>
    public class OfflineMainPlayerInfo
    {
        public static OfflineMainPlayerInfo _instance = new OfflineMainPlayerInfo();

        public long id;
        public long money;
        public OfflineActor actor;
    }

    /// <summary>An offline shot: its speed, id and create time.</summary>
    public class OfflineBulletInfo
    {
        public float velocityX;
        public float velocityY;
        public string bulletId;
        public double createTime;

        /// <summary>Seen from the other side of the table: both directions turn round.</summary>
        public void ChangeDirection()
        {
            velocityX = -velocityX;
            velocityY = -velocityY;
        }

        public double GetCreateTime()
        {
            return createTime;
        }
    }

    /// <summary>An offline bullet: it moves as the online one; a hit goes to OfflineLogic.</summary>
    public class OfflineBullet : Bullet
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            Fish fish = other.gameObject.GetComponent<Fish>();
            if (fish != null && fish.fishState != FISH_STATE.ANIMATION_DIE && fish.fishState != FISH_STATE.DIE)
            {
                OfflineLogic.instance.FishCollider(fish, this);
            }
        }
    }

    /// <summary>The offline game's settings: layout, starting money, gun prices, fish.</summary>
    public static class OfflineConfig
    {
        public static Vector2 BTN_SETTING_INGAME_POS = new Vector2(600, 140);
        public static Vector2 BTN_AUTO_INGAME_POS = new Vector2(600, -20);
        public static Vector2 BTN_HELP_INGAME_POS = new Vector2(600, 60);
        public static Vector2 BTN_BACK_INGAME_POS = new Vector2(-600, 300);
        public static Vector2 LIST_INGAME_POS = new Vector2(600, 300);

        public const long PLAYER_ID = 1;
        public const long AI_ID = 2;
        public const long START_MONEY = 100000;
        public const float TIME_CREATE_FISH = 1f;
        public const int MAX_FISH = 20;
        public const int FISH_TYPE_COUNT = 16;
        public static readonly int[] ROADS = { 301 };

        /// <summary>A shot's price by gun (the prices OfflineActor checks before shooting).</summary>
        public static long GunPrice(int gunId)
        {
            long[] prices = { 0, 500, 1000, 1500, 2500, 5000, 7500, 10000 };
            return gunId >= 1 && gunId < prices.Length ? prices[gunId] : 0;
        }
    }
}
