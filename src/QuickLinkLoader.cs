/*
 * Builds a shared set of overlay UI objects (quick-link panel and button, jackpot-list button,
 * profile, message boxes, loading and reconnecting screens) from the prefab fields and attaches
 * them to a canvas. Each instance is cached in a private field, so a repeat call reuses whatever
 * still exists and only moves it onto the newly found canvas. InitQuickLink finds the canvas,
 * derives a scale from its CanvasScaler, parents, scales, positions and orders every instance,
 * then hands the references to GameManager and links the quick-link button and panel to each
 * other. InitQuickLink must run before either position setter, because both setters dereference
 * cached instances.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QuickLinkLoader : BDontDestroySingleton<QuickLinkLoader>
{
    private static QuickLinkLoader _instance;
    private Canvas _myCanvas;
    public GameObject ObjQuickLink;
    public GameObject ObjQuickLinkBtn;
    public GameObject ObjProfile;
    public GameObject ObjMessage;
    public GameObject ObjMessageConfirm;
    public GameObject ObjMessageConfirmYesNo;
    public GameObject ObjNotify;
    public GameObject ObjLoading;
    public GameObject ObjReconnecting;
    public GameObject ObjLoadingScene;
    public GameObject ObjVqmmVip;
    private GameObject _quickLinkIns;
    private GameObject _quickLinkBtnIns;
    private GameObject _profileIns;
    private GameObject _message;
    private GameObject _messageConfirm;
    private GameObject _messageConfirmYesNo;
    public GameObject BtnListJackpot;
    private GameObject _objNotifyIns;
    private GameObject _objLoading;
    private GameObject _objReconnecting;
    private GameObject _objLoadingScene;
    private GameObject _objVqmmVip;
    private GameObject _btnListJackpot;

    /// <summary>
    /// pos is the first sibling index for the overlays, which take pos to pos + 10 in a fixed
    /// order; listJackpotType only picks which jackpot panel QuickLinkManager shows.
    /// </summary>
    public void InitQuickLink(int pos, string canvasName = "Canvas", LIST_JACKPOT_TYPE listJackpotType = LIST_JACKPOT_TYPE.SLOT)
    {
        var canvas = GameObject.Find(canvasName);
        // Falls back to the first Canvas Unity finds when no object has the given name, or the
        // named object's Canvas component is used even if it is null.
        _myCanvas = canvas != null ? canvas.GetComponent<Canvas>() : FindObjectOfType<Canvas>();
        // With no canvas, the method returns before creating anything, so the cached fields stay
        // as they were.
        if (_myCanvas == null)
        {
            return;
        }

        float ratio = 1;
        try
        {
            // Scale is the larger of the two axis ratios against a 1280x720 base; for example,
            // 1920x1080 gives max(1.5, 1.5) = 1.5, and 1280x800 gives max(1, 1.11) = 1.11.
            ratio = Mathf.Max(_myCanvas.GetComponent<CanvasScaler>().referenceResolution.x / 1280,
                _myCanvas.GetComponent<CanvasScaler>().referenceResolution.y / 720);
        }
        catch (Exception e)
        {
            // A canvas without a CanvasScaler makes the access above throw; it is caught here and
            // the scale stays 1.
            Debug.Log(e.Message);
            ratio = 1;
        }

        // Unity's null check is also true for destroyed objects, so any instance destroyed since
        // the last call is created again here.
        if (_quickLinkBtnIns == null)
        {
            _quickLinkBtnIns = Instantiate(ObjQuickLinkBtn);
        }

        if (_btnListJackpot == null)
        {
            _btnListJackpot = Instantiate(BtnListJackpot);
        }

        if (_quickLinkIns == null)
        {
            _quickLinkIns = Instantiate(ObjQuickLink);
        }
        _quickLinkIns.SetActive(true);
        if (_profileIns == null)
        {
            _profileIns = Instantiate(ObjProfile);
        }

        if (_objVqmmVip == null)
        {
            _objVqmmVip = Instantiate(ObjVqmmVip);
        }

        if (_message == null)
        {
            _message = Instantiate(ObjMessage);
        }
        if (_messageConfirm == null)
        {
            _messageConfirm = Instantiate(ObjMessageConfirm);
        }
        if (_messageConfirmYesNo == null)
        {
            _messageConfirmYesNo = Instantiate(ObjMessageConfirmYesNo);
        }
        if (_objLoading == null)
        {
            _objLoading = Instantiate(ObjLoading);
        }
        if (_objReconnecting == null)
        {
            _objReconnecting = Instantiate(ObjReconnecting);
        }
        if (_objLoadingScene == null)
        {
            _objLoadingScene = Instantiate(ObjLoadingScene);
        }

        // The profile panel is initialised again on every call, not only when it is first created.
        _profileIns.GetComponent<PanelProfile>().Init();

        _quickLinkIns.transform.SetParent(_myCanvas.transform);
        _btnListJackpot.transform.SetParent(_myCanvas.transform);
        _quickLinkBtnIns.transform.SetParent(_myCanvas.transform);
        _profileIns.transform.SetParent(_myCanvas.transform);
        _objVqmmVip.transform.SetParent(_myCanvas.transform);
        _message.transform.SetParent(_myCanvas.transform);
        _messageConfirm.transform.SetParent(_myCanvas.transform);
        _messageConfirmYesNo.transform.SetParent(_myCanvas.transform);
        _objLoading.transform.SetParent(_myCanvas.transform);
        _objReconnecting.transform.SetParent(_myCanvas.transform);
        _objLoadingScene.transform.SetParent(_myCanvas.transform);
        
            
        _quickLinkIns.transform.localPosition = Vector2.zero ;
        _quickLinkIns.transform.localScale = new Vector3(ratio, ratio,1);
        var canvasScaler = _myCanvas.GetComponent<CanvasScaler>();
        var referenceResolution = canvasScaler != null ? canvasScaler.referenceResolution : new Vector2(1280, 720);
        // Places the quick-link button near the top-right corner in canvas units; with a 1280x720
        // reference it lands at (560, 240).
        _quickLinkBtnIns.transform.localPosition = new Vector2(referenceResolution.x / 2 - 80, referenceResolution.y / 2 - 120);
        _quickLinkBtnIns.transform.localScale = new Vector3(ratio, ratio,1);
        // The jackpot-list button sits 100 scaled units left of the quick-link button, for example
        // at (460, 240) when the scale is 1.
        _btnListJackpot.transform.localPosition = new Vector3(_quickLinkBtnIns.transform.localPosition.x - 100 * ratio, _quickLinkBtnIns.transform.localPosition.y);
        _btnListJackpot.transform.localScale = new Vector3(ratio, ratio,1);
        _profileIns.transform.localPosition = Vector2.zero;
        _profileIns.transform.localScale = new Vector3(ratio, ratio, 1);
        _objVqmmVip.transform.localPosition = Vector2.zero;
        _objVqmmVip.transform.localScale = new Vector3(ratio, ratio, 1);
        _message.transform.localPosition = Vector2.zero;
        _message.transform.localScale = new Vector3(ratio, ratio, 1);
        _messageConfirm.transform.localPosition = Vector2.zero;
        _messageConfirm.transform.localScale = new Vector3(ratio, ratio, 1);
        _messageConfirmYesNo.transform.localPosition = Vector2.zero;
        _messageConfirmYesNo.transform.localScale = new Vector3(ratio, ratio, 1);
        _objLoading.transform.localPosition = Vector2.zero;
        _objLoading.transform.localScale = new Vector3(ratio, ratio, 1);
        _objReconnecting.transform.localPosition = Vector2.zero;
        _objReconnecting.transform.localScale = new Vector3(ratio, ratio, 1);
        _objLoadingScene.transform.localPosition = Vector3.zero;
        _objLoadingScene.transform.localScale = new Vector3(ratio, ratio,1);
        var loadingSceneRect = _objLoadingScene.GetComponent<RectTransform>();
        loadingSceneRect.offsetMax =  new Vector2(1, 1);
        loadingSceneRect.offsetMin =  new Vector2(1, 1);
        // The button and panel hold references to each other, so this wiring must follow their
        // instantiation.
        _quickLinkBtnIns.GetComponent<QuickLinkButton>().PanelQuickLink = _quickLinkIns;
        _quickLinkIns.GetComponent<QuickLinkManager>().BtnQuickLink = _quickLinkBtnIns;
        // Without a GameManager the overlays are still built, but nothing outside this class
        // receives references to them.
        if (GameManager.Instance != null)
        {
            GameManager.Instance.BtnQuickLink = _quickLinkBtnIns;
            GameManager.Instance.BtnListJackPot = _btnListJackpot;
            GameManager.Instance.VqmmVip = _objVqmmVip;
            GameManager.Instance.Message = _message.GetComponent<FlashMessageManager>();
            GameManager.Instance.MessageConfirmer = _messageConfirm.GetComponent<MessageConfirm>();
            GameManager.Instance.MessageYesNoConfirmer = _messageConfirmYesNo.GetComponent<MessageConfirm>();
            GameManager.Instance.Loading = _objLoading;
            GameManager.Instance.Reconnecting = _objReconnecting;
            GameManager.Instance.LoadingScene = _objLoadingScene;
        }

        // Later siblings draw on top in Unity UI, so with this ordering the loading-scene overlay
        // covers the other overlays and the quick-link panel lies beneath them.
        _quickLinkIns.transform.SetSiblingIndex(pos);
            _quickLinkBtnIns.transform.SetSiblingIndex(pos + 1);
            _btnListJackpot.transform.SetSiblingIndex(pos + 2);
            _profileIns.transform.SetSiblingIndex(pos + 3);
            _objVqmmVip.transform.SetSiblingIndex(pos + 4);
            _message.transform.SetSiblingIndex(pos + 5);
            _messageConfirm.transform.SetSiblingIndex(pos + 6);
            _messageConfirmYesNo.transform.SetSiblingIndex(pos + 7);
            _objLoading.transform.SetSiblingIndex(pos + 8);
            _objReconnecting.transform.SetSiblingIndex(pos + 9);
            _objLoadingScene.transform.SetSiblingIndex(pos + 10);
            
            // The notification header is created only when a GameManager exists, the current game
            // is not a slot game, and no MultiSlotManager instance is present.
            if (GameManager.Instance != null && !GameManager.Instance.IsSlotGame && !MultiSlotManager.Instance)
            {
                if (_objNotifyIns == null)
                {
                    _objNotifyIns = Instantiate(ObjNotify);
                }
                _objNotifyIns.GetComponent<NotifyHeaderManager>().Init();
                _objNotifyIns.transform.SetParent(_myCanvas.transform);
                // The header is placed higher in the lobby (y 270) than elsewhere (y 333), and it
                // keeps scale 1 instead of the canvas ratio.
                _objNotifyIns.transform.localPosition = GameManager.Instance.IsInLobby ? new Vector3(0, 270) : new Vector3(0, 333);
                _objNotifyIns.transform.localScale = Vector3.one;
                _objNotifyIns.transform.SetSiblingIndex(GameManager.Instance.IsInLobby ? pos - 5 : pos);
            }
            // The two buttons are shown only for a logged-in user.
            _quickLinkBtnIns.SetActive(GameManager.Instance != null && GameManager.Instance.Connector.IsLogin);
            _btnListJackpot.SetActive(GameManager.Instance != null && GameManager.Instance.Connector.IsLogin);
            if (GameManager.Instance != null && GameManager.GameConfig != null)
            {
                // This runs after the login check, so a positive InReview value always hides both
                // buttons regardless of login.
                if (GameManager.GameConfig.InReview > 0)
                {
                    _quickLinkBtnIns.SetActive(false);
                    _btnListJackpot.SetActive(false);
                }
            }

            if (listJackpotType == LIST_JACKPOT_TYPE.FISHING)
            {
                // Assumes QuickLinkManager.Instance is already available at this point.
                QuickLinkManager.Instance.PanelListJackpot = QuickLinkManager.Instance.PanelListFishingJackpot;
            }
            else
            {
                QuickLinkManager.Instance.PanelListJackpot = QuickLinkManager.Instance.PanelListSlotJackpot;
            }
    }

    /// <summary>
    /// Overrides the default corner position set during InitQuickLink.
    /// </summary>
    public void SetBtnQuickLinkPosition(Vector3 localPosition)
    {
        _quickLinkBtnIns.transform.localPosition = localPosition;
    }
    
    public void SetBtnListJackpotPosition(Vector3 localPosition)
    {
        _btnListJackpot.transform.localPosition = localPosition;
    }
}
