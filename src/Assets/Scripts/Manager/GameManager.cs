using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Config;
using Assets.Scripts.Model;
using Assets.Scripts.Model.CardGameJackpot;
using Assets.Scripts.Server;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The persistent root of the portal: it builds the config, holds the Connector and the logged-in
/// account, shows the shared message and loading panels, and raises the events that screens follow.
/// </summary>
public partial class GameManager : BDontDestroySingleton<GameManager>
{
    /// <summary>
    /// The games, by the id the server and the game buttons use. Some have two names: the lobby's and the
    /// card-game screens' (POKER and Poker are one game).
    /// </summary>
    public enum EGame
    {
        None = 0,
        BaCay = 1,
        BaiCao = 2,
        Poker = 3,
        XiTo = 4,
        Lieng = 5,
        MauBinh = 6,
        TLMN = 7,
        TLMNSolo = 8,
        SamLoc = 9,
        SamLocSolo = 10,
        Tala = 11,
        TalaSolo = 12,
        XocXoc = 13,
        TAIXIU = 14,
        XENG = 15,
        BAUCUACO = 16,
        CATTEPATTUM = 17,
        Ocean = 18,
        OceanOld = 19,
        Tournament = 20,
        PokerTournament = 21,
        BINH = 22,
        BAICAO = BaiCao,
        POKER = Poker,
        XITO = XiTo,
        LIENG = Lieng,
        MAUBINH = MauBinh,
        XOCDIA = XocXoc
    }

    /// <summary>The two moneys: Xu (coin) and Normelor; the Tala screen calls Normelor RICK.</summary>
    public enum EMoneyType
    {
        Coin = 0,
        Normelor = 1,
        COIN = Coin,
        NORMELOR = Normelor,
        RICK = Normelor
    }

    public enum EMiniGame
    {
        LuckyWild,
        MiniPoker,
        PhucSinh,
        VQMM
    }

    public enum EUserState
    {
        NotLogin,
        NotChooseGame,
        NotChooseRoom,
        NOT_SIGN_IN = NotLogin
    }

    public static GameConfig GameConfig;
    public static event Action OnGetConfigDone;
    public static event Action OnLoginSuccess;
    public static event Action OnGetAccountInfo;
    public static event Action<JackpotInfo> OnGetJackpotSuccess;
    /// <summary>The bundles' versions by name, from the bundle manifest; null while no manifest is loaded.</summary>
    public static Dictionary<string, Hash128> AssetBundleHash128;

    public bool IsUseAlphaConfig = true;
    public Connector Connector;
    public MenuManager MenuManager;
    public AccountModel AccountInfo;
    public StockAccount StockAccount;
    public List<Sprite> AvatarSprites = new List<Sprite>();
    public EUserState UserState;
    public bool IsInLobby;
    public bool IsSatisfyCondition;
    public bool IsSlotGame;

    /// <summary>The game chosen in the lobby, its hub and its chat channel (set by MenuManager.ChooseGame).</summary>
    public EGame CurGame;
    public CardGameHub CurGameHub;
    public string ChatChannelCurGame;

    /// <summary>The shared overlays, handed over by QuickLinkLoader.InitQuickLink.</summary>
    public FlashMessageManager Message;
    public MessageConfirm MessageConfirmer;
    public MessageConfirm MessageYesNoConfirmer;
    public GameObject Loading;
    public GameObject Reconnecting;
    public GameObject LoadingScene;
    public GameObject VqmmVip;
    public GameObject BtnQuickLink;
    public GameObject BtnListJackPot;

    public DomainConfig DomainInfo
    {
        get { return GameConfig.DomainConfig; }
    }

    protected override void Awake()
    {
        base.Awake();
        if (Instance != this) return;

        GameConfig = IsUseAlphaConfig ? GameConfig.GetConfigAlpha() : GameConfig.GetConfigPublic();
        if (Connector == null) Connector = GetComponent<Connector>() ?? gameObject.AddComponent<Connector>();
        Connector.AuthenCookieName = GameConfig.AuthenCookieName;
        CreateHubs();
    }

    /// <summary>The portal's hubs live on this object; each area's part creates its own.</summary>
    partial void CreateHubs();

    /// <summary>What each area's hubs do once the player is logged in.</summary>
    partial void OnLogin();

    /// <summary>Loads the server's settings (JsonConfigURL) into GameConfig and the bundles' versions, then raises OnGetConfigDone.</summary>
    private void Start()
    {
        Connector.GET(DomainInfo.JsonConfigURL, false, response =>
        {
            if (response.IsSuccess)
            {
                var server = JsonConvert.DeserializeObject<GameConfig>(response.DataAsText);
                GameConfig.Status = server.Status;
                GameConfig.ServerMessage = server.ServerMessage;
                GameConfig.UpdateURL = server.UpdateURL;
                GameConfig.IapVersion = server.IapVersion;
                GameConfig.InReview = server.InReview;
            }
            StartCoroutine(LoadAssetBundleHash());
        }, () => StartCoroutine(LoadAssetBundleHash()));
    }

    /// <summary>Fills AssetBundleHash128 from the game bundles' manifest: each bundle's name in lower case and its hash.</summary>
    private IEnumerator LoadAssetBundleHash()
    {
        var url = DomainInfo.AssetBundleUrl + AssetBundleManager.UrlGameAsset() + "GameAsset";
        yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(url, default(Hash128)));
        var bundle = AssetBundleManager.GetAssetBundle(url);
        if (bundle != null)
        {
            var manifest = bundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            AssetBundleHash128 = new Dictionary<string, Hash128>();
            foreach (var name in manifest.GetAllAssetBundles()) AssetBundleHash128[name.ToLower()] = manifest.GetAssetBundleHash(name);
        }
        if (OnGetConfigDone != null) OnGetConfigDone();
    }

    public void ShowMessage(string message, float timeOut = 0)
    {
        Debug.Log(message);
        if (Message != null) Message.ShowMessage(message, timeOut);
    }

    public void ShowLoading()
    {
        if (Loading != null) Loading.SetActive(true);
    }

    public void HideLoading()
    {
        if (Loading != null) Loading.SetActive(false);
    }

    public void LoginOK()
    {
        Connector.IsLogin = true;
        UserState = EUserState.NotChooseGame;
        HideLoading();
        if (LoginManager.Instance != null) LoginManager.Instance.gameObject.SetActive(false);
        OnLogin();
        if (OnLoginSuccess != null) OnLoginSuccess();
        Connector.GetAccountInfo();
    }

    public void LoginOTP()
    {
        HideLoading();
        LoginManager.Instance.ShowOtp();
    }

    public void LoginFail()
    {
        Connector.IsLogin = false;
        HideLoading();
    }

    public void ShowAccountInfo()
    {
        if (OnGetAccountInfo != null) OnGetAccountInfo();
    }

    public void CallGetAccountInfo()
    {
        Connector.GetAccountInfo();
    }

    public void GetJackpotSuccess(JackpotInfo info)
    {
        if (OnGetJackpotSuccess != null) OnGetJackpotSuccess(info);
    }

    public void HideReconnect()
    {
        if (Reconnecting != null) Reconnecting.SetActive(false);
    }

    public void OnGameReconnecting()
    {
        if (Reconnecting != null) Reconnecting.SetActive(true);
    }

    public void OnGameReconnected()
    {
        HideReconnect();
    }

    /// <summary>The game's hub closed: back to the lobby.</summary>
    public void OnGameClosed()
    {
        HideReconnect();
        CurGameHub = null;
        UserState = EUserState.NotChooseGame;
        LoadScene("MenuScene");
    }

    /// <summary>The server stopped the game's hub: back to the lobby, with its reason.</summary>
    public void StopGame(string reason)
    {
        if (CurGameHub != null) CurGameHub.Reset();
        OnGameClosed();
        ShowMessage(reason, 3);
    }

    /// <summary>The server ended the session (the account logged in elsewhere): out of the game and logged out.</summary>
    public void ForceLogout(string reason)
    {
        StopGame(reason);
        Connector.Logout();
        UserState = EUserState.NotLogin;
    }

    public void QuitApp()
    {
        Application.Quit();
    }

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
