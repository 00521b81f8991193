/*
 * Builds the fish game's scene in code and drives it end to end against the portal's test server.
 * FishScene.Create assembles the whole object tree while inactive, sets the fields the game reads,
 * fills the rest through WireUi, and only then activates the tree. The tests build on each other
 * through Enter, Lobby and Room, each calling the one before it and asserting that Host.RunUntil
 * succeeds on a state check. They then check the client's singletons (MainPlayerInfo._instance,
 * GameManager.Instance, FishHunterApiConfig.Instance, Config) against the server's records of gems
 * and received requests. For the battle test, OtherFishPlayer plays a second client over its own
 * Photon peer.
 */
using System.Linq;
using CytaLor;
using Example;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The fish game CytaLor's scene as its scene file lays it out: managers, screens, popups, prefabs.</summary>
    class FishScene
    {
        /// <summary>
        /// Top object of the scene; tests add extra popups under it after Create returns.
        /// </summary>
        public GameObject Root;
        /// <summary>
        /// Shortcuts to components inside the tree, kept so tests need not search for them.
        /// </summary>
        public ScreenManager Screens;
        public MenuPanel Menu;
        public InGameUI InGame;
        public GameLogic Logic;
        public InGameControl InGameControl;
        /// <summary>
        /// Single fish prefab that fills every slot of PrefabsControl.fish.
        /// </summary>
        public GameObject FishPrefab;

        /// <summary>
        /// Adds components in an order where each assignment has its target already created, and
        /// leaves the root inactive until every field is set.
        /// </summary>
        public static FishScene Create()
        {
            var s = new FishScene { Root = new GameObject("BanCa") };
            var root = s.Root;
            // Components added to an inactive GameObject get no Awake or OnEnable until it is
            // activated, so no game script runs on half-set fields before the SetActive(true) at
            // the end.
            root.SetActive(false);
            var canvas = FirstScene.Panel("Canvas", root, true);
            // The canvas gets a 1280 by 720 RectTransform.
            canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(1280, 720);
            var constant = root.AddComponent<Constant>();
            constant.canvas = canvas.AddComponent<Canvas>();
            root.AddComponent<UnityEngine.EventSystems.EventSystem>();
            root.AddComponent<Camera>();
            root.AddComponent<PhotonServer>();
            root.AddComponent<ReceiveResponse>();
            root.AddComponent<SendRequest>();
            root.AddComponent<GetAipUrlServer>();
            root.AddComponent<ModeController>();
            root.AddComponent<CountTimeInGame>();
            root.AddComponent<DetectorControler>();
            var audio = root.AddComponent<AudioManager>();
            audio.backgroundAudio = root.AddComponent<AudioSource>();
            // Both clip lists share one array holding a single clip of length 60.
            audio.nomalGameAudio = audio.explosiveJackpot = new[] { new AudioClip { length = 60 } };
            // All five effect channels share one AudioSource, separate from the background one.
            audio.effectAudio = audio.otherEffect = audio.fishEffect = audio.bigFishEffect = audio.jackpotEffect = root.AddComponent<AudioSource>();
            // Three small textures as background art.
            root.AddComponent<BackgroundContent>().bg = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4), new Texture2D(4, 4) };
            var prefabs = root.AddComponent<PrefabsControl>();
            s.FishPrefab = MakeFishPrefab(root);
            // Sixteen fish slots all point to the same prefab, so any fish type picks the same
            // object.
            prefabs.fish = Enumerable.Repeat(s.FishPrefab, 16).ToArray();
            prefabs.bullet = BulletPrefab<Bullet>(root);
            prefabs.snare = Prefab<SnareView>(root, "Snare");
            prefabs.coin = Prefab<CoinView>(root, "Coin");
            prefabs.gun = GunPrefab(root);
            prefabs.itemHistory = Prefab<ItemHistory>(root, "ItemHistory");
            prefabs.itemCash = Prefab<ItemHistory>(root, "ItemCash");
            prefabs.itemRankTopWin = Prefab<ItemRankTopWin>(root, "ItemRankTopWin");
            prefabs.itemRankNormal = Prefab<ItemRankNormal>(root, "ItemRankNormal");
            prefabs.itemRankBattle = Prefab<ItemRankBattle>(root, "ItemRankBattle");
            // Each list-row prefab gets an Image on itself and has its public fields filled right
            // away, before the screens that instantiate rows are built.
            foreach (var item in new[] { prefabs.itemHistory, prefabs.itemCash, prefabs.itemRankTopWin, prefabs.itemRankNormal, prefabs.itemRankBattle })
            {
                item.AddComponent<Image>();
                WireUi(item);
            }

            // From here the ScreenManager's popups are created, mostly inactive. The in-game
            // object holds both the InGameUI and the GameLogic.
            var screens = s.Screens = root.AddComponent<ScreenManager>();
            screens.syncTime = FirstScene.Panel("SyncTime", root, true).AddComponent<SyncTimeControl>();
            // Above and below layers start active. EndGamePopup is later placed under abovePopup
            // and looked up there by name.
            screens.abovePopup = FirstScene.Panel("Above", root, true);
            screens.belowPopup = FirstScene.Panel("Below", root, true);
            screens.mark = FirstScene.Panel("Mark", root, false);
            // The loading panel gets a spinner child and a Text child called "Text".
            var loading = screens.loadingPanel = FirstScene.Panel("Loading", root, false).AddComponent<LoadingPanel>();
            loading.loadingImage = FirstScene.Panel("Spin", loading.gameObject, true);
            loading.description = FirstScene.Child<Text>(loading.gameObject, "Text");
            screens.confirmPopup = FirstScene.Panel("ConfirmPopup", root, false).AddComponent<ConfirmPopup>();
            screens.commandPopup = FirstScene.Panel("CommandPopup", root, false).AddComponent<CommandPopup>();
            // The command popup's content label carries both a Text and a LeanLocalizedText. The
            // error test reads the Text.
            screens.commandPopup.contentLbl = FirstScene.Child<Text>(screens.commandPopup.gameObject, "Content").gameObject.AddComponent<Lean.LeanLocalizedText>();
            screens.onlinePopup = FirstScene.Panel("OnlinePopup", root, false).AddComponent<OnlinePopup>();
            screens.shopPopup = FirstScene.Panel("ShopPopup", root, false).AddComponent<ShopPopup>();
            // Shop, rank and history popups each get three tabs through Tabs.
            screens.shopPopup.tabManager = Tabs(screens.shopPopup.gameObject);
            // The shop's amount field is an active child with an InputField. The shop test types
            // the gem amount into it.
            screens.shopPopup.input = FirstScene.Panel("Amount", screens.shopPopup.gameObject, true);
            screens.shopPopup.input.AddComponent<InputField>();
            var rank = screens.rankPopup = FirstScene.Panel("RankPopup", root, false).AddComponent<RankPopup>();
            rank.tabManager = Tabs(rank.gameObject);
            // Three row panels, one for each tab, each with a GridLayoutGroup and a ScrollRect.
            // Rows are counted as children of these panels.
            rank.panel = Enumerable.Range(0, 3).Select(i => Prefab<GridLayoutGroup>(rank.gameObject, "Panel" + i)).ToArray();
            rank.scroll = rank.panel.Select(panel => panel.AddComponent<ScrollRect>()).ToArray();
            var history = screens.historyPopup = FirstScene.Panel("HistoryPopup", root, false).AddComponent<HistoryPopup>();
            history.tabManager = Tabs(history.gameObject);
            history.panel = Enumerable.Range(0, 3).Select(i => Prefab<GridLayoutGroup>(history.gameObject, "Panel" + i)).ToArray();
            history.scroll = history.panel.Select(panel => panel.AddComponent<ScrollRect>()).ToArray();
            screens.profilePopup = FirstScene.Panel("ProfilePopup", root, false).AddComponent<ProfilePopup>();
            screens.helpPopup = FirstScene.Panel("HelpPopup", root, false).AddComponent<HelpPopup>();
            screens.settingSoundPopup = FirstScene.Panel("SettingSoundPopup", root, false).AddComponent<SettingSoundPopup>();
            screens.getGameData = root.AddComponent<GetGameData>();
            screens.effectTreasure = FirstScene.Panel("EffectTreasure", root, false).AddComponent<EffectTreasure>();

            // The menu is the one screen that starts active. Its room lists, back button and the
            // battle and normal room popups start hidden.
            var menu = s.Menu = screens.menuPanel = FirstScene.Panel("Menu", root, true).AddComponent<MenuPanel>();
            menu.gameObject.AddComponent<OutGameControl>();
            menu.scaleBackround = menu.gameObject.AddComponent<ScaleBackGround>();
            menu.midLobbyObject = FirstScene.Panel("Mid", menu.gameObject, true);
            menu.listRoomPlay = FirstScene.Panel("Rooms", menu.gameObject, false);
            menu.btnBack = FirstScene.Panel("Back", menu.gameObject, false);
            menu.selectChallengePopup = FirstScene.Panel("Battle", menu.gameObject, false).AddComponent<SelectChallengePopup>();
            menu.sellectNomalRoomPopup = FirstScene.Panel("Normal", menu.gameObject, false).AddComponent<SellectNomalRoomPopup>();
            var scroll = menu.sellectNomalRoomPopup.gameObject.AddComponent<ScaleBtnBattle>();
            // Scroll stops at 0, -300 and -600 for the three normal rooms.
            scroll.positionScroll = new System.Collections.Generic.List<float> { 0, -300, -600 };
            scroll.scroll = FirstScene.Panel("Scroll", menu.gameObject, true).AddComponent<RectTransform>();
            // One room label and one jackpot label for each of the three rooms. Each jackpot label
            // gets a TextNumberUpHelper, which the lobby test reads.
            menu.sellectNomalRoomPopup.roomValueText = new[] { Label(menu.gameObject, "R1"), Label(menu.gameObject, "R2"), Label(menu.gameObject, "R3") };
            menu.sellectNomalRoomPopup.jackpotValueText = new[] { Label(menu.gameObject, "J1"), Label(menu.gameObject, "J2"), Label(menu.gameObject, "J3") };
            foreach (var jackpot in menu.sellectNomalRoomPopup.jackpotValueText) jackpot.gameObject.AddComponent<TextNumberUpHelper>();

            // The in-game screen is built active. The InGameUI, GameLogic and InGameControl on it
            // hold references to each other.
            var game = FirstScene.Panel("InGame", root, true);
            var ui = s.InGame = screens.inGamePanel = game.AddComponent<InGameUI>();
            s.Logic = ui.gameLogic = game.AddComponent<GameLogic>();
            s.InGameControl = s.Logic.inGameControl = game.AddComponent<InGameControl>();
            s.InGameControl.inGameUI = ui;
            s.Logic.inGameUI = ui;
            s.Logic.fishPack = FirstScene.Panel("Fish", game, true);
            ui.actorPack = FirstScene.Panel("Actors", game, true);
            ui.bulletPack = FirstScene.Panel("Bullets", game, true);
            // The in-game UI shares the ScreenManager's SyncTimeControl rather than getting its
            // own.
            ui.syncTime = screens.syncTime;
            ui.shotController = FirstScene.Panel("ShotController", game, true).AddComponent<ShotController>();
            ui.clickAutoButton = FirstScene.Child<Toggle>(game, "Auto");
            ui.jackpotValue = Label(game, "Jackpot");
            ui.jackpotValue.gameObject.AddComponent<TextNumberUpHelper>();
            ui.effectManager = FirstScene.Panel("EffectManager", game, true).AddComponent<EffectManager>();
            ui.effectManager.tweenManager = ui.effectManager.gameObject.AddComponent<TweenManager>();
            ui.effectManager.coinParent = FirstScene.Panel("Coins", game, true);
            ui.battleUI = FirstScene.Panel("BattleUI", game, true).AddComponent<BattleUI>();
            ui.roomNotify = FirstScene.Panel("RoomNotifyControl", game, true).AddComponent<RoomNotifyControl>();
            ui.globalNofify = FirstScene.Panel("Notify", game, true).AddComponent<InGameNotifyController>();
            ui.backGround = FirstScene.Panel("BackGroundInGameControl", game, true).AddComponent<BackGroundInGameControl>();
            ui.titleRoom = FirstScene.Panel("TitleNameRoomControl", game, true).AddComponent<TitleNameRoomControl>();
            ui.listBtnInGame = FirstScene.Panel("ListBtnInGame", game, true).AddComponent<ListBtnInGame>();
            // Four player info views named Info1 to Info4; the array keeps the components, not the
            // GameObjects.
            ui.infoActorViewArray = Enumerable.Range(1, 4).Select(i => Prefab<InfoActorView>(game, "Info" + i).GetComponent<InfoActorView>()).ToArray();
            screens.waitingPanel = FirstScene.Panel("Waiting", root, false).AddComponent<WaitingPanel>();
            // The offline screen mirrors the online one. OfflineLogic on the same object points
            // back to the OfflineControlUI as its UI and has its own control and fish holder.
            var offline = screens.offGamePanel = FirstScene.Panel("Offline", root, false).AddComponent<OfflineControlUI>();
            offline.offlineLogic = offline.gameObject.AddComponent<OfflineLogic>();
            offline.offlineLogic.inGameUI = offline;
            offline.offlineLogic.inGameControl = offline.gameObject.AddComponent<OfflineInGameControl>();
            offline.offlineLogic.fishPack = FirstScene.Panel("OfflineFish", offline.gameObject, true);
            // A human-side actor and an AI-side actor, built active by OfflineActor.
            offline.player = OfflineActor(offline.gameObject, "Player");
            offline.playerAI = OfflineActor(offline.gameObject, "AI");
            offline.infoActorView = Prefab<InfoActorView>(offline.gameObject, "InfoPlayer").GetComponent<InfoActorView>();
            offline.infoActorViewAI = Prefab<InfoActorView>(offline.gameObject, "InfoAI").GetComponent<InfoActorView>();
            // The offline screen reuses the online EffectManager instead of having a second one.
            offline.effectManager = ui.effectManager;
            prefabs.bulletOffline = BulletPrefab<OfflineBullet>(root);
            // Each screen is tagged with the code that GetCurrentScreenCode reports when it is
            // shown.
            menu.screenCode = SCREEN_CODE.MENU_SCREEN;
            ui.screenCode = SCREEN_CODE.IN_GAME_SCREEN;
            screens.waitingPanel.screenCode = SCREEN_CODE.WAITING_ROOM_SCREEN;
            screens.offGamePanel.screenCode = SCREEN_CODE.OFFLINE;
            ui.listBtnInGame.chatInGameManager = FirstScene.Panel("Chat", game, true).AddComponent<CytaLor.ChatInGameManager>();
            var battle = menu.selectChallengePopup;
            battle.lbValue = Enumerable.Range(1, 5).Select(i => Label(battle.gameObject, "Bet" + i)).ToArray();
            var battleScroll = battle.gameObject.AddComponent<ScaleBtnBattle>();
            // Five battle scroll stops at 0, -300, -600, -900 and -1200, with one room holder for
            // each under the scroll.
            battleScroll.positionScroll = Enumerable.Range(0, 5).Select(i => -300f * i).ToList();
            battleScroll.scroll = FirstScene.Panel("BattleScroll", battle.gameObject, true).AddComponent<RectTransform>();
            battleScroll.listParent = Enumerable.Range(1, 5).Select(i => FirstScene.Panel("BattleRoom" + i, battleScroll.scroll.gameObject, true)).ToList();
            battleScroll.listLightEffect = FirstScene.Panel("Light", battle.gameObject, false).AddComponent<RectTransform>();
            prefabs.waitingPlayerInfo = Prefab<WaitingPlayer>(root, "WaitingPlayer");
            prefabs.topEndGamePlayerInfo = Prefab<TopEndGameInfoView>(root, "TopEndGamePlayerInfo");
            // The end-game popup is only created and placed, not kept in a field. The battle test
            // finds it by its name "EndGamePopup".
            Prefab<EndGamePopup>(screens.abovePopup, "EndGamePopup");
            ui.battleUI.userInfoView = Enumerable.Range(1, 4).Select(i => FirstScene.Panel("Rank" + i, ui.battleUI.gameObject, false).AddComponent<BattleViewUserInfo>()).ToArray();
            // Four seat positions going down by 40: (0,0), (0,-40), (0,-80), (0,-120).
            ui.battleUI.listPosSitting = Enumerable.Range(0, 4).Select(i => new Vector2(0, -40 * i)).ToList();
            // Runs last, so it only fills fields the code above left empty. The whole tree,
            // inactive objects included, is covered.
            WireUi(root);
            root.SetActive(true);
            return s;
        }

        /// <summary>
        /// Adds three active TabElements named Tab0 to Tab2 with ids 0 to 2, and makes the first
        /// one the current tab.
        /// </summary>
        static TabManager Tabs(GameObject popup)
        {
            var tabs = popup.AddComponent<TabManager>();
            tabs.tabs = Enumerable.Range(0, 3).Select(i => FirstScene.Panel("Tab" + i, popup, true).AddComponent<TabElement>()).ToArray();
            for (int i = 0; i < 3; i++) tabs.tabs[i].id = i;
            tabs.currentTab = tabs.tabs[0];
            return tabs;
        }

        static Text Label(GameObject parent, string name) { return FirstScene.Child<Text>(parent, name); }

        /// <summary>
        /// Gives each unset field of the game's components what the scene gives it: a child object or UI
        /// component, the scene's one component of that type (or a new one), and filled art and position lists.
        /// </summary>
        static void WireUi(GameObject root)
        {
            // Runs three passes because a pass can create new children with new CytaLor components
            // whose own fields are empty. The component list is gathered again each pass, so
            // fields down to the third level of such new objects get filled.
            for (int pass = 0; pass < 3; pass++)
            {
                // Only components whose type is in the CytaLor namespace are wired; UI and engine
                // components are left as they are.
                foreach (var component in root.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.GetType().Namespace == "CytaLor"))
                {
                    // Only public instance fields are seen, so private serialized fields stay
                    // unset.
                    foreach (var field in component.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                    {
                        var type = field.FieldType;
                        // The value is read before any array is replaced below. Array fields then
                        // always reach the skip on the next check.
                        var value = field.GetValue(component);
                        // An empty Sprite array gets 16 new sprites and an empty Vector3 array
                        // gets 16 zero vectors. Arrays that already have entries are kept.
                        if (type == typeof(Sprite[]) && ((Sprite[])value).Length == 0) field.SetValue(component, Enumerable.Range(0, 16).Select(i => new Sprite()).ToArray());
                        else if (type == typeof(Vector3[]) && ((Vector3[])value).Length == 0) field.SetValue(component, new Vector3[16]);
                        // Object here is UnityEngine.Object, whose bool conversion is true for a
                        // live object. Fields already holding one are kept, and arrays are never
                        // filled past the step above.
                        if (value as Object || type.IsArray) continue;
                        // A GameObject field gets an inactive child named after the field.
                        if (type == typeof(GameObject)) field.SetValue(component, FirstScene.Panel(field.Name, component.gameObject, false));
                        else if (type == typeof(Sprite)) field.SetValue(component, new Sprite());
                        else if (type.Namespace == "CytaLor" && typeof(Component).IsAssignableFrom(type))
                            field.SetValue(component, root.GetComponentsInChildren<Component>(true).FirstOrDefault(c => type.IsInstanceOfType(c) && c != component)
                                ?? FirstScene.Panel(field.Name, component.gameObject, true).AddComponent(type));
                        else if (typeof(Component).IsAssignableFrom(type) && (type.Namespace == "UnityEngine.UI" || type.Namespace == "Lean" || type == typeof(RectTransform)))
                        {
                            // UI, Lean and RectTransform fields get an active child named after
                            // the field.
                            var child = FirstScene.Panel(field.Name, component.gameObject, true);
                            // The RectTransform goes on first so that UI components sit on one. A
                            // RectTransform field gets that RectTransform itself.
                            var rect = child.AddComponent<RectTransform>();
                            field.SetValue(component, type == typeof(RectTransform) ? rect : child.AddComponent(type));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes an inactive child with a RectTransform and a T, and returns the GameObject, not
        /// the component.
        /// </summary>
        static GameObject Prefab<T>(GameObject root, string name) where T : Component
        {
            var go = FirstScene.Panel(name, root, false);
            go.AddComponent<RectTransform>();
            go.AddComponent<T>();
            return go;
        }

        /// <summary>
        /// The fish prefab gets one entry in each of its per-state lists: one image and one
        /// animator on a Body child, unit move size, and speed 1 for moving and dying.
        /// </summary>
        static GameObject MakeFishPrefab(GameObject root)
        {
            var go = Prefab<Fish>(root, "FishPrefab");
            var fish = go.GetComponent<Fish>();
            fish.rectTransform = go.GetComponent<RectTransform>();
            fish.rigid2d = go.AddComponent<Rigidbody2D>();
            var body = FirstScene.Panel("Body", go, true);
            body.AddComponent<RectTransform>();
            fish.fishImage = new[] { body.AddComponent<Image>() };
            fish.animator = new[] { body.AddComponent<Animator>() };
            fish.sizeMove = new[] { Vector2.one };
            fish.moveSpeed = fish.dieSpeed = new[] { 1f };
            return go;
        }

        /// <summary>
        /// Names the prefab after the bullet type, such as "BulletPrefab" or "OfflineBulletPrefab".
        /// It gets a circle collider, an Image child, and eight empty sprite slots.
        /// </summary>
        static GameObject BulletPrefab<T>(GameObject root) where T : Bullet
        {
            var go = Prefab<T>(root, typeof(T).Name + "Prefab");
            var bullet = go.GetComponent<T>();
            bullet.trans = go.GetComponent<RectTransform>();
            bullet.bulletCollider = go.AddComponent<CircleCollider2D>();
            bullet.bulletImage = FirstScene.Child<Image>(go, "Image");
            bullet.bulletSprite = new Sprite[8];
            return go;
        }

        /// <summary>
        /// Unlike the other prefabs, the offline actor is switched on at once. It is shared with
        /// its ActorView through the same RectTransform and holds its own bullet container.
        /// </summary>
        static OfflineActor OfflineActor(GameObject parent, string name)
        {
            var go = Prefab<OfflineActor>(parent, name);
            go.SetActive(true);
            var actor = go.GetComponent<OfflineActor>();
            actor.trans = go.GetComponent<RectTransform>();
            actor.actorView = go.AddComponent<ActorView>();
            actor.actorView.trans = actor.trans;
            actor.bulletPack = FirstScene.Panel("Bullets", go, true);
            return actor;
        }

        /// <summary>
        /// The gun prefab carries both an Actor and an OfflineActor. Only the Actor is given the
        /// ActorView.
        /// </summary>
        static GameObject GunPrefab(GameObject root)
        {
            var go = Prefab<Actor>(root, "Gun");
            go.AddComponent<OfflineActor>();
            var view = go.AddComponent<ActorView>();
            view.trans = go.GetComponent<RectTransform>();
            go.GetComponent<Actor>().actorView = view;
            return go;
        }
    }

    public class CytaLorTests
    {
        /// <summary>
        /// Logs in as player1, then clears the game data and the gem. The state check can then only
        /// pass once the new scene has loaded both again.
        /// </summary>
        static FishScene Enter(Portal p)
        {
            p.Login("player1", "123456");
            FishHunterApiConfig.Instance.gameData = null;
            MainPlayerInfo._instance.gem = 0;
            while (GameManager.Instance.AvatarSprites.Count < 10) GameManager.Instance.AvatarSprites.Add(new Sprite());
            var scene = FishScene.Create();
            Assert.True(Host.RunUntil(() => FishHunterApiConfig.Instance.gameData != null && MainPlayerInfo._instance.gem > 0));
            return scene;
        }

        [Fact]
        public void EnteringTheGameLoadsItsWebDataAndTheAccountsGem()
        {
            using (var p = new Portal())
            {
                Enter(p);
                var account = GameManager.Instance.AccountInfo;
                // The client's gem must match what the server holds for player1, and the client's
                // id must match the portal account.
                Assert.Equal(p.Server.GemOf(p.Server.AccountNamed("player1")), MainPlayerInfo._instance.gem);
                Assert.Equal(account.AccountID, MainPlayerInfo._instance.id);
                // Game data is fetched from the server's base URL plus "FishGameData", and the
                // fish multipliers arrive unchanged.
                Assert.Equal(p.Server.BaseUrl + "FishGameData", FishHunterApiConfig.Instance.apiUrlConfig.GET_GAME_DATA_URL);
                Assert.Equal(GameServer.Server.FishMulti, FishHunterApiConfig.Instance.gameData.fishMultiMoney);
            }
        }

        [Fact]
        public void ASignUpWithThePortalSessionReachesTheFishServerAndLogsIn()
        {
            using (var p = new Portal())
            {
                var scene = Enter(p);
                // The register popup is added after Create, so WireUi never saw it; its three
                // inputs are set by hand.
                var register = FirstScene.Panel("RegisterPopup", scene.Root, true).AddComponent<RegisterPopup>();
                register.usernameInput = FirstScene.Child<InputField>(register.gameObject, "Name");
                register.passwordInput = FirstScene.Child<InputField>(register.gameObject, "Password");
                register.passwordAgainInput = FirstScene.Child<InputField>(register.gameObject, "Again");
                register.usernameInput.text = "fisher1";
                register.passwordInput.text = register.passwordAgainInput.text = "secret";
                // Cleared so the later check proves the server's reply after sign-up set it again.
                Config.GetInstance().configSetting = null;
                register.ClickRegister();
                // Requests carry their op code under key 200. This waits for a code 2 request
                // whose key 1 holds the new name.
                Assert.True(Host.RunUntil(() => p.Server.Fish.Received.Any(r => (int)r[200] == 2 && (string)r[1] == "fisher1")));
                // The server answers as to a login: the fish game's settings, and the menu.
                Assert.True(Host.RunUntil(() => Config.GetInstance().configSetting != null));
                Assert.Equal(SCREEN_CODE.MENU_SCREEN, ScreenManager.getInst().GetCurrentScreenCode());
                Assert.Equal(GameServer.Server.FishRoomBase, Config.GetInstance().configSetting.baseMoneyArray);
            }
        }

        /// <summary>
        /// Builds on Enter and opens the normal room list. Waits until that popup is active.
        /// </summary>
        static FishScene Lobby(Portal p)
        {
            var scene = Enter(p);
            scene.Menu.ShowListRoom();
            Assert.True(Host.RunUntil(() => scene.Menu.sellectNomalRoomPopup.gameObject.activeSelf));
            return scene;
        }

        [Fact]
        public void TheNormalRoomsButtonConnectsLogsInAndShowsTheRooms()
        {
            using (var p = new Portal())
            {
                var scene = Lobby(p);
                // Opening the normal rooms leaves the client connected to Photon. The room bases
                // come from the server.
                Assert.True(PhotonServer.Instance.isConnect);
                Assert.Equal(GameServer.Server.FishRoomBase, Config.GetInstance().configSetting.baseMoneyArray);
                // Room labels show the server's bases with NumberGroup applied; the third room is
                // checked.
                Assert.Equal(Utils.NumberGroup(GameServer.Server.FishRoomBase[2]), scene.Menu.sellectNomalRoomPopup.roomValueText[2].text);
                var jackpot = scene.Menu.sellectNomalRoomPopup.jackpotValueText[0].GetComponent<TextNumberUpHelper>();
                // The first room's jackpot counter must reach the server's value.
                Assert.True(Host.RunUntil(() => jackpot.GetValue() == p.Server.Fish.Jackpots[0]));
            }
        }

        /// <summary>
        /// Builds on Lobby and enters the first room. Waits for the player's actor and at least one
        /// fish, then runs Host.Run(2) more.
        /// </summary>
        static FishScene Room(Portal p)
        {
            var scene = Lobby(p);
            scene.Menu.sellectNomalRoomPopup.ClickPlay(0);
            Assert.True(Host.RunUntil(() => MainPlayerInfo._instance.actor != null && scene.Logic.listFish.Count > 0));
            Host.Run(2);
            return scene;
        }

        [Fact]
        public void AShotReachesTheServerAndAKillPaysTheShooter()
        {
            using (var p = new Portal())
            {
                var scene = Room(p);
                var me = MainPlayerInfo._instance.actor;
                var gemBefore = me.GetMoney();
                var fish = scene.Logic.listFish[0];
                // Fish types count from 1, so type t reads FishMulti[t - 1]. The loop shoots that
                // many times.
                int hitsToKill = GameServer.Server.FishMulti[fish.fishType - 1];
                for (int i = 0; i < hitsToKill; i++)
                {
                    me.Shot();
                    // The newest bullet in the list is the one just fired, and it is made to hit
                    // the chosen fish.
                    var bullet = scene.Logic.listBullet.Last();
                    Host.Run(3);
                    scene.Logic.FishCollider(fish, bullet);
                    Host.Run(3);
                }
                // Each shot costs the first gun's value times the first room's base.
                var price = GameServer.Server.FishGunMoney[0] * GameServer.Server.FishRoomBase[0];
                var account = p.Server.AccountNamed("player1");
                // Each hit is sent as a code 5 request whose key 1 text starts with the shooter's
                // seat id and a comma. There must be exactly one per shot.
                Assert.Equal(hitsToKill, p.Server.Fish.Received.Count(r => (int)r[200] == 5 && ((string)r[1]).StartsWith(me.property.sittingId + ",")));
                Assert.DoesNotContain(fish, scene.Logic.listFish);
                // Spend and win cancel out. For example, with a multiplier of 3 and a price of
                // 100, three shots cost 300 and the kill pays 3 × 100, so the server's gem ends
                // where it started.
                Assert.Equal(gemBefore - hitsToKill * price + hitsToKill * price, p.Server.GemOf(account));
                // The actor's shown money must match the server's gem after the kill.
                Assert.Equal(p.Server.GemOf(account), me.GetMoney());
                // The dead fish goes back to the pool after its 1 s animation; the others swim on.
                Host.Run(60);
                // Errors logged while the game went on must contain no exception.
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void TheOfflineGameAgainstTheAiSpendsAndWinsWithoutTheServer()
        {
            using (var p = new Portal())
            {
                var scene = Lobby(p);
                // Going back to no lobby type drops the Photon connection. The request count is
                // noted so the offline game can be shown to send nothing.
                scene.Menu.Show(LOBBY_TYPE.NONE);
                Assert.True(Host.RunUntil(() => !PhotonServer.Instance.isConnect));
                var sent = p.Server.Fish.Received.Count;
                scene.Menu.StartGameOff();
                var offline = scene.Screens.offGamePanel;
                Assert.Equal(SCREEN_CODE.OFFLINE, ScreenManager.getInst().GetCurrentScreenCode());
                // The AI side starts shooting on its own as soon as the offline game begins.
                Assert.True(offline.playerAI.isAutoShooting);
                // A fish at most ten times the shot, so that 200 shots kill it.
                Assert.True(Host.RunUntil(() => offline.offlineLogic.listFish.Any(f => FishHunterApiConfig.Instance.gameData.fishMultiMoney[f.fishType - 1] <= 10)));
                Host.Run(2);
                // Picks the cheapest fish, which has a multiplier of at most 10 by the check
                // above.
                var fish = offline.offlineLogic.listFish.OrderBy(f => FishHunterApiConfig.Instance.gameData.fishMultiMoney[f.fishType - 1]).First();
                var player = offline.player;
                int shots = 0;
                while (offline.offlineLogic.listFish.Contains(fish) && shots < 200)
                {
                    player.ShotKeyBoard();
                    shots++;
                    // The AI's bullets share the list, so only the newest bullet whose userId is
                    // the player's peer id is made to hit.
                    offline.offlineLogic.FishCollider(fish, offline.offlineLogic.listBullet.Last(b => b.userId == (int)player.property.peerId));
                }
                Assert.DoesNotContain(fish, offline.offlineLogic.listFish);
                var multi = FishHunterApiConfig.Instance.gameData.fishMultiMoney[fish.fishType - 1];
                // Each offline shot costs 500 and the kill pays 500 times the multiplier. For
                // example, a multiplier of 4 killed on the 6th shot gives START_MONEY - 3000 +
                // 2000.
                Assert.Equal(OfflineConfig.START_MONEY - shots * 500 + 500 * multi, OfflineMainPlayerInfo._instance.money);
                Assert.Equal(sent, p.Server.Fish.Received.Count);
            }
        }

        /// <summary>Shoots the room's first fish until the server kills it.</summary>
        static Fish Kill(FishScene scene)
        {
            var fish = scene.Logic.listFish[0];
            // Unlike the kill test, all shots and hits happen with no host runs in between; only
            // the removal of the fish is waited for.
            for (int i = 0; i < GameServer.Server.FishMulti[fish.fishType - 1]; i++)
            {
                MainPlayerInfo._instance.actor.Shot();
                scene.Logic.FishCollider(fish, scene.Logic.listBullet.Last());
            }
            Assert.True(Host.RunUntil(() => !scene.Logic.listFish.Contains(fish)));
            return fish;
        }

        /// <summary>Another fish player: a second client that logs in over the web API and talks to the fish server's Photon peer.</summary>
        class OtherFishPlayer : IPhotonPeerListener
        {
            /// <summary>
            /// Received holds the key 200 value of each operation response, in arrival order.
            /// </summary>
            public readonly PhotonPeer Peer;
            public readonly System.Collections.Generic.List<int> Received = new System.Collections.Generic.List<int>();

            public OtherFishPlayer(Portal p, string user, string password)
            {
                // Cookies are turned off so the session cookie can be read by hand from the login
                // reply.
                var http = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { UseCookies = false });
                var form = new System.Net.Http.FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string> { { "username", user }, { "password", password }, { "passwordMD5", Utils.MD5(password) } });
                var answer = http.PostAsync(p.Server.BaseUrl + "LoginUrl", form).Result;
                // Takes the first Set-Cookie header, the part before the first ';', and the value
                // after the first '='. For example, "sid=abc; Path=/" gives "abc".
                var cookie = answer.Headers.GetValues("Set-Cookie").First().Split(';')[0].Split('=')[1];
                Peer = new PhotonPeer(this, ConnectionProtocol.Udp);
                // Connects over UDP to the local fish server's app, then sends op code 1 with the
                // user name under key 1 and the session cookie under key 2.
                Peer.Connect("127.0.0.1:5055", GameServer.Server.FishAppName);
                Send(1, 1, user, 2, cookie);
            }

            /// <summary>
            /// Sends one custom Photon operation 100 with the op code under key 200. The arguments
            /// alternate between key and value.
            /// </summary>
            public void Send(int code, params object[] keyValues)
            {
                var data = new System.Collections.Generic.Dictionary<byte, object> { { 200, code } };
                // Each key must be a boxed int. A trailing key with no value is dropped. For
                // example, Send(3, 1, 2, 2, 2, 3, 4) gives {200:3, 1:2, 2:2, 3:4}.
                for (int i = 0; i + 1 < keyValues.Length; i += 2) data[(byte)(int)keyValues[i]] = keyValues[i + 1];
                // Sent reliably. Service is called right away so it goes out without waiting for a
                // later call.
                Peer.OpCustom(100, data, true);
                Peer.Service();
            }

            /// <summary>
            /// Only operation responses are recorded; debug output, status changes and events are
            /// ignored.
            /// </summary>
            public void DebugReturn(DebugLevel level, string message) { }
            public void OnOperationResponse(OperationResponse response) { Received.Add((int)response[200]); }
            public void OnStatusChanged(StatusCode statusCode) { }
            public void OnEvent(EventData eventData) { }
        }

        [Fact]
        public void ABattleRoomWaitsForASecondPlayerAndEndsWithTheKillersWin()
        {
            using (var p = new Portal())
            {
                var scene = Enter(p);
                var account = p.Server.AccountNamed("player1");
                var gem = p.Server.GemOf(account);
                scene.Menu.ClickBattleBtn();
                var popup = scene.Menu.selectChallengePopup;
                Assert.True(Host.RunUntil(() => popup.gameObject.activeSelf));
                Host.Run(2);
                // The first press on the second bet only selects it on the scroll; the second
                // press joins that room.
                popup.ClickPlay(1);
                Assert.Equal(1, popup.GetComponent<ScaleBtnBattle>().checkPoint);
                popup.ClickPlay(1);
                var waiting = scene.Screens.waitingPanel;
                Assert.True(Host.RunUntil(() => waiting.gameObject.activeSelf));
                // The stake is the second battle bet. The server takes it from player1 on joining,
                // and the waiting screen shows it.
                var stake = GameServer.Server.FishBattleBet[1];
                Assert.Equal(AppUtils.formatMoney4(stake), waiting.lbMoney.text);
                Assert.Equal(gem - stake, p.Server.GemOf(account));
                Assert.True(waiting.iconSearch.activeSelf);

                var other = new OtherFishPlayer(p, "player2", "abc123");
                var gem2 = p.Server.GemOf(p.Server.AccountNamed("player2"));
                // The second player joins through its own peer. Its arrival hides the search icon
                // and adds its name to the waiting list.
                other.Send(3, 1, 2, 2, 2, 3, 4);
                Assert.True(Host.RunUntil(() => !waiting.iconSearch.activeSelf));
                Assert.Contains(waiting.waitingPlayerObjects.GetComponentsInChildren<WaitingPlayer>(true), w => w.usernameLbl.text == "player2");

                Assert.True(Host.RunUntil(() => ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.IN_GAME_SCREEN && scene.Logic.listFish.Count > 0));
                Assert.Equal(GAME_TYPE.BATTLE_GAME_TYPE, scene.Logic.gameType);
                Host.Run(2);
                // In battle the actor plays with points equal to the stake, not with the account's
                // gem.
                Assert.Equal(stake, MainPlayerInfo._instance.actor.GetMoney());
                var fish = Kill(scene);
                // Battle points for a kill use the first gun's value without a room base. The
                // first rank row shows player1 in yellow with those points.
                var points = GameServer.Server.FishMulti[fish.fishType - 1] * GameServer.Server.FishGunMoney[0];
                Assert.Equal("<color=#ffff00ff>player1</color>", scene.InGame.battleUI.userInfoView[0].userName.text);
                Assert.Equal(AppUtils.formatMoney4(points), scene.InGame.battleUI.userInfoView[0].money.text);

                var end = scene.Screens.abovePopup.transform.Find("EndGamePopup").GetComponent<EndGamePopup>();
                Assert.True(Host.RunUntil(() => end.gameObject.activeSelf));
                var results = end.content.GetComponentsInChildren<TopEndGameInfoView>(true).Select(v => v.playerCoin.text).ToList();
                // Results list the winner's +stake first, then the loser's -stake.
                Assert.Equal(new[] { "+" + AppUtils.formatMoney4(stake), AppUtils.formatMoney4(-stake) }, results);
                // Player1 paid the stake on joining and gets back twice that, so the net is plus
                // one stake: gem - stake + 2 × stake. Player2 ends one stake down.
                Assert.Equal(gem + stake, p.Server.GemOf(account));
                Assert.Equal(gem + stake, MainPlayerInfo._instance.gem);
                Assert.Equal(gem2 - stake, p.Server.GemOf(p.Server.AccountNamed("player2")));
                // Service dispatches the second player's waiting replies. The end of the game must
                // include a response with code 0x12.
                other.Peer.Service();
                Assert.Contains(0x12, other.Received);
            }
        }

        [Fact]
        public void TheHistoryAndRankPopupsListTheKillFromTheWeb()
        {
            using (var p = new Portal())
            {
                var scene = Room(p);
                var fish = Kill(scene);
                ScreenManager.getInst().ShowHistoryPopup();
                var rows = scene.Screens.historyPopup.panel[0].transform;
                // The history popup's first tab gets exactly one row, naming the killed fish's
                // type.
                Assert.True(Host.RunUntil(() => rows.childCount == 1));
                Assert.Equal("Fish " + fish.fishType, rows.GetChild(0).GetComponent<ItemHistory>().detail.text);

                ScreenManager.getInst().ShowRankPopup();
                var winners = scene.Screens.rankPopup.panel[2].transform;
                Assert.True(Host.RunUntil(() => winners.childCount == 1));
                // The top-win row shows multiplier × first gun value × first room base, grouped
                // with NumberGroup and wrapped in a color tag.
                var prize = GameServer.Server.FishMulti[fish.fishType - 1] * GameServer.Server.FishGunMoney[0] * GameServer.Server.FishRoomBase[0];
                Assert.Equal("<color=#EEF426FF>" + Utils.NumberGroup(prize) + "</color>", winners.GetChild(0).GetComponent<ItemRankTopWin>().prizeValue.text);
            }
        }

        [Fact]
        public void InTheLobbyNormelorBuysGemOnTheWebWithTheCaptcha()
        {
            using (var p = new Portal())
            {
                Enter(p);
                var account = p.Server.AccountNamed("player1");
                long normelor = account.NormelorBalance, gem = p.Server.GemOf(account);
                ScreenManager.getInst().ShowShopPopup();
                var shop = ScreenManager.getInst().shopPopup;
                // The portal's captcha key is private to the Connector, so it is read by
                // reflection and the server maps it to the expected text.
                var key = typeof(Assets.Scripts.Server.Connector).GetField("_captcha", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                Assert.True(Host.RunUntil(() => shop.captchaImage.texture != null));
                // Runs on once the captcha image has loaded and before the form is filled.
                Host.Run(30);
                shop.captchaInput.text = p.Server.CaptchaText((string)key.GetValue(GameManager.Instance.Connector));
                // "1.000" is the amount the checks below expect as 1000 gem, bought for 1000
                // Normelor.
                shop.input.GetComponent<InputField>().text = "1.000";
                shop.OnConfirmValue();
                Assert.True(Host.RunUntil(() => MainPlayerInfo._instance.gem == gem + 1000));
                Assert.Equal(normelor - 1000, account.NormelorBalance);
                Assert.Equal(gem + 1000, p.Server.GemOf(account));
            }
        }

        [Fact]
        public void AutoShootingWithNoFishAboveTheCannonTakesNoGem()
        {
            using (var p = new Portal())
            {
                var scene = Room(p);
                var me = MainPlayerInfo._instance.actor;
                var gem = MainPlayerInfo._instance.gem;
                // No fish is above the cannon, so each auto tick finds nothing to shoot at.
                Assert.DoesNotContain(scene.Logic.listFish, f => f.rectTransform.position.y > me.transform.position.y);
                // Both the toggle state and the click handler are set, as a user's click would set
                // them.
                scene.InGame.clickAutoButton.isOn = true;
                scene.InGame.ClickAuto();
                Host.Run(60);
                Assert.True(me.isAutoShooting);
                // After 60 runs with auto still on, no bullet was fired and neither the client's
                // nor the server's gem changed.
                Assert.Empty(scene.Logic.listBullet);
                Assert.Equal(gem, MainPlayerInfo._instance.gem);
                Assert.Equal(p.Server.GemOf(p.Server.AccountNamed("player1")), MainPlayerInfo._instance.gem);
            }
        }

        [Fact]
        public void TheGunButtonsChangeTheGunThroughTheServerAndWrapFromSevenToOne()
        {
            using (var p = new Portal())
            {
                var scene = Room(p);
                var me = MainPlayerInfo._instance.actor;
                // From the gun the room starts with, the down button reaches gun 7 and the server
                // records 7 for player1. The up button then goes to gun 1.
                scene.InGameControl.ChangeGunButtonClick(false);
                Assert.True(Host.RunUntil(() => me.property.currentGunID == 7));
                Assert.Equal(7, p.Server.Fish.PlayerOf("player1").Gun);
                scene.InGameControl.ChangeGunButtonClick(true);
                Assert.True(Host.RunUntil(() => me.property.currentGunID == 1));
            }
        }

        [Fact]
        public void LeavingTheRoomReturnsToTheRoomListWithTheServersBalance()
        {
            using (var p = new Portal())
            {
                var scene = Room(p);
                // Confirms the leave prompt. The client drops its actor and hides the in-game
                // screen, and the server shows player1 in no room.
                scene.InGame.HandleClickYesPopup();
                Assert.True(Host.RunUntil(() => ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.MENU_SCREEN));
                Assert.Null(MainPlayerInfo._instance.actor);
                Assert.False(scene.InGame.gameObject.activeSelf);
                Assert.Null(p.Server.Fish.PlayerOf("player1").Room);
                Assert.Equal(p.Server.GemOf(p.Server.AccountNamed("player1")), MainPlayerInfo._instance.gem);
                // Back to the lobby, which leaves the fish server, then to the battle rooms, which logs in again.
                scene.Menu.Show(LOBBY_TYPE.NONE);
                Assert.True(Host.RunUntil(() => !PhotonServer.Instance.isConnect));
                scene.Menu.ClickBattleBtn();
                Assert.True(Host.RunUntil(() => scene.Menu.selectChallengePopup.gameObject.activeSelf));
                // Errors logged during the round trip must contain no exception.
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void AFishTheServerSendsTwiceIsQueuedOnceAndAnUnknownRoadFallsBackTo301()
        {
            using (var p = new Portal())
            {
                var scene = Room(p);
                // Spawn time is 60000 past the server's current time, so the fish stays queued and
                // is not yet in play.
                var time = AppUtils.GetFormatTime(GameControl.getInst().GetCurrentTimeServer() + 60000);
                var fish = "900,2," + time + ",999,0,1";
                // The same fish text is passed twice in one call.
                scene.InGameControl.CreateFish(new[] { fish, fish });
                // The spawn queue is private to InGameControl and read through reflection.
                var queue = (System.Collections.Generic.List<FishProperty>)typeof(InGameControl).GetField("listCreateFish", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(scene.InGameControl);
                // Id 900 appears only once in the queue, and its path list holds just 1.
                Assert.Single(queue.Where(f => f.fishId == 900));
                Assert.Equal(new[] { 1 }, queue.Single(f => f.fishId == 900).pathArray);
                Assert.False(scene.Logic.IsExistFish(900));
            }
        }

        [Fact]
        public void PathsAbove43MirrorTheirTwinBackwards()
        {
            using (var p = new Portal())
            {
                Enter(p);
                // The path store is created before paths are built from it.
                PathStore.GetInstance();
                var path = new PathData(1, 10, 0).listTarget;
                var twin = new PathData(86, 10, 0).listTarget;
                // Path 86's targets are path 1's in reverse order when both use the same second
                // and third arguments.
                Assert.Equal(Enumerable.Reverse(path), twin);
            }
        }

        [Fact]
        public void AWebReplyThatTimedOutOrFailedIsRefusedWithTheCallersCommand()
        {
            using (var p = new Portal())
            {
                var scene = Enter(p);
                // A timed-out reply returns false and opens the command popup with the text for
                // the command passed in.
                Assert.False(AppUtils.CheckErrorFromServerAPI(new ResponseData { isTimeOut = true }, COMMAND_SERVER.GET_GAME_DATA_FAIL));
                Assert.True(scene.Screens.commandPopup.gameObject.activeSelf);
                Assert.Equal("NOT_CONNECT_AUTHEN_SERVER", scene.Screens.commandPopup.contentLbl.GetComponent<Text>().text);
                // A 401 reply returns false, and the popup shows the Description from the JSON
                // body.
                Assert.False(AppUtils.CheckErrorFromServerAPI(new ResponseData { statusCodeFishingJoy = 401, data = "{\"Description\":\"Hết phiên\"}" }, COMMAND_SERVER.NONE));
                Assert.Equal("Hết phiên", scene.Screens.commandPopup.contentLbl.GetComponent<Text>().text);
                // A 200 reply with an empty JSON object passes.
                Assert.True(AppUtils.CheckErrorFromServerAPI(new ResponseData { statusCodeFishingJoy = 200, data = "{}" }));
            }
        }
    }
}
