using System;
using System.Collections;
using Assets.Scripts.Config;
using Assets.Scripts.Model;
using Assets.Scripts.Server;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The persistent root of the portal: it builds the config, holds the Connector and the logged-in
/// account, shows the shared message and loading panels, and raises the events that screens follow.
/// </summary>
public class GameManager : BDontDestroySingleton<GameManager>
{
    public enum EGame
    {
        None = 0,
        BAICAO,
        LIENG,
        XITO,
        MAUBINH,
        CATTEPATTUM,
        TLMN,
        XOCDIA,
        TAIXIU,
        BINH,
        POKER,
        BAUCUACO,
        XENG
    }

    public static GameConfig GameConfig;
    public static event Action OnGetConfigDone;
    public static event Action OnLoginSuccess;
    public static event Action OnGetAccountInfo;

    public bool IsUseAlphaConfig = true;
    public Connector Connector;
    public MenuManager MenuManager;
    public AccountModel AccountInfo;

    /// <summary>Shared panels from the scene: the message popup (with its Text) and the loading overlay.</summary>
    public GameObject Message;
    public Text TxtMessage;
    public GameObject Loading;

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
    }

    private void Start()
    {
        if (OnGetConfigDone != null) OnGetConfigDone();
    }

    public void ShowMessage(string message, float timeOut = 0)
    {
        Debug.Log(message);
        if (TxtMessage != null) TxtMessage.text = message;
        if (Message == null) return;
        Message.SetActive(true);
        if (timeOut > 0) StartCoroutine(HideMessage(timeOut));
    }

    private IEnumerator HideMessage(float timeOut)
    {
        yield return new WaitForSeconds(timeOut);
        Message.SetActive(false);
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
        HideLoading();
        if (LoginManager.Instance != null) LoginManager.Instance.gameObject.SetActive(false);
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

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
