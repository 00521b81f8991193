/*
 * Drives one player's on-screen info panel: after Awake finds its child widgets, Setup binds it to
 * an Actor, subscribes ShowActorInfo to that actor's info changes, and places and scales the panel
 * and its target frame from the player's seat relative to the local player's seat. The gun buttons
 * only send a change request, offline to LogicOffline or online to the server, and leave the
 * stored gun id untouched. Two coroutines play the high-score spin and the jackpot wobble, each
 * restarted from zero when triggered again. The fish-lock icon is created lazily and moved between
 * a fish and this panel.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
  public class ActorUI : MonoBehaviour
  {
    private Actor actorLogic;
    private ActorProperties actorProperties;

    private Text usernameText;
    private Text inGameBalanceText;
    private Text bulletPriceText;
    private Transform thisTransform;

    private Image hightScore;
    private Text textHightScore;
    private const float TIME_ROTATION_HIGHTSCORE = 0.5f;
    /// <summary>
    /// Used as the phase length by both the high-score and jackpot animations.
    /// </summary>
    private float durationHightScore = TIME_ROTATION_HIGHTSCORE;
    private float progressHightScore;
    private float progressJackpot;
    private Coroutine hightScoreCoroutine;
    private Coroutine jackpotCoroutine;

    private int index;
    private Button btnGunDown;
    private Button btnGunUp;

    private Image imgUserEffectTarget; //Hiệu ứng mục tiêu
    private GameObject itemLockFish; //Ảnh hiệu ứng mục tiêu đang khóa vào.

    private Image imgEffectKillJackpot; //K.Quả giết Jackpot
    private Image imgIconVip;
    private KillElectricFishUI killElectricUI;

    private Image imgAvatar;
    private float lastClickChangeGun;

    /// <summary>
    /// Caches the Transform on first use and returns the cached value afterwards.
    /// </summary>
    public Transform transform
    {
      get
      {
        if (thisTransform == null)
        {
          thisTransform = base.transform;
        }
        return thisTransform;
      }
    }

    private ApprehendUI apprehendUI;

    /************************ Unity functions **********************/
    private void Awake()
    {
      CreateReference();
    }
    /************************ Create References *******************/
    /// <summary>
    /// Create References
    /// </summary>
    void CreateReference()
    {
      // Child lookups use fixed hierarchy paths, so renaming objects in the prefab breaks these
      // references.
      usernameText = MiniDragonUtils.FindChildByName<Text>(gameObject, "ImgBoxTextName/TextName");
      inGameBalanceText = MiniDragonUtils.FindChildByName<Text>(gameObject, "ImgBoxMoney/TextMoney");
      bulletPriceText = MiniDragonUtils.FindChildByName<Text>(gameObject, "ImgBoxGun/TextMoneyPerShot");

      //High score
      hightScore = MiniDragonUtils.FindChildByName<Image>(gameObject, "ImgHighScore");
      textHightScore = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextHighScore");

      btnGunUp = MiniDragonUtils.FindChildByName<Button>(gameObject, "BtnGunUp");

      // Up and down both route to ChangeGunButtonClick, which applies the click delay and the
      // wrap-around.
      btnGunUp.onClick.AddListener(delegate
      {
        ChangeGunButtonClick(true);
      });

      btnGunDown = MiniDragonUtils.FindChildByName<Button>(gameObject, "BtnGunDown");
      btnGunDown.onClick.AddListener(delegate
      {
        ChangeGunButtonClick(false);
      });

      //Hiệu ứng giết mục tiêu
      imgUserEffectTarget = MiniDragonUtils.FindChildByName<Image>(gameObject, "ImgUserEffectTarget");

      //Hiệu ứng giết jackpot
      imgEffectKillJackpot = MiniDragonUtils.FindChildByName<Image>(gameObject, "ImgEffectKillJackpot");

      //ImgVip
      imgIconVip = MiniDragonUtils.FindChildByName<Image>(gameObject, "ImgVip");

      //Image Avatar
      imgAvatar = MiniDragonUtils.FindChildByName<Image>(gameObject, "ImgBoxAvata/ImgAvatar");

      //Kill electric
      killElectricUI = MiniDragonUtils.FindChildByName<KillElectricFishUI>(gameObject, "EffectKillElectricFish");
    }

    /************************ functions ***************************/
    /// <summary>
    /// Thay đổi vị trí trên màn hình
    /// </summary>
    private void CreateTransfrom(int mainActorSittingId)
    {
      // Reads actorProperties and apprehendUI, so Setup must assign both before calling this.
      int sittingId = actorProperties.sittingId;

      //Chuyển vị trí dựa theo sitting id
      Vector3 actorPosition = AppUtils.GetActorInfoLocalPositionBySittingId(sittingId);
      // The seat's base position is remapped through SlicePosition relative to the local player's
      // seat, and the target frame is placed at the same spot.
      transform.localPosition = SlicePosition.GetPositionSliceBySittingId(mainActorSittingId, actorPosition);
      apprehendUI.transform.localPosition = transform.localPosition;
      //Chuyển scale dựa theo sitting id
      Vector3 actorScale = AppUtils.GetActorInfoLocalScaleBySittingId(sittingId);
      transform.localScale = SlicePosition.GetPositionSliceBySittingId(mainActorSittingId, actorScale);
      // The same remapped scale vector is passed down to the child texts and images.
      Rotationtext(SlicePosition.GetPositionSliceBySittingId(mainActorSittingId, actorScale));
    }

    private void Rotationtext(Vector2 pos)
    {
      usernameText.transform.localScale = pos;
      inGameBalanceText.transform.localScale = pos;
      bulletPriceText.transform.localScale = pos;
      textHightScore.transform.localScale = pos;
      imgEffectKillJackpot.transform.localScale = pos;
      killElectricUI.transform.localScale = pos;
      apprehendUI.transform.localScale = pos;
      imgAvatar.transform.localScale = pos;
      // Overrides the earlier name-text assignment, leaving the name at 0.8 of that scale on each
      // axis, e.g. a scale of (-1, 1) becomes (-0.8, 0.8, 0.8).
      usernameText.transform.localScale = new Vector3(0.8f * pos.x, 0.8f * pos.y, 0.8f);
    }

    public void Setup(Actor actor, int mainActorSittingId, ApprehendUI apprehendUI)
    {
      actorLogic = actor;
      actorProperties = actor.ActorProperties;
      this.apprehendUI = apprehendUI;

      //Register
      actor.RegisterActionWhenChangeInfo(ShowActorInfo);

      CreateTransfrom(mainActorSittingId);

      // Stops any effect coroutine still running on this component before the panel is bound
      // again.
      StopAllCoroutines();

      // The panel counts as the local player's when its seat matches the seat passed in, which
      // shows the gun buttons and the pulsing frame.
      SetUIPlayer(actor.ActorProperties.sittingId == mainActorSittingId);
    }

    private void SetUIPlayer(bool isMainPlayer)
    {
      btnGunDown.gameObject.SetActive(isMainPlayer);
      btnGunUp.gameObject.SetActive(isMainPlayer);
      apprehendUI.SetUIPlayer(isMainPlayer);
      // An avatar index past the end of the sprite list is reset to 0 and written back into the
      // shared properties.
      if (actorProperties.avatarID >= BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count)
      {
        actorProperties.avatarID = 0;
      }

      imgAvatar.sprite = BDontDestroySingleton<GameManager>.Instance.AvatarSprites[actorProperties.avatarID];

      SetupVipUI();
    }

    private void SetupVipUI()
    {
      // The VIP icon is shown from level 4 upward and hidden below.
      if (actorProperties.currentLevel >= 4)
      {
        imgIconVip.gameObject.SetActive(true);
      }
      else
      {
        imgIconVip.gameObject.SetActive(false);
      }
    }

    /// <summary>
    /// Hiển thị thông tin.
    /// </summary>
    public void ShowActorInfo()
    {
      // Guards against a call after the properties reference is gone.
      if (actorProperties == null)
      {
        return;
      }

      usernameText.text = AppUtils.formatUsername(actorProperties.nickName, 10);
      inGameBalanceText.text = AppUtils.formatMoney4(actorProperties.money);
    }

    /// <summary>
    /// Hiển thị phần thưởng khi bắn con cá diêm vương hoặc bạch tuột.
    /// </summary>
    public void OnShowHightScore(long value)
    {
      textHightScore.text = AppUtils.formatMoney4(value);
      // A new high score restarts the spin from the beginning instead of stacking a second
      // coroutine.
      if (hightScoreCoroutine != null)
      {
        StopCoroutine(hightScoreCoroutine);
      }
      progressHightScore = 0f;
      if (!hightScore.gameObject.activeInHierarchy)
      {
        hightScore.gameObject.SetActive(true);
        textHightScore.gameObject.SetActive(true);
      }
      hightScoreCoroutine = StartCoroutine(AnimationRotation());
    }

    /// <summary>
    /// Hiệu ứng xoay Highscore khi bắn Thuồng luồng và diêm vương.
    /// </summary>
    private IEnumerator AnimationRotation()
    {
      // Three phases of durationHightScore each (0.5 s by default, 1.5 s in total): the badge
      // turns 0 to 360, 360 to 720 and 720 to 1080 degrees while the text swings 40 to -40, back
      // to 40 and to -40 again. The phase is chosen from the integer part of progressHightScore.
      while (progressHightScore < 3)
      {
        if (progressHightScore < 1)
        {
          progressHightScore += Time.deltaTime / durationHightScore;
          hightScore.transform.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, 0), new Vector3(0, 0, 360), progressHightScore));
          textHightScore.transform.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, 40), new Vector3(0, 0, -40), progressHightScore));
          yield return null;
        }
        else if (1 < progressHightScore && progressHightScore < 2)
        {
          progressHightScore += Time.deltaTime / durationHightScore;
          hightScore.transform.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, 360), new Vector3(0, 0, 720), progressHightScore - 1));
          textHightScore.transform.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, -40), new Vector3(0, 0, 40), progressHightScore - 1));
          yield return null;
        }
        else
        {
          progressHightScore += Time.deltaTime / durationHightScore;
          hightScore.transform.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, 720), new Vector3(0, 0, 1080), progressHightScore - 2));
          textHightScore.transform.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, 40), new Vector3(0, 0, -40), progressHightScore - 2));
          yield return null;
        }
      }

      // Both objects are hidden once progress reaches 3.
      hightScore.gameObject.SetActive(false);
      textHightScore.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hiệu ứng kích thước Text bắn cá điện.
    /// </summary>
    public void ShowEffectKillElectricFish(long total)
    {
      killElectricUI.gameObject.SetActive(true);
      killElectricUI.ShowEffect(total);
    }

    /// <summary>
    /// Hiển thị hiệu ứng giết Jackpot của từng người chơi.
    /// </summary>
    public void ShowEffectKillJackpot()
    {
      // Same restart rule as the high score: the wobble starts again from index 0.
      if (jackpotCoroutine != null)
      {
        StopCoroutine(jackpotCoroutine);
      }
      progressJackpot = 0f;
      index = 0;
      if (!imgEffectKillJackpot.gameObject.activeInHierarchy)
      {
        imgEffectKillJackpot.gameObject.SetActive(true);
      }

      //Bắt đầu hiệu ứng
      jackpotCoroutine = StartCoroutine(AnimationScaleEffectJackpot());
    }

    /// <summary>
    ///  Hiệu ứng scale Text bắn cá jackpot.
    /// </summary>
    IEnumerator AnimationScaleEffectJackpot()
    {
      // index counts half swings, so nine of them at 0.5 s each run for about 4.5 s; progress
      // resets to 0 each time it reaches 1.
      while (index < 9)
      {
        progressJackpot += Time.deltaTime / durationHightScore;
        if (progressJackpot >= 1)
        {
          index++;
          progressJackpot = 0f;
        }

        // Even half swings go from -20 to 20 degrees and odd ones from 20 to -20.
        if (index % 2 == 0)
        {
          imgEffectKillJackpot.transform.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, -20), new Vector3(0, 0, 20), progressJackpot));
          yield return null;
        }
        else
        {
          imgEffectKillJackpot.transform.localRotation = Quaternion.Euler(Vector3.Lerp(new Vector3(0, 0, 20), new Vector3(0, 0, -20), progressJackpot));
          yield return null;
        }
      }

      imgEffectKillJackpot.gameObject.SetActive(false);
    }

    //ĐỔi Gun
    public void ChangeGunButtonClick(bool isAdd)
    {

      // ChangeGunDelayTime is in milliseconds, so a value of 500 ignores clicks within 0.5 s of
      // the last accepted one.
      if (Time.time < lastClickChangeGun + Fishing2ApiConfig.Instance.gameData.GameParameter.ChangeGunDelayTime
          / 1000f)
      {
        return;
      }
      lastClickChangeGun = Time.time;

      if (isAdd)
      {
        // Ids cycle through 1 to 9: up from 9 goes to 1, and down from 1 goes to 9.
        if (actorProperties.currentGunID < 9)
        {
          SendRequestChangTypeGun(actorProperties.currentGunID + 1);
        }
        else
        {
          SendRequestChangTypeGun(1);
        }
      }
      else
      {
        if (actorProperties.currentGunID > 1)
        {
          SendRequestChangTypeGun(actorProperties.currentGunID - 1);
        }
        else
        {
          SendRequestChangTypeGun(9);
        }
      }
    }

    void SendRequestChangTypeGun(int newGunId)
    {
      // Only the offline and in-game screens send anything; any other screen drops the request.
      if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
      {
        LogicOffline.Instance.ListenChangeGun(newGunId, actorProperties.sittingId);
      }
      else if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
      {
        Dictionary<byte, object> changeGunReq = new Dictionary<byte, object>();
        // The online request carries the new gun id under key 1.
        changeGunReq[1] = newGunId;
        SendRequest.MST_Client_Change_Type_Gun(changeGunReq);
      }
    }

    /// <summary>
    /// Cập nhật giá đạn
    /// </summary>
    public void UpdatePriceShot()
    {
      bulletPriceText.text = GetMoneyPerShotByCurrentGunId(actorProperties.currentGunID).ToString();
    }

    /// <summary>
    /// Lấy tiền bắn
    /// </summary>
    /// <returns></returns>
    public long GetMoneyPerShotByCurrentGunId(int gunId)
    {
      // An id that matches none of the nine guns falls back to gun 1's price.
      long moneyPerShot = CONFIG.GUN_ID_1_MONEY;

      if (gunId == CONFIG.GUN_ID_1)
      {
        moneyPerShot = CONFIG.GUN_ID_1_MONEY;
      }
      else if (gunId == CONFIG.GUN_ID_2)
      {
        moneyPerShot = CONFIG.GUN_ID_2_MONEY;
      }
      else if (gunId == CONFIG.GUN_ID_3)
      {
        moneyPerShot = CONFIG.GUN_ID_3_MONEY;
      }
      else if (gunId == CONFIG.GUN_ID_4)
      {
        moneyPerShot = CONFIG.GUN_ID_4_MONEY;
      }
      else if (gunId == CONFIG.GUN_ID_5)
      {
        moneyPerShot = CONFIG.GUN_ID_5_MONEY;
      }
      else if (gunId == CONFIG.GUN_ID_6)
      {
        moneyPerShot = CONFIG.GUN_ID_6_MONEY;
      }
      else if (gunId == CONFIG.GUN_ID_7)
      {
        moneyPerShot = CONFIG.GUN_ID_7_MONEY;
      }
      else if (gunId == CONFIG.GUN_ID_8)
      {
        moneyPerShot = CONFIG.GUN_ID_8_MONEY;
      }
      else if (gunId == CONFIG.GUN_ID_9)
      {
        moneyPerShot = CONFIG.GUN_ID_9_MONEY;
      }

      return moneyPerShot;
    }

    #region Hiệu ứng Mục tiêu
    /// <summary>
    /// Hiệu ứng đánh dấu sẽ đánh các con cá này.
    /// </summary>
    public void EffectTargetInUser(bool isTurnTarget)
    {
      // Turning the target effect off also hides the lock icon.
      imgUserEffectTarget.gameObject.SetActive(isTurnTarget);
      if (!isTurnTarget)
      {
        HideItemLockFish();
      }
    }

    /// <summary>
    /// Hiển thị ảnh mục tiêu khóa vào con cá.
    /// </summary>
    public void LockFishTargetUI(Fish lockFish)
    {
      // The lock icon is created on first use and reused after that.
      if (itemLockFish == null)
      {
        itemLockFish = MiniDragonUtils.createGO(PrefabManager.ItemLockFishPrefab, gameObject);
      }
      itemLockFish.SetActive(true);
      // Parenting the icon to the fish makes it follow the fish, offset by a per-fish-type
      // position.
      itemLockFish.transform.SetParent(lockFish.GetTransform());
      itemLockFish.transform.localPosition = AppUtils.GetPositionLockIconByFishType(lockFish.fishProperties.fishType);
      itemLockFish.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Ẩn ảnh mục tiêu
    /// </summary>
    public void HideItemLockFish()
    {
      // This also creates the icon if it does not exist yet, so it always exists after this call.
      if (itemLockFish == null)
      {
        itemLockFish = MiniDragonUtils.createGO(PrefabManager.ItemLockFishPrefab, gameObject);
      }
      itemLockFish.SetActive(false);
      // Moves the icon back under this panel so it is no longer attached to the fish.
      itemLockFish.transform.SetParent(transform);
    }
    #endregion
    public void Dispose()
    {
      if (itemLockFish != null)
      {
        // The lock icon goes back to the pool manager, while the target frame and the panel itself
        // are destroyed immediately.
        ObjectPoolManager.Inst.RemoveEffect(itemLockFish);
      }
      DestroyImmediate(apprehendUI.gameObject);
      DestroyImmediate(gameObject);
    }
  }
}
