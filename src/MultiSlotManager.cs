/*
 * Runs a screen that hosts four slot games at once. Each game is a canvas loaded from an asset
 * bundle and driven through its own ScriptButtonSlot button. Awake builds the bundle list, and
 * Start downloads and instantiates each canvas in turn before looping an intro animation. Choosing
 * a game activates only its canvas and fetches its hub on first use. The hubs' static join, result
 * and jackpot events feed per-game handlers that store the latest GamePlayer data, set the
 * button's flags and effects, and decide whether a further automatic spin runs. Automatic spinning
 * depends on the button Status being MinimizeAuto: a qualifying result starts a coroutine that
 * waits three seconds and spins again only if that status still holds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Used as a singleton; GetScriptButtonSlot below reads its buttons through
/// BSingleton&lt;MultiSlotManager&gt;.Instance rather than through this object.
/// </summary>
public class MultiSlotManager : BSingleton<MultiSlotManager>
{

    #region Variables

    /// <summary>
    /// Every loaded canvas is parented under this object, takes its layer and renders through its
    /// Camera component, so the object must carry a Camera.
    /// </summary>
    [SerializeField]
    public GameObject MainCamera;

    public ScriptButtonSlot BtnVqr;
    public ScriptButtonSlot BtnOlympia;
    public ScriptButtonSlot BtnOcean;
    public ScriptButtonSlot BtnDancing;

    /// <summary>
    /// These hold the latest GamePlayer for each game and are replaced on every join and spin
    /// result. The minimized auto-spin methods read lines, bet and AutoSpin from them.
    /// </summary>
    public Normelor.Slot.VuongQuocNormelor.GamePlayer VqrData;
    public Normelor.Slot.Ocean.GamePlayer OceanData;
    public Normelor.Slot.Dancing.GamePlayer DancingData;
    public Normelor.Slot.Olympia.GamePlayer OlympiaData;

    public Button BtnLobby;
    public GameObject PopupConfirm;
    public TextNumberHelper TextNormelorBalance;

    /// <summary>
    /// Intro object whose AnimationControl is cycled by ShowIntroAnim; it is hidden as soon as any
    /// game is chosen.
    /// </summary>
    public GameObject MultiSlotStart;
    [SerializeField]
    public List<string> AssetBundleName = new List<string>();
    readonly List<SlotBundleModel> _assetBundle = new List<SlotBundleModel>();


    /// <summary>
    /// Holds one canvas per GameType and is filled as each bundle finishes loading; OnChooseGame
    /// toggles the entries.
    /// </summary>
    readonly Dictionary<GameType, Canvas> _listCans = new Dictionary<GameType, Canvas>();
    /// <summary>
    /// Download description for one game canvas: the asset name, the full bundle URL and the
    /// version hash.
    /// </summary>
    public class SlotBundleModel
    {
        public SlotBundleModel(string assetName, string bundleName, Hash128 bundleHash)
        {
            AssetName = assetName;
            BundleName = bundleName;
            BundleHash = bundleHash;
        }
        public string AssetName { get; set; }
        public string BundleName { get; set; }
        public Hash128 BundleHash { get; set; }
    }

    /// <summary>
    /// Internal key for canvases and lobby button clicks; the public auto-spin methods use the
    /// separate SlotGame type instead.
    /// </summary>
    private enum GameType
    {
        Vqr = 0,
        Olympia = 1,
        Ocean = 2,
        Dancing = 3,
    }
    #region HUB
    Normelor.Slot.VuongQuocNormelor.VQRHub _vqrHub = null;
    Normelor.Slot.Ocean.OceanHub _oceanHub = null;
    Normelor.Slot.Dancing.DancingHub _dancingHub = null;
    Normelor.Slot.Olympia.OlympiaHub _olympiaHub = null;

    #endregion

    #region GamePlay
    /// <summary>
    /// Copied from the last Dancing result's TotalAutoSpin. The next automatic Dancing spin runs
    /// only while this is above zero.
    /// </summary>
    [HideInInspector]
    public int DancingAutoSpinTimes = 0;
    [HideInInspector]
    public int OlympiaAutoSpinTimes = 0;
    public Sprite SprStop;
    public Sprite SprStart;
    #endregion
    #endregion

    #region Event

    /// <summary>
    /// Init runs here so _assetBundle is already filled when Start launches LoadAllAsset.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    /// <summary>
    /// The hub events are static, so each handler is added here and removed in OnDisable. Without
    /// the removal the static events would keep calling into a disabled or destroyed manager.
    /// </summary>
    private void OnEnable()
    {
        Normelor.Slot.VuongQuocNormelor.VQRHub.VQRJoingame += VQRJoinGame;
        Normelor.Slot.VuongQuocNormelor.VQRHub.VQRResult += VQRResultSpin;
        Normelor.Slot.VuongQuocNormelor.VQRHub.VQRJackpot += VQRUpdateJackpot;
        Normelor.Slot.Ocean.OceanHub.OceanJoingame += OceanJoinGame;
        Normelor.Slot.Ocean.OceanHub.OceanResult += OceanResultSpin;
        Normelor.Slot.Ocean.OceanHub.OceanJackpot += OceanUpdateJackpot;
        Normelor.Slot.Dancing.DancingHub.DancingJoingame += DancingJoinGame;
        Normelor.Slot.Dancing.DancingHub.DancingResult += DancingResultSpin;
        Normelor.Slot.Dancing.DancingHub.DancingJackpot += DancingUpdateJackpot;
        Normelor.Slot.Olympia.OlympiaHub.OlympiaJoingame += OlympiaJoinGame;
        Normelor.Slot.Olympia.OlympiaHub.OlympiaResult += OlympiaResultSpin;
        Normelor.Slot.Olympia.OlympiaHub.OlympiaJackpot += OlympiaUpdateJackpot;
    }

    private void OnDisable()
    {
        Normelor.Slot.VuongQuocNormelor.VQRHub.VQRJoingame -= VQRJoinGame;
        Normelor.Slot.VuongQuocNormelor.VQRHub.VQRResult -= VQRResultSpin;
        Normelor.Slot.VuongQuocNormelor.VQRHub.VQRJackpot -= VQRUpdateJackpot;
        Normelor.Slot.Ocean.OceanHub.OceanJoingame -= OceanJoinGame;
        Normelor.Slot.Ocean.OceanHub.OceanResult -= OceanResultSpin;
        Normelor.Slot.Ocean.OceanHub.OceanJackpot -= OceanUpdateJackpot;
        Normelor.Slot.Dancing.DancingHub.DancingJoingame -= DancingJoinGame;
        Normelor.Slot.Dancing.DancingHub.DancingResult -= DancingResultSpin;
        Normelor.Slot.Dancing.DancingHub.DancingJackpot -= DancingUpdateJackpot;
        Normelor.Slot.Olympia.OlympiaHub.OlympiaJoingame -= OlympiaJoinGame;
        Normelor.Slot.Olympia.OlympiaHub.OlympiaResult -= OlympiaResultSpin;
        Normelor.Slot.Olympia.OlympiaHub.OlympiaJackpot -= OlympiaUpdateJackpot;
    }

    /// <summary>
    /// The balance text starts from the GameManager account value; each spin result later animates
    /// it to a new value.
    /// </summary>
    void Start()
    {
        BDontDestroySingleton<QuickLinkLoader>.Instance.InitQuickLink(5, "QuickLinkCanvas", LIST_JACKPOT_TYPE.SLOT);
        StartCoroutine(LoadAllAsset());
        TextNormelorBalance.GetComponent<Text>().text = Utils.NumberGroup(BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance);
        BtnVqr.GetComponent<Button>().onClick.AddListener(() => OnChooseGame(GameType.Vqr));
        BtnOlympia.GetComponent<Button>().onClick.AddListener(() => OnChooseGame(GameType.Olympia));
        BtnOcean.GetComponent<Button>().onClick.AddListener(() => OnChooseGame(GameType.Ocean));
        BtnDancing.GetComponent<Button>().onClick.AddListener(() => OnChooseGame(GameType.Dancing));
        BtnLobby.onClick.AddListener(OnClickLobby);
    }
    #endregion

    private void Init()
    {
        foreach (var assetName in AssetBundleName)
        {
            // The URL is the domain's asset bundle root, plus the game asset path, plus the
            // lowercased name. The same lowercased name is the key for the version hash lookup.
            var link = BDontDestroySingleton<GameManager>.Instance.DomainInfo.AssetBundleUrl + AssetBundleManager.UrlGameAsset() + assetName.ToLower();
            Hash128 hashVersion;
            GameManager.AssetBundleHash128.TryGetValue(assetName.ToLower(), out hashVersion);
            _assetBundle.Add(new SlotBundleModel(assetName, link, hashVersion));
        }
    }
    /// <summary>
    /// Maps an asset name to its GameType. Any unrecognised name falls back to Vqr, so it would
    /// share the VQR canvas key.
    /// </summary>
    GameType ConvertGameType(string type)
    {
        switch (type)
        {
            case "VQRCanvas":
                return GameType.Vqr;
            case "DancingCanvas":
                return GameType.Dancing;
            case "OlympiaCanvas":
                return GameType.Olympia;
            case "OceanCanvas":
                return GameType.Ocean;
        }
        return GameType.Vqr;
    }
    /// <summary>
    /// Bundles load one after another because each LoadAsset coroutine is yielded on. The loading
    /// overlay stays up until the last one finishes, and only then does the intro loop start.
    /// </summary>
    private IEnumerator LoadAllAsset()
    {
        BDontDestroySingleton<GameManager>.Instance.ShowLoading();
        foreach (var asset in _assetBundle)
        {
            yield return StartCoroutine(LoadAsset(asset.AssetName, asset.BundleName, asset.BundleHash));
        }
        BDontDestroySingleton<GameManager>.Instance.HideLoading();
        StartCoroutine(ShowIntroAnim());
    }
    /// <summary>
    /// Downloads the bundle, then loads the named asset asynchronously as a GameObject. If the
    /// asset is missing or is not a GameObject, no canvas is added and that game's button then
    /// activates nothing.
    /// </summary>
    private IEnumerator LoadAsset(string assetName, string bundleName, Hash128 bundleHash)
    {
        yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(bundleName, bundleHash));
        var ab = AssetBundleManager.GetAssetBundle(bundleName);
        var abRequest = ab.LoadAssetAsync(assetName, typeof(GameObject));
        yield return abRequest;
        var obj = abRequest.asset as GameObject;
        if (obj != null)
        {
            AddCanvasToScene(assetName, obj);
        }
    }
    /// <summary>
    /// The copy starts inactive, so it stays hidden until OnChooseGame activates it. Dictionary.Add
    /// throws on a repeated key, so each asset name must map to a distinct GameType.
    /// </summary>
    void AddCanvasToScene(string assetName, GameObject obj)
    {
        var tmpCan = Instantiate(obj);
        tmpCan.SetActive(false);
        tmpCan.transform.SetParent(MainCamera.transform);
        tmpCan.layer = MainCamera.layer;
        var canvas = tmpCan.GetComponent<Canvas>();
        canvas.worldCamera = MainCamera.GetComponent<Camera>();
        canvas.sortingLayerName = "Slot";
        _listCans.Add(ConvertGameType(assetName), canvas);
    }
    /// <summary>
    /// Cycles four animation states, two seconds each, with no exit condition. It runs for as long
    /// as this component's object stays active.
    /// </summary>
    IEnumerator ShowIntroAnim()
    {
        while (true)
        {
            MultiSlotStart.GetComponent<AnimationControl>().Play("1");
            yield return new WaitForSeconds(2f);
            MultiSlotStart.GetComponent<AnimationControl>().Play("2");
            yield return new WaitForSeconds(2f);
            MultiSlotStart.GetComponent<AnimationControl>().Play("3");
            yield return new WaitForSeconds(2f);
            MultiSlotStart.GetComponent<AnimationControl>().Play("4");
            yield return new WaitForSeconds(2f);
        }
    }
    /// <summary>
    /// Reset Hub nếu có
    /// </summary>
    private void OnDestroy()
    {
        // Only hubs fetched in OnChooseGame are non-null, so games that were never opened are left
        // alone.
        if (_vqrHub != null)
        {
            _vqrHub.Reset();
        }
        if (_olympiaHub != null)
        {
            _olympiaHub.Reset();
        }
        if (_oceanHub != null)
        {
            _oceanHub.Reset();
        }
        if (_dancingHub != null)
        {
            _dancingHub.Reset();
        }
    }
    #region SLOT VQR
    /// <summary>
    /// Hàm set data Vuong Quoc Normelor sau khi đã join game
    /// </summary>
    /// <param name="data"></param>
    void VQRJoinGame(Normelor.Slot.VuongQuocNormelor.GamePlayer data)
    {
        // Marks the button as joined and shows the joined bet on it, so later results and auto
        // spins have data to work from.
        VqrData = data;
        BtnVqr.IsJoinGame = true;
        BtnVqr.SetBetValue(data.BetValue);
    }
    /// <summary>
    /// Hàm set kết quả sau spin (VQR)
    /// </summary>
    /// <param name="data"></param>
    void VQRResultSpin(Normelor.Slot.VuongQuocNormelor.GamePlayer data)
    {
        VqrData = data;
        BtnVqr.SetBetValue(data.BetValue);
        // All four flags are cleared first, so each result sets only the ones it earns.
        BtnVqr.IsJackpot = false;
        BtnVqr.IsBigWin = false;
        BtnVqr.IsBonus = false;
        BtnVqr.IsFreeSpin = false;
        //set lại prizevalue
        if (BtnVqr.Status != ESlotState.Showing)
        {
            BtnVqr.SetPrizeValue(data.SpinData.TotalPrizeValue);
        }
        TextNormelorBalance.StartSetValueWithDelay(data.Account.NormelorBalance, 2);
        if (data.SpinData.IsJackpot)
        {
            BtnVqr.EffectJackpot(data.SpinData.TotalPrizeValue);
            BtnVqr.IsJackpot = true;
        }
        // A big win needs at least 100 times the button's bet and no jackpot. For example, with a
        // bet of 1,000 a prize of 100,000 qualifies and 99,999 does not.
        if (data.SpinData.TotalPrizeValue >= BtnVqr.BetValue * 100 && !BtnVqr.IsJackpot)
        {
            BtnVqr.IsBigWin = true;
            BtnVqr.EffectBigwin(data.SpinData.TotalPrizeValue);
        }
        // Any GoldMinerData that differs from string.Empty marks the result as a bonus.
        if (data.SpinData.GoldMinerData != string.Empty)
        {
            BtnVqr.IsBonus = true;
            BtnVqr.EffecBonus();
        }
        if (data.SpinData.TotalFreeSpin > 0)
        {
            BtnVqr.IsFreeSpin = true;
            BtnVqr.EffectFreeSpin(data.SpinData.TotalFreeSpin);
        }
        // Automatic play continues when there is no jackpot and the prize is at most 8,000 times
        // the bet; a bet of 1,000 allows up to 8,000,000. A big win between 100x and 8,000x does
        // not stop it. The coroutine itself checks for MinimizeAuto, so a button in any other
        // status does nothing.
        if (!BtnVqr.IsJackpot && data.SpinData.TotalPrizeValue <= BtnVqr.BetValue * 8000)
        {
            StartCoroutine(IE_VQRMinimizeSpin());
        }
        else
        if (BtnVqr.Status == ESlotState.MinimizeAuto)
        {
            // A jackpot, or a prize above 8,000 times the bet, ends automatic play. AutoSpin is
            // cleared on the stored data and the button drops back to plain Minimize.
            SetDataStopAuto(SlotGame.VQR);
            BtnVqr.Status = ESlotState.Minimize;
            BtnVqr.Minimize();
        }
    }

    void VQRUpdateJackpot(long jackpot)
    {
        BtnVqr.UpdateJackpot(jackpot);
    }
    #endregion


    #region SLOT OCEAN
    /// <summary>
    /// Same join flow as VQRJoinGame, applied to the Ocean button and data.
    /// </summary>
    void OceanJoinGame(Normelor.Slot.Ocean.GamePlayer data)
    {
        OceanData = data;
        BtnOcean.IsJoinGame = true;
        BtnOcean.SetBetValue(data.BetValue);
    }
    /// <summary>
    /// Mirrors VQRResultSpin step for step, with the same 100x big-win and 8,000x continue
    /// thresholds.
    /// </summary>
    void OceanResultSpin(Normelor.Slot.Ocean.GamePlayer data)
    {
        OceanData = data;
        BtnOcean.SetBetValue(data.BetValue);
        BtnOcean.IsJackpot = false;
        BtnOcean.IsBigWin = false;
        BtnOcean.IsBonus = false;
        BtnOcean.IsFreeSpin = false;
        //set lại prizevalue
        if (BtnOcean.Status != ESlotState.Showing)
        {
            BtnOcean.SetPrizeValue(data.SpinData.TotalPrizeValue);
        }
        TextNormelorBalance.StartSetValueWithDelay(data.Account.NormelorBalance, 2);
        if (data.SpinData.IsJackpot)
        {
            BtnOcean.EffectJackpot(data.SpinData.TotalPrizeValue);
            BtnOcean.IsJackpot = true;
        }
        if (data.SpinData.TotalPrizeValue >= BtnOcean.BetValue * 100 && !BtnOcean.IsJackpot)
        {
            BtnOcean.IsBigWin = true;
            BtnOcean.EffectBigwin(data.SpinData.TotalPrizeValue);
        }
        if (data.SpinData.GoldMinerData != string.Empty)
        {
            BtnOcean.IsBonus = true;
            BtnOcean.EffecBonus();
        }
        if (data.SpinData.TotalFreeSpin > 0)
        {
            BtnOcean.IsFreeSpin = true;
            BtnOcean.EffectFreeSpin(data.SpinData.TotalFreeSpin);
        }
        if (!BtnOcean.IsJackpot && data.SpinData.TotalPrizeValue <= BtnOcean.BetValue * 8000)
        {
            StartCoroutine(IE_OceanMinimizeSpin());
        }
        else
        if (BtnOcean.Status == ESlotState.MinimizeAuto)
        {
            SetDataStopAuto(SlotGame.OCEAN);
            BtnOcean.Status = ESlotState.Minimize;
            BtnOcean.Minimize();
        }
    }
    void OceanUpdateJackpot(long jackpot)
    {
        BtnOcean.UpdateJackpot(jackpot);
    }
    #endregion


    #region SLOT DANCING
    void DancingJoinGame(Normelor.Slot.Dancing.GamePlayer data)
    {
        DancingData = data;
        BtnDancing.IsJoinGame = true;
        BtnDancing.SetBetValue(data.BetValue);
    }
    /// <summary>
    /// Unlike VQR and Ocean, this handler takes the prize from PayLinePrizeValue and finds the
    /// jackpot in the prize lines. Continuing automatic play also needs DancingAutoSpinTimes above
    /// zero.
    /// </summary>
    void DancingResultSpin(Normelor.Slot.Dancing.GamePlayer data)
    {
        if (data == null)
        {
            return;
        }
        DancingData = data;
        BtnDancing.IsJackpot = false;
        BtnDancing.IsBigWin = false;
        BtnDancing.IsBonus = false;
        BtnDancing.IsFreeSpin = false;
        // For a result without AutoSpin, the stored TotalAutoSpin is cleared before the count is
        // copied into DancingAutoSpinTimes, which gates the next automatic spin below.
        if (!data.AutoSpin)
        {
            DancingData.TotalAutoSpin = 0;
        }
        DancingAutoSpinTimes = data.TotalAutoSpin;
        BtnDancing.SetBetValue(data.BetValue);
        BtnDancing.SetBetValue(data.BetValue);
        //set lại prizevalue
        if (BtnDancing.Status != ESlotState.Showing)
        {
            BtnDancing.SetPrizeValue(data.SpinData.PayLinePrizeValue);
        }
        // The balance text shows whichever of NormelorBalance and Balance is larger.
        if (data.Account.NormelorBalance > data.Account.Balance)
        {
            TextNormelorBalance.StartSetValueWithDelay(data.Account.NormelorBalance, 2);
        }
        else
        {
            TextNormelorBalance.StartSetValueWithDelay(data.Account.Balance, 2);
        }

        // The jackpot, big-win, bonus and free-spin checks all sit inside this block. A result
        // with null PrizeLines sets none of them, and only the continue check below runs.
        if (data.SpinData.PrizeLines != null)
        {
            foreach (var line in data.SpinData.PrizeLines)
            {
                // A prize line with PrizeID 1 marks a Dancing jackpot. The first such line
                // triggers the effect once, and the scan then stops.
                if (line.PrizeID == 1)
                {
                    BtnDancing.IsJackpot = true;
                    BtnDancing.EffectJackpot(data.SpinData.PayLinePrizeValue);
                    break;
                }
            }
            if (data.SpinData.PayLinePrizeValue >= BtnDancing.BetValue * 100 && !BtnDancing.IsJackpot)
            {
                BtnDancing.IsBigWin = true;
                BtnDancing.EffectBigwin(data.SpinData.PayLinePrizeValue);
            }
            if (data.AutoSpin)
            {
                // During auto play, a GameStatus of 3 or pending bonus items plays the bonus game
                // through the hub. The stored status, CanPlayBonusGame and BonusItemsData are then
                // reset so the same bonus is not replayed. This needs _dancingHub, which is set
                // only after Dancing was chosen.
                if (data.SlotInfo.GameStatus == 3 || data.BonusGame.BonusItemsData != null)
                {
                    if (BtnDancing.Status != ESlotState.Showing)
                    {
                        _dancingHub.PlayBonusGameAll();
                        BtnDancing.IsBonus = true;
                        BtnDancing.EffecBonus();
                        DancingData.SlotInfo.GameStatus = 1;
                        DancingData.SlotInfo.CanPlayBonusGame = false;
                        DancingData.BonusGame.BonusItemsData = null;
                    }
                }
            }
            // Crazy Bonus Game
            if (data.AutoSpin)
            {
                // GameStatus 4 during auto play runs the crazy bonus through the hub, unless the
                // game is Showing, and resets the stored status to 1.
                if (data.SlotInfo.GameStatus == 4)
                {
                    // Play auto crazy game
                    if (BtnDancing.Status != ESlotState.Showing)
                    {
                        _dancingHub.PlayCrazyBonusAll();
                        DancingData.SlotInfo.GameStatus = 1;
                    }
                }
            }
            // Free spins here come from SlotInfo, not from SpinData as in VQR and Ocean.
            if (data.SlotInfo.FreeSpins > 0)
            {
                BtnDancing.IsFreeSpin = true;
                BtnDancing.EffectFreeSpin(data.SlotInfo.FreeSpins);
            }
        }
        // Continue only with no jackpot, auto spins remaining and a prize of at most 8,000 times
        // the bet; a bet of 500 allows up to 4,000,000. Otherwise, a button in MinimizeAuto stops
        // automatic play.
        if (!BtnDancing.IsJackpot && DancingAutoSpinTimes > 0 && data.SpinData.PayLinePrizeValue <= BtnDancing.BetValue * 8000)
        {
            StartCoroutine(IE_DancingMinimizeSpin());
        }
        else
       if (BtnDancing.Status == ESlotState.MinimizeAuto)
        {
            SetDataStopAuto(SlotGame.DANCING);
            BtnDancing.Status = ESlotState.Minimize;
            BtnDancing.Minimize();

        }
    }
    /// <summary>
    /// Dancing and Olympia jackpot events carry a JackpotData object whose Jackpot value is
    /// forwarded, whereas the VQR and Ocean events pass a long directly.
    /// </summary>
    void DancingUpdateJackpot(Normelor.Slot.Dancing.JackpotData jackpot)
    {
        BtnDancing.UpdateJackpot(jackpot.Jackpot);
    }
    #endregion

    #region SLOT OLYMPIA
    void OlympiaJoinGame(Normelor.Slot.Olympia.GamePlayer data)
    {
        OlympiaData = data;
        BtnOlympia.IsJoinGame = true;
        BtnOlympia.SetBetValue(data.BetValue);
    }
    /// <summary>
    /// Follows DancingResultSpin, with four differences: the jackpot is PrizeID 4, the bonus
    /// triggers only on GameStatus 3, there is no crazy bonus, and the balance always comes from
    /// NormelorBalance.
    /// </summary>
    void OlympiaResultSpin(Normelor.Slot.Olympia.GamePlayer data)
    {
        OlympiaData = data;
        BtnOlympia.IsJackpot = false;
        BtnOlympia.IsBigWin = false;
        BtnOlympia.IsBonus = false;
        BtnOlympia.IsFreeSpin = false;
        if (!data.AutoSpin)
        {
            OlympiaData.TotalAutoSpin = 0;
        }
        OlympiaAutoSpinTimes = data.TotalAutoSpin;
        BtnOlympia.SetBetValue(data.BetValue);
        BtnOlympia.SetBetValue(data.BetValue);
        //set lại prizevalue
        if (BtnOlympia.Status != ESlotState.Showing)
        {
            BtnOlympia.SetPrizeValue(data.SpinData.PayLinePrizeValue);
        }
        TextNormelorBalance.StartSetValueWithDelay(data.Account.NormelorBalance, 2);
        if (data.SpinData.PrizeLines != null)
        {
            foreach (var line in data.SpinData.PrizeLines)
            {
                if (line.PrizeID == 4)
                {
                    BtnOlympia.IsJackpot = true;
                    BtnOlympia.EffectJackpot(data.SpinData.PayLinePrizeValue);
                    break;
                }
            }
            if (data.SpinData.PayLinePrizeValue >= BtnOlympia.BetValue * 100 && !BtnOlympia.IsJackpot)
            {
                BtnOlympia.IsBigWin = true;
                BtnOlympia.EffectBigwin(data.SpinData.PayLinePrizeValue);
            }
            if (data.AutoSpin)
            {
                // The bonus plays through _olympiaHub, so Olympia must have been chosen first. The
                // stored status and CanPlayBonusGame are then reset so the bonus does not repeat.
                if (data.SlotInfo.GameStatus == 3)
                {
                    if (BtnOlympia.Status != ESlotState.Showing)
                    {
                        Debug.Log("Bonus");
                        _olympiaHub.PlayBonusGameAll();
                        OlympiaData.SlotInfo.CanPlayBonusGame = false;
                        OlympiaData.SlotInfo.GameStatus = 1;
                        BtnOlympia.IsBonus = true;
                        BtnOlympia.EffecBonus();
                    }
                }
            }
            if (data.SlotInfo.FreeSpins > 0)
            {
                BtnOlympia.IsFreeSpin = true;
                BtnOlympia.EffectFreeSpin(data.SlotInfo.FreeSpins);
            }
        }
        // Same continue rule as Dancing, gated by OlympiaAutoSpinTimes.
        if (!BtnOlympia.IsJackpot && OlympiaAutoSpinTimes > 0 && data.SpinData.PayLinePrizeValue <= BtnOlympia.BetValue * 8000)
        {
            StartCoroutine(IE_OlympiaMinimizeSpin());
        }
        else
      if (BtnOlympia.Status == ESlotState.MinimizeAuto)
        {
            SetDataStopAuto(SlotGame.OLYMPIA);
            BtnOlympia.Status = ESlotState.Minimize;
            BtnOlympia.Minimize();
        }
    }
    void OlympiaUpdateJackpot(Normelor.Slot.Olympia.JackpotData jackpot)
    {
        BtnOlympia.UpdateJackpot(jackpot.Jackpot);
    }

    #endregion

    #region FUNCTION
    /// <summary>
    /// Chọn game từ sảnh
    /// </summary>
    /// <param name="gameType"></param>
    void OnChooseGame(GameType gameType)
    {
        // Only the canvas whose key matches the chosen game stays active; all others are
        // deactivated.
        foreach (var can in _listCans)
        {
            can.Value.gameObject.SetActive(can.Key == gameType);
        }
        MultiSlotStart.SetActive(false);
        // Loại game bằng vqr
        if (gameType == GameType.Vqr)
        {
            // The hub is fetched from its SlotManager once and cached, so OnDestroy and the
            // auto-spin methods can use it afterwards.
            if (_vqrHub == null)
            {
                _vqrHub = SlotManager<Normelor.Slot.VuongQuocNormelor.VuongQuocNormelorManager>.Instance.Hub;
            }
            // The chosen game's button is shown and the other three are minimized.
            BtnVqr.Show();
            BtnOcean.Minimize();
            BtnDancing.Minimize();
            BtnOlympia.Minimize();
        }

        // Chọn loại game ocean
        if (gameType == GameType.Ocean)
        {
            if (_oceanHub == null)
            {
                _oceanHub = SlotManager<Normelor.Slot.Ocean.OceanManager>.Instance.Hub;
            }
            BtnOcean.Show();
            BtnVqr.Minimize();
            BtnDancing.Minimize();
            BtnOlympia.Minimize();
        }

        // Chọn kiểu game là dancing
        if (gameType == GameType.Dancing)
        {
            if (_dancingHub == null)
                _dancingHub = SlotManager<Normelor.Slot.Dancing.DancingManager>.Instance.Hub;
            BtnDancing.Show();
            BtnOcean.Minimize();
            BtnVqr.Minimize();
            BtnOlympia.Minimize();
        }

        // Loại game là olympia
        if (gameType == GameType.Olympia)
        {
            if (_olympiaHub == null)
            {
                _olympiaHub = SlotManager<Normelor.Slot.Olympia.OlympiaManager>.Instance.Hub;
            }
            BtnOlympia.Show();
            BtnOcean.Minimize();
            BtnVqr.Minimize();
            BtnDancing.Minimize();
        }
    }
    /// <summary>
    /// Status is checked before the three-second wait and again inside VQRMinimizeSpin after it.
    /// Switching the button out of MinimizeAuto during the wait therefore cancels the spin.
    /// </summary>
    public IEnumerator IE_VQRMinimizeSpin()
    {
        if (BtnVqr.Status == ESlotState.MinimizeAuto)
        {
            yield return new WaitForSeconds(3);
            VQRMinimizeSpin();
        }
        else
        {
            yield return null;
        }
    }
    public void VQRMinimizeSpin()
    {
        if (BtnVqr.Status == ESlotState.MinimizeAuto)
        {
            // Spins with the lines from the last stored result. This needs both _vqrHub and
            // VqrData, which exist only after VQR was chosen and data arrived.
            _vqrHub.Spin((VqrData.Lines), 999);
        }
    }
    /// <summary>
    /// Same two-stage status check as IE_VQRMinimizeSpin.
    /// </summary>
    public IEnumerator IE_OceanMinimizeSpin()
    {
        if (BtnOcean.Status == ESlotState.MinimizeAuto)
        {
            yield return new WaitForSeconds(3);
            OceanMinimizeSpin();
        }
        else
        {
            yield return null;
        }
    }
    public void OceanMinimizeSpin()
    {
        if (BtnOcean.Status == ESlotState.MinimizeAuto)
        {
            _oceanHub.Spin((OceanData.Lines), 999);
        }
    }
    /// <summary>
    /// Same two-stage status check as IE_VQRMinimizeSpin, ending in DancingMinimizeSpin.
    /// </summary>
    public IEnumerator IE_DancingMinimizeSpin()
    {
        if (BtnDancing.Status == ESlotState.MinimizeAuto)
        {
            yield return new WaitForSeconds(3);
            DancingMinimizeSpin();
        }
        else
        {
            yield return null;
        }
    }
    public void DancingMinimizeSpin()
    {
        if (BtnDancing.Status == ESlotState.MinimizeAuto)
        {//TotalLine, TotalBet, BetValue, spinTime
            // The bet comes from the last stored Dancing data, not from the button.
            _dancingHub.Spin(((DancingData.TotalLine)), 1, DancingData.BetValue, 999);
        }
    }
    /// <summary>
    /// Same two-stage status check as IE_VQRMinimizeSpin, ending in OlympiaMinimizeSpin.
    /// </summary>
    public IEnumerator IE_OlympiaMinimizeSpin()
    {
        if (BtnOlympia.Status == ESlotState.MinimizeAuto)
        {
            yield return new WaitForSeconds(3);
            OlympiaMinimizeSpin();
        }
        else
        {
            yield return null;
        }
    }
    public void OlympiaMinimizeSpin()
    {
        if (BtnOlympia.Status == ESlotState.MinimizeAuto)
        {
            // The line count and bet come from the last stored Olympia data.
            _olympiaHub.Spin(((OlympiaData.TotalLine)), 1, OlympiaData.BetValue, 999);
        }
    }
    #endregion
    void OnClickLobby()
    {
        // ReturnLobby is passed to the confirmation popup as its confirm callback; this method
        // does not restart anything itself.
        PopupConfirm.GetComponent<MessageConfirm>().Show("Bạn muốn quay lại sảnh?", ReturnLobby);
    }

    void ReturnLobby()
    {
        BDontDestroySingleton<GameManager>.Instance.RestartGame();
    }


    /// <summary>
    /// Hàm set lại state cho button
    /// </summary>
    /// <param name="SlotGameType">Loại game này</param>
    /// <param name="IsAuto">false => set state minimize</param>
    public void SetBtnChoseSlotState(SlotGame SlotGameType, bool IsAuto)
    {
        // Turning auto on sets MinimizeAuto first, because the coroutine started by StartAutoSpin
        // spins only in that status.
        ScriptButtonSlot scriptButtonSlot = GetScriptButtonSlot(SlotGameType);

        if (IsAuto)
        {
            scriptButtonSlot.Status = ESlotState.MinimizeAuto;
            scriptButtonSlot.GetComponent<ScriptButtonSlot>().UpdateBtnStatusAuto();
            StartAutoSpin(SlotGameType);
        }
        else
        {
            scriptButtonSlot.Status = ESlotState.Minimize;
        }
    }
    /// <summary>
    /// Hàm bắt đầu auto spin
    /// </summary>
    /// <param name="SlotGameType">Game này</param>
    public void StartAutoSpin(SlotGame SlotGameType)
    {
        // Each branch starts the matching coroutine, which spins after three seconds only if the
        // button is still in MinimizeAuto. A SlotGame outside these four does nothing.
        if (SlotGameType == SlotGame.VQR)
        {
            StartCoroutine(IE_VQRMinimizeSpin());
        }
        else if (SlotGameType == SlotGame.OCEAN)
        {
            StartCoroutine(IE_OceanMinimizeSpin());
        }
        else if (SlotGameType == SlotGame.DANCING)
        {
            StartCoroutine(IE_DancingMinimizeSpin());
        }
        else if(SlotGameType == SlotGame.OLYMPIA)
        {
            StartCoroutine(IE_OlympiaMinimizeSpin());
        }
    }
    /// <summary>
    /// Hàm set lại data AutoSpin
    /// </summary>
    /// <param name="SlotGameType">Loại Game Slot</param>
    public void SetDataStopAuto(SlotGame SlotGameType)
    {
        // Clears AutoSpin on the stored data only; the caller changes the button Status.
        if (SlotGameType == SlotGame.VQR)
        {
            VqrData.AutoSpin = false;
        }
        else if (SlotGameType == SlotGame.OCEAN)
        {
            OceanData.AutoSpin = false;
        }
        else if (SlotGameType == SlotGame.DANCING)
        {
            DancingData.AutoSpin = false;
        }
        else if (SlotGameType == SlotGame.OLYMPIA)
        {
            OlympiaData.AutoSpin = false;
        }
    }
    /// <summary>
    /// Hàm Check Game Mini này có so với Staus Auto không
    /// </summary>
    /// <param name="SlotGameType">Loại Game Slot</param>
    /// <returns></returns>
    public bool CheckIsGameAuto(SlotGame SlotGameType)
    {
        // The auto state is read from the button Status, not from the data's AutoSpin flag. A game
        // outside the four reports false.
        if (SlotGameType == SlotGame.VQR)
        {
            return BtnVqr.Status == ESlotState.MinimizeAuto;
        }
        if (SlotGameType == SlotGame.OCEAN)
        {
            return BtnOcean.Status == ESlotState.MinimizeAuto;
        }
        if (SlotGameType == SlotGame.DANCING)
        {
            return BtnDancing.Status == ESlotState.MinimizeAuto;
        }
        if (SlotGameType == SlotGame.OLYMPIA)
        {
            return BtnOlympia.Status == ESlotState.MinimizeAuto;
        }
        return false;
    }
    /// <summary>
    /// Hàm lấy script Button Slot
    /// </summary>
    /// <param name="SlotGameType">Loại game Slot</param>
    /// <returns></returns>
    public ScriptButtonSlot GetScriptButtonSlot(SlotGame SlotGameType)
    {
        // Returns null for any SlotGame other than the four handled.
        ScriptButtonSlot scriptButtonSlot = null;
        if (SlotGameType == SlotGame.VQR)
        {
            scriptButtonSlot = BSingleton<MultiSlotManager>.Instance.BtnVqr;
        }
        else if (SlotGameType == SlotGame.OCEAN)
        {
            scriptButtonSlot = BSingleton<MultiSlotManager>.Instance.BtnOcean;
        }
        else if (SlotGameType == SlotGame.DANCING)
        {
            scriptButtonSlot = BSingleton<MultiSlotManager>.Instance.BtnDancing;
        }
        else if (SlotGameType == SlotGame.OLYMPIA)
        {
            scriptButtonSlot = BSingleton<MultiSlotManager>.Instance.BtnOlympia;
        }

        return scriptButtonSlot;
    }
}
