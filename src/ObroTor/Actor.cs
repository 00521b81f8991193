/*
 * Tracks one seated player: it holds that player's shared ActorProperties record and, for
 * non-viewers, builds and drives the matching info panel, target frame and gun objects. Balance
 * changes go through SetInGameBalance, which runs every callback registered through
 * RegisterActionWhenChangeInfo; ActorUI registers its text refresh there during Setup. Boot
 * players add ShotAutoBoot to TouchManager's auto-boot list, which fires the shooting and balance
 * checks. Dispose must run last: it unhooks the boot callback, tears down the UI and then nulls
 * the logic and properties references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObroTor
{
  public class Actor : System.IDisposable
  {
    public ActorUI actorUI;
    public GunUI gunUI;
    public BancaGameLogic banCaGameLogic;
    /// <summary>
    /// Callbacks run in registration order by HandleActionWhenChangeInfo; nothing in this class
    /// ever removes entries.
    /// </summary>
    private List<Action> actionWhenChangeInfoList = new List<System.Action>(); //Hành động khi cập nhật lại thông tin

    /// <summary>
    /// Viewers get no UI objects at all, so actorUI and gunUI stay null for them.
    /// </summary>
    public Actor(ActorProperties actorProperties, int mainActorSittingId, BancaGameLogic bancaGameLogic)
    {
      banCaGameLogic = bancaGameLogic;
      ActorProperties = actorProperties;

      if (!ActorProperties.isViewer)
      {
        // The UI is built before the balance is set so that ActorUI.Setup has already registered
        // its refresh callback and the first SetInGameBalance call fills in the name and money
        // text.
        CreateActorUI(mainActorSittingId);

        SetInGameBalance(ActorProperties.money);
      }

      if (actorProperties.isBoot)
      {
        // The same method reference is passed to RemoveActionAutoBoot in ClearEventActionBoot,
        // which is what lets it be matched and removed.
        TouchManager.instance.RegisterActionAutoBoot(ShotAutoBoot);
      }
    }

    public ActorProperties ActorProperties { get; set; }

    /// <summary>
    /// Đăng ký hành động khi thay đổi thông tin
    /// </summary>
    public void RegisterActionWhenChangeInfo(Action action)
    {
      actionWhenChangeInfoList.Add(action);
    }

    public void ClearEventActionBoot()
    {
      // Only boot actors ever registered, so non-boots have nothing to remove.
      if (ActorProperties.isBoot)
      {
        TouchManager.instance.RemoveActionAutoBoot(ShotAutoBoot);
      }
    }
    //Cập nhật lại thông tin của người chơi
    public void HandleActionWhenChangeInfo()
    {
      for (int i = 0; i < actionWhenChangeInfoList.Count; i++)
      {
        actionWhenChangeInfoList[i]();
      }
    }

    /// <summary>
    /// Gán số tiền trong game và cập nhật lại trạng thái
    /// </summary>
    public void SetInGameBalance(long inGameBalance)
    {
      // Negative balances are clamped, e.g. -500 is stored as 0, matching the clamp in the
      // ActorProperties constructor.
      if (inGameBalance < 0)
        inGameBalance = 0;

      ActorProperties.money = inGameBalance;

      HandleActionWhenChangeInfo();
    }

    private void CreateActorUI(int mainActorSittingId)
    {
      if (actorUI != null)
      {
        actorUI.Dispose();
      }

      // The target-frame object is created first because ActorUI.Setup positions and scales it
      // together with the info panel.
      GameObject apprehendContainObject = Singleton<InGameManager>.Instance.ApprehendActorContainerObject;
      GameObject apprehendUI = MiniDragonUtils.createGO(PrefabManager.ApprehendActorPrefab, apprehendContainObject);

      GameObject actorInfoContainObject = Singleton<InGameManager>.Instance.ActorInfoContainObject;
      GameObject go = MiniDragonUtils.createGO(PrefabManager.ActorInfoPrefab, actorInfoContainObject);
      actorUI = go.GetComponent<ActorUI>();
      actorUI.Setup(this, mainActorSittingId, apprehendUI.GetComponent<ApprehendUI>());
      actorUI.UpdatePriceShot();

      GameObject gunObj = MiniDragonUtils.createGO(PrefabManager.GunPrefab, Singleton<InGameManager>.Instance.GunContainObject);
      gunUI = gunObj.GetComponent<GunUI>();
      gunUI.Setup(this, mainActorSittingId);

      // Runs after Setup because ChangeTurnTarget reaches into actorUI to show or hide the target
      // effect.
      ChangeTurnTarget(ActorProperties.isTurnTarget);
    }

    public void EffectShootingOtherPlayer(Vector2 direction)
    {
      gunUI.EffectShot();
      gunUI.GunLookAt(direction);
    }
    public void EffectShootingPlayer()
    {
      gunUI.EffectShot();
      gunUI.GunLookAt();
      PlaySound();
    }
    public void EffectShootingNoClick(Vector2 trans)
    {
      gunUI.EffectShot();
      gunUI.GunLookAtAuto(trans);
      PlaySound();
    }

    public void EffectShootingNoClick()
    {
      gunUI.EffectShot();
      PlaySound();
    }

    public void ChangeGun(int newGunId)
    {
      // The id is stored before the gun and price UI refresh, since both read currentGunID.
      ActorProperties.currentGunID = newGunId;
      gunUI.ChangeGunUI();
      actorUI.UpdatePriceShot();
    }

    public void EffectKillBigFish(long value)
    {
      actorUI.OnShowHightScore(value);
    }

    /// <summary>
    /// Clears the boot callback first so ShotAutoBoot cannot be triggered after ActorProperties is
    /// nulled below.
    /// </summary>
    public void Dispose()
    {
      ClearEventActionBoot();
      if (!ActorProperties.isViewer)
      {
        actorUI.Dispose();
        ObjectPool.Recycle(gunUI.gameObject);
      }

      banCaGameLogic = null;
      ActorProperties = null;
    }

    private void PlaySound()
    {
      // Gun sounds play only for the local player's actor, compared by peerId against the logic's
      // mainActor.
      if (ActorProperties.peerId != banCaGameLogic.mainActor.ActorProperties.peerId)
      {
        return;
      }

      // Ids below GUN_ID_4 share one sound and ids below GUN_ID_7 share another; for example gun 5
      // plays the 4-5-6 sound, while 7, 8 and 9 each have their own.
      if (ActorProperties.currentGunID < CONFIG.GUN_ID_4)
      {
        BSingleton<AudioManager>.Instance.PlaySoundGun123();
      }
      else if (ActorProperties.currentGunID < CONFIG.GUN_ID_7)
      {
        BSingleton<AudioManager>.Instance.PlaySoundGun456();
      }
      else if (ActorProperties.currentGunID == CONFIG.GUN_ID_7)
      {
        BSingleton<AudioManager>.Instance.PlaySoundGun7();
      }
      else if (ActorProperties.currentGunID == CONFIG.GUN_ID_8)
      {
        BSingleton<AudioManager>.Instance.PlaySoundGun8();
      }
      else if (ActorProperties.currentGunID == CONFIG.GUN_ID_9)
      {
        BSingleton<AudioManager>.Instance.PlaySoundGun9();
      }
    }

    public void ChangeTurnTarget(bool isTurnTarget)
    {
      ActorProperties.isTurnTarget = isTurnTarget;
      actorUI.EffectTargetInUser(isTurnTarget);
    }

    public void ShotAutoBoot()
    {
      // banCaGameLogic is nulled in Dispose, so a late auto-boot tick exits here.
      if (banCaGameLogic == null)
        return;

      //Random đan
      if (UnityEngine.Random.Range(0, 2) == 0)
      {
        // Range with int bounds excludes the upper bound, giving 0 or 1, so roughly half of the
        // ticks fire no shot.
        return;
      }

      // The bot fires only if it can afford one shot at the price of its current gun.
      if (ActorProperties.money < actorUI.GetMoneyPerShotByCurrentGunId(ActorProperties.currentGunID))
      {
        return;
      }

      Transform fish = banCaGameLogic.fishCollection.GetFishObjectInGame();

      if (fish == null)
      {
        return;
      }

      Vector2 direction;
      // BulletProperties aims at the chosen fish and hands back the aim direction, which is reused
      // below to turn the gun.
      var properties = new BulletProperties(this, fish, out direction);
      Bullet bullet = new Bullet(this, banCaGameLogic, properties);
      banCaGameLogic.bulletCollection.AddBullet(bullet);

      //Gửi thông tin bắn đạn
      LogicOffline.Instance.ListenShot(properties.GetInfoStringJson(ActorProperties.sittingId), ActorProperties.sittingId, ActorProperties.currentGunID);

      //Hiệu ứng
      EffectShootingNoClick(direction);
    }
  }

  /// <summary>
  /// Thông tin về user
  /// </summary>
  public class ActorProperties
  {
    public long money;
    public long peerId;
    public bool isBoot;
    public int sittingId;
    public int currentGunID;
    public int currentLevel;
    public int currentExp;
    public int targetExp;
    public long currentSessionId;
    /// <summary>
    /// Starts at 1 unless set elsewhere.
    /// </summary>
    public int prevGunID = 1;
    public long lastestRewardMoney;
    public string actorName { get; set; }
    public string nickName;
    public string clientIP;
    public int sourceID;
    public int merchantID;
    public int vipPoint;
    public int avatarID;
    public bool isViewer;
    public bool isTurnTarget; //Cờ đánh dấu đang bắn cho 3 giây hay không
    public float currentFreeExp;

    public ActorProperties(string nickName, long money, long peerId, bool isBoot, int sittingId, int currentGunID, int currentLevel)
    {
      this.nickName = nickName;

      // Same zero floor as SetInGameBalance, so a new record never holds a negative balance.
      if (money < 0)
      {
        money = 0;
      }

      this.money = money;
      this.peerId = peerId;
      this.isBoot = isBoot;
      this.sittingId = sittingId;
      this.currentGunID = currentGunID;
      this.currentLevel = currentLevel;
    }
  }
}
