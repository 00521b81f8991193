/*
 * Runs the fish-shooting game end to end against the server held by Portal. Bundle builds an
 * in-memory asset bundle of prefabs, sprite sheets and sounds. Enter clears the game's static
 * state, logs in, serves that bundle at the game's download URL, builds the scene and waits for
 * the lobby and the Photon link. Join, Kill and Seat then act on the table as a player would and
 * read the server's side back. Most tests run inside the Portal that Enter returns, so it is
 * disposed at the end; the last test checks parsing alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using ExitGames.Client.Photon;
using ObroTor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ObroTorTests
    {
        /// <summary>
        /// Prefix of every asset key in the bundle except the sounds, which are keyed under
        /// "Sounds/" alone.
        /// </summary>
        const string Root = "Assets/BanCa/ObroTor/TmpResources/";

        /// <summary>The game's bundle: each prefab with the components its scripts look for.</summary>
        static AssetBundle Bundle()
        {
            // Content maps full asset paths to objects; the local functions below fill it, and
            // Enter serves the result at the game's bundle URL.
            var bundle = new AssetBundle();
            // Creates a prefab named after its file, so "Lobby/LobbyPanel.prefab" becomes
            // "LobbyPanel", adds the given components and stores it under Root plus path.
            GameObject Add(string path, params Type[] components)
            {
                var prefab = new GameObject(path.Split('/').Last().Replace(".prefab", string.Empty));
                // Kept inactive so the added scripts do not wake on the template itself;
                // DontDestroyOnLoad keeps it alive across scene loads.
                prefab.SetActive(false);
                UnityEngine.Object.DontDestroyOnLoad(prefab);
                foreach (var c in components) prefab.AddComponent(c);
                bundle.Content[Root + path] = prefab;
                return prefab;
            }
            void Sheet(string path, params string[] sprites)
            {
                // A sheet is stored twice over: the texture under its own path, and each sprite
                // under path + "/" + sprite name.
                bundle.Content[Root + path] = new Texture2D(2, 2);
                foreach (var sprite in sprites) bundle.Content[Root + path + "/" + sprite] = new Sprite { name = sprite };
            }
            // Adds components to a child found by path in a prefab already built; with no types,
            // as for PageWin and PageLose, it only looks the child up.
            void Part(GameObject prefab, string path, params Type[] components)
            {
                var part = MiniDragonUtils.FindChildByName<Transform>(prefab, path).gameObject;
                foreach (var c in components) part.AddComponent(c);
            }
            var lobby = Add("Lobby/LobbyPanel.prefab", typeof(LobbyPanel), typeof(CountTimeLobby));
            Part(lobby, "BottomLobby/AvataBox/ImgContentAvatar/BtnAvatar", typeof(Image));
            Add("Login/LoginPanel.prefab", typeof(LoginPanel));
            var inGame = Add("InGame/InGamePanel.prefab", typeof(InGamePanel));
            // Wires the panel's textTestData field to its own TextTestData child.
            inGame.GetComponent<InGamePanel>().textTestData = MiniDragonUtils.FindChildByName<Text>(inGame, "TextTestData");
            Part(inGame, "GlobalNotify/ContentGlobalNotify/ContentNotify/Image/GlobalNotifyLabel", typeof(Text));
            Part(inGame, "MiniGameX2", typeof(DoubleRewardUI));
            // Wires the x2 widget's textMoney to the MiniGameX2/TextMoney label, which the
            // kill-elsewhere test reads back as "20".
            inGame.transform.Find("MiniGameX2").GetComponent<DoubleRewardUI>().textMoney = MiniDragonUtils.FindChildByName<Text>(inGame, "MiniGameX2/TextMoney");
            Part(inGame, "TitleInGame/ImgRoomIdBox/BtnTarget", typeof(Button), typeof(ItemUI));
            Sheet("InGame/Background/BG_Game.png", "Background_Gameplay01", "Background_Gameplay02");
            // Ten gun names: Gun01 to Gun09, plus the combined "Gun04,5,6".
            var guns = Enumerable.Range(1, 9).Select(i => "Gun0" + i).Append("Gun04,5,6").ToArray();
            // Per gun: the base sprite, _Bullet, _Fire and _Fire_01 to _Fire_09, which is 12
            // sprites, so 120 in the sheet.
            Sheet("InGame/Sprites/Gun.png", guns.SelectMany(g => new[] { g, g + "_Bullet", g + "_Fire" }.Concat(Enumerable.Range(1, 9).Select(f => g + "_Fire_0" + f))).ToArray());
            // Per gun: _Explore, then _Explore_1 to _Explore_4 and _Fire_1 to _Fire_4, which is 9
            // sprites, so 90 in the sheet.
            Sheet("InGame/Sprites/GunEff.png", guns.SelectMany(g => new[] { g + "_Explore" }.Concat(Enumerable.Range(1, 4).SelectMany(f => new[] { g + "_Explore_" + f, g + "_Fire_" + f }))).ToArray());
            // Two coin animations of 13 frames each: Coin_0 to Coin_12 and Coin02_1 to Coin02_13.
            Sheet("Common/Sprites/Coin.png", Enumerable.Range(0, 13).Select(i => "Coin_" + i).Concat(Enumerable.Range(1, 13).Select(i => "Coin02_" + i)).ToArray());
            Sheet("Common/Sprites/Popup.png", "Popup_Button_Tab_01", "Popup_Button_Tab_01_Hover", "Popup_Button_Tab_03", "Popup_Button_Tab_Hover_03", "Popup_Button_Page", "Popup_Button_Page_Hover");
            Sheet("Common/Sprites/Popup_New.png", "Popup_Button_Tab_02", "Popup_Button_Tab_02_Hover");
            Add("Common/PopupPanel.prefab", typeof(PopupPanel));
            Add("Lobby/Background/OutGameImage.prefab", typeof(SpriteRenderer));
            // Each popup prefab is named after its component type, so
            // Common/Popup/RankPopup.prefab holds a RankPopup.
            foreach (var popup in new[] { typeof(LoadingPopup), typeof(CommandPopup), typeof(ConfirmPopup), typeof(CountDownPopup), typeof(ShopPopup), typeof(ProfilePopup), typeof(HelpPopup), typeof(DoubleRewardPopup), typeof(HistoryPopup), typeof(RankPopup), typeof(SettingPopup) })
                Add("Common/Popup/" + popup.Name + ".prefab", popup);
            // The rank and history popups: a tab button and a page button (with its number) a list.
            var rank = (GameObject)bundle.Content[Root + "Common/Popup/RankPopup.prefab"];
            var history = (GameObject)bundle.Content[Root + "Common/Popup/HistoryPopup.prefab"];
            foreach (var (popup, list) in new[] { (rank, "TopWin"), (rank, "TopJackpot"), (history, "HistoryGame"), (history, "HistoryCashIn"), (history, "HistoryCashOut") })
            {
                Part(popup, "Btn" + list, typeof(Image));
                Part(popup, "Box/" + list + "/ContentPage/ButtonPage", typeof(Image));
                Part(popup, "Box/" + list + "/ContentPage/ButtonPage/Text", typeof(Text));
            }
            var x2 = (GameObject)bundle.Content[Root + "Common/Popup/DoubleRewardPopup.prefab"];
            Part(x2, "PageWin");
            Part(x2, "PageLose");
            // One label per entry of the server's ObroTorDoubleAmount, so the popup has as many
            // bet buttons as the server has amounts.
            for (int i = 0; i < GameServer.Server.ObroTorDoubleAmount.Length; i++) Part(x2, "PageSelect/ContentButton/Btn" + i + "/Text", typeof(Text));
            // Every child under ContentButton becomes a Button, whether or not it got a label
            // above.
            foreach (Transform button in x2.transform.Find("PageSelect/ContentButton")) button.gameObject.AddComponent<Button>();
            Add("InGame/Objects/Player/ApprehendActor.prefab", typeof(ApprehendUI));
            Add("InGame/Objects/Player/ActorInfo.prefab", typeof(ActorUI));
            Add("InGame/Objects/Player/Gun.prefab", typeof(GunUI));
            Add("InGame/Objects/Player/Bullet.prefab", typeof(Image), typeof(BoxCollider2D), typeof(BulletUI), typeof(BulletMove), typeof(BulletCollison));
            // Twenty fish prefabs, Fish0 to Fish19, each tagged "Fish" and given a 2D collider
            // that the bullets' trigger handler receives.
            for (int i = 0; i < 20; i++) Add("InGame/Objects/Fish/Fish" + i + ".prefab", typeof(BoxCollider2D), typeof(FishUI)).tag = "Fish";
            Add("InGame/Objects/Effect/Snare.prefab", typeof(Animator), typeof(SnareUI));
            Add("InGame/Objects/Effect/Coin.prefab", typeof(Image), typeof(CoinUI));
            Add("InGame/Objects/Effect/StartJackpotGame.prefab", typeof(StartJackpotUI));
            Add("InGame/Objects/Effect/EffectKillJackpot.prefab", typeof(KillJackpotUI));
            Add("InGame/Objects/Effect/LightingBall.prefab");
            Add("InGame/Objects/Effect/LightingLine.prefab");
            Add("InGame/Objects/Effect/ImgItemLockFish.prefab", typeof(ItemLockFishUI));
            Add("InGame/Objects/Effect/EffectBoomNormal.prefab", typeof(BoomUI));
            Add("InGame/Objects/Effect/BoomEffect15.prefab", typeof(BoomUI));
            Add("InGame/Objects/Effect/BoomEffect17.prefab", typeof(BoomUI));
            Add("InGame/Objects/Effect/ItemLuckuEnergy.prefab", typeof(LuckyEnergyUI));
            Add("InGame/Objects/Effect/Score.prefab", typeof(Text), typeof(ScoreUI));
            // Sounds are keyed "Sounds/" + name, without Root.
            foreach (var sound in new[] { "BigWin", "Button_Close", "Button_Push", "Coming_Jackpot", "GunChange", "Gun_1,2,3", "Gun_4,5,6", "Gun_7", "Gun_8", "Gun_9", "Lightning", "MegaWin_01", "Money", "Success", "Lobby_Music_01", "Lobby_Music_02", "Gameplay_Music_01", "Gameplay_Music_02", "Gameplay_Music_03" })
                bundle.Content["Sounds/" + sound] = new AudioClip { name = sound };
            bundle.Content[Root + "Common/Sprites/cur.png"] = new Texture2D(32, 32);
            return bundle;
        }

        /// <summary>Logs in to the portal, serves the game's bundle and builds the fish game's scene.</summary>
        static Portal Enter(string session = null)
        {
            // The caller owns the returned Portal and disposes it with using; it holds the server
            // and the error log the tests check.
            var p = new Portal();
            // Each test is a new run of the game: its lazy singletons and loaded assets start empty.
            foreach (var type in typeof(ObroTorMainApplication).Assembly.GetTypes().Where(t => t.Namespace == "ObroTor" && !t.ContainsGenericParameters && t != typeof(TweenManager)))
                foreach (var field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                    if (!field.IsLiteral && !field.IsInitOnly && field.FieldType.IsClass && field.FieldType != typeof(string)) field.SetValue(null, null);
            p.Login("player1", "123456");
            // Overwriting the cookie after the login gives the fish server a session it does not
            // accept; the refusal test passes "expired".
            if (session != null) GameManager.Instance.Connector.AuthenCookie.Value = session;
            GameManager.Instance.IsUseAlphaConfig = false;
            GameManager.Instance.AvatarSprites.Add(new Sprite());
            var url = GameManager.Instance.DomainInfo.AssetBundleUrl + AssetBundleManager.UrlGameAsset() + "obrotor";
            WWW.Served[url] = Bundle();
            var download = AssetBundleManager.DownloadAssetBundle(url, default(Hash128));
            // The download is a coroutine; stepping it to the end here loads the bundle before any
            // scene object wakes.
            while (download.MoveNext()) { }

            // The scene objects the game looks up: a tagged main camera, a 1280x720 UI canvas
            // under ROOT/CameraUI, a progress text, an event system and the QuickLink panels.
            var camera = new GameObject("MainCamera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            var cameraUi = new GameObject("CameraUI");
            cameraUi.transform.SetParent(new GameObject("ROOT").transform);
            var canvas = new GameObject("UICanvas", typeof(Canvas), typeof(CanvasScaler));
            canvas.transform.SetParent(cameraUi.transform);
            canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1280, 720);
            new GameObject("Progress", typeof(Text), typeof(ProgressUI));
            new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
            var quickLink = new GameObject("QuickLink").AddComponent<QuickLinkLoader>();
            // Each public GameObject field of QuickLinkLoader gets a panel named after the field,
            // made under the loader's object.
            foreach (var panel in typeof(QuickLinkLoader).GetFields().Where(f => f.FieldType == typeof(GameObject)))
                panel.SetValue(quickLink, FirstScene.Panel(panel.Name, quickLink.gameObject, false));
            quickLink.ObjProfile.AddComponent<PanelProfile>();
            quickLink.ObjQuickLinkBtn.AddComponent<QuickLinkButton>();
            quickLink.ObjQuickLink.AddComponent<QuickLinkManager>();
            quickLink.ObjNotify.AddComponent<NotifyHeaderManager>();
            var root = new GameObject("ObroTor");
            // The root stays inactive while its components are added, so none wakes before the
            // others exist; SetActive(true) below starts them together.
            root.SetActive(false);
            root.AddComponent<ObroTorMainApplication>();
            var photon = root.AddComponent<ObroTorPhotonServer>();
            root.AddComponent<Constant>();
            root.AddComponent<TouchManager>();
            root.AddComponent<SyncTimeControl>();
            root.AddComponent<ObroTorCountTimeInGame>();
            root.AddComponent<AudioManager>();
            root.AddComponent<LoadResource>();
            root.AddComponent<ObroTorGetGameData>();
            root.SetActive(true);
            // Ready means the player info holds a name, the lobby screen is showing and the Photon
            // server reports it is connecting.
            Assert.True(Host.RunUntil(() => ObroTorMainPlayerInfo.Instance.UserName != null && Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.LOBBY && photon.IsConnecting()));
            // Five more frames for the lobby to fill in its texts.
            Host.Run(5);
            return p;
        }

        [Fact]
        public void EnteringFromThePortalLogsInToTheFishServerAndShowsTheBalances()
        {
            using (var p = Enter())
            {
                Assert.Equal("player1", ObroTorMainPlayerInfo.Instance.UserName);
                // The account starts with 2000 inside the game and 50000 outside it, and the lobby
                // shows each through formatMoney4.
                Assert.Equal(2000, ObroTorMainPlayerInfo.Instance.InGameBalance);
                Assert.Equal(50000, ObroTorMainPlayerInfo.Instance.OutGameBalance);
                var lobby = Singleton<UIManager>.Instance.LobbyPanel.gameObject;
                Assert.Equal(AppUtils.formatMoney4(2000), lobby.transform.Find("TopLobby/Gem/TextGem").GetComponent<Text>().text);
                Assert.Equal(AppUtils.formatMoney4(50000), lobby.transform.Find("TopLobby/Normelor/TextNormelor").GetComponent<Text>().text);
            }
        }
    
        static BancaGameLogic Join()
        {
            // Picks a room from the lobby, then waits for the in-game screen and the local actor,
            // plus five frames, before handing back the table's logic.
            Singleton<UIManager>.Instance.LobbyPanel.ClickChooseRoom();
            Assert.True(Host.RunUntil(() => Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME && InGameLogicManager.Instance.bancaGameLogic?.mainActor != null));
            Host.Run(5);
            return InGameLogicManager.Instance.bancaGameLogic;
        }

        [Fact]
        public void AShotCostsTheGunAndAHitThatKillsAFishPaysTheActor()
        {
            using (var p = Enter())
            {
                var game = Join();
                // The room opens with six fish; the tests shoot the first.
                Assert.Equal(6, game.fishCollection.Count);
                var fish = game.fishCollection[0];
                var fishId = fish.fishProperties.fishId;
                // Fish type 1 is worth twice the gun: it dies on its second hit.
                Assert.Equal(1, fish.fishProperties.fishType);
                // The fish is only shot once it is moving.
                Assert.True(Host.RunUntil(() => fish.fishProperties.currentFishStatus == FISH_STATUS.MOVE));
                for (int shot = 1; shot <= 2; shot++)
                {
                    // Gun 1 costs 10 a shot, so once the server charges each shot the balance
                    // steps from 2000 to 1990 and then 1980.
                    game.mainActor.Shot(TYPE_SHOT.NORMAL);
                    Assert.True(Host.RunUntil(() => game.mainActor.ActorProperties.money == 2000 - 10 * shot));
                    // The hit is made by calling the last bullet's OnTriggerEnter2D with the
                    // fish's collider, as a physics contact would.
                    Host.Invoke(game.bulletCollection.Last().bulletUI.GetComponent<BulletCollison>(), "OnTriggerEnter2D", fish.GetTransform().GetComponent<Collider2D>());
                }
                // After two shots and the kill: 2000 - 20 + 2 * 10 = 2000, the payout being twice
                // the gun's cost.
                Assert.True(Host.RunUntil(() => game.mainActor.ActorProperties.money == 2000 - 20 + 2 * 10));
                // The server's own account balance agrees with the client's.
                Assert.Equal(2000, p.Server.ObroTor.RoomOf("player1").Players.Single().Account.CoinBalance);
                // A dead fish is either gone from the collection or no longer moving.
                Assert.True(Host.RunUntil(() => game.fishCollection.GetFishById(fishId) == null || game.fishCollection.GetFishById(fishId).fishProperties.currentFishStatus != FISH_STATUS.MOVE));
            }
        }
    
        /// <summary>
        /// The server-side record of player1's only seat in its room.
        /// </summary>
        static GameServer.Server.ObroTorPlayer Seat(Portal p) { return p.Server.ObroTor.RoomOf("player1").Players.Single(); }

        /// <summary>Shoots the fish with the current gun until the server reports it dead.</summary>
        static void Kill(BancaGameLogic game, Fish fish)
        {
            Assert.True(Host.RunUntil(() => fish.fishProperties.currentFishStatus == FISH_STATUS.MOVE));
            // One bullet at a time: each round waits for the balance to change, which shows the
            // server charged the shot, then lands the hit.
            while (fish.fishProperties.currentFishStatus == FISH_STATUS.MOVE)
            {
                var money = game.mainActor.ActorProperties.money;
                game.mainActor.Shot(TYPE_SHOT.NORMAL);
                Assert.True(Host.RunUntil(() => game.mainActor.ActorProperties.money != money));
                Host.Invoke(game.bulletCollection.Last().bulletUI.GetComponent<BulletCollison>(), "OnTriggerEnter2D", fish.GetTransform().GetComponent<Collider2D>());
                // Three frames for the server's hit result to change the fish's status before the
                // loop checks it again.
                Host.Run(3);
            }
        }

        [Fact]
        public void ChangingTheGunGoesThroughTheServerAndWrapsFromNineToOne()
        {
            using (var p = Enter())
            {
                var game = Join();
                var actorUi = game.mainActor.actorUI;
                // true steps to the next gun, false to the previous: 1 becomes 2, then back to 1,
                // then back past 1 to 9, then forward past 9 to 1.
                actorUi.ChangeGunButtonClick(true);
                Assert.True(Host.RunUntil(() => game.mainActor.ActorProperties.currentGunID == 2));
                // The server's seat holds the new gun too.
                Assert.Equal(2, Seat(p).Gun);
                // Each click is given thirty frames before the next one.
                Host.Run(30);
                actorUi.ChangeGunButtonClick(false);
                Host.Run(30);
                actorUi.ChangeGunButtonClick(false);
                Assert.True(Host.RunUntil(() => game.mainActor.ActorProperties.currentGunID == 9));
                Host.Run(30);
                actorUi.ChangeGunButtonClick(true);
                Assert.True(Host.RunUntil(() => game.mainActor.ActorProperties.currentGunID == 1));
            }
        }

        [Fact]
        public void TheLockItemStartsATargetTurnThatTheServerEnds()
        {
            using (var p = Enter())
            {
                var game = Join();
                var item = Singleton<UIManager>.Instance.InGamePanel.transform.Find("TitleInGame/ImgRoomIdBox/BtnTarget").GetComponent<Button>();
                // The item ignores a click in the first half second of play.
                Host.RunUntil(() => Time.time > 0.5f);
                // Using the item starts the actor's target turn and leaves the seat with no items
                // on the server.
                item.onClick.Invoke();
                Assert.True(Host.RunUntil(() => game.mainActor.ActorProperties.isTurnTarget));
                Assert.Equal(0, Seat(p).Items);
                // The turn ends only when the server ends it, so the wait is stretched to the
                // server's target time plus 30.
                Assert.True(Host.RunUntil(() => !game.mainActor.ActorProperties.isTurnTarget, GameServer.Server.ObroTorTargetSeconds + 30));
            }
        }

        [Fact]
        public void ChatGoesToTheRoomAndShowsInTheChatBox()
        {
            using (var p = Enter())
            {
                var game = Join();
                var chat = Singleton<UIManager>.Instance.InGamePanel.GetComponentInChildren<ChatUI>(true);
                // The message goes out through the room and comes back; any Text under the chat
                // box, inactive ones included, may show it.
                chat.SendChatInGame("xin chao");
                Assert.True(Host.RunUntil(() => chat.GetComponentsInChildren<Text>(true).Any(t => t.text.Contains("xin chao"))));
            }
        }

        [Fact]
        public void LeavingTheRoomReturnsToTheLobbyWithTheBalances()
        {
            using (var p = Enter())
            {
                var game = Join();
                Kill(game, game.fishCollection[0]);
                // A bullet still flies when the room is left.
                var balance = game.mainActor.ActorProperties.money;
                // One more shot just before leaving puts a bullet in flight; the balance is read
                // again after its cost.
                game.mainActor.Shot(TYPE_SHOT.NORMAL);
                Assert.True(Host.RunUntil(() => game.mainActor.ActorProperties.money != balance));
                balance = game.mainActor.ActorProperties.money;
                // The back button asks for confirmation; the accept button's label and click are
                // reached through the confirm popup.
                Singleton<UIManager>.Instance.InGamePanel.ClickBackBtnHandle();
                var confirm = Singleton<UIManager>.Instance.PopupPanel.ConfirmPopup.gameObject;
                Assert.Equal(TextManager.GetText("BUTTON_ACCEPT"), MiniDragonUtils.FindChildByName<Text>(confirm, "BtnAccept/Text").text);
                MiniDragonUtils.FindChildByName<Button>(confirm, "BtnAccept").onClick.Invoke();
                Assert.True(Host.RunUntil(() => Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.LOBBY));
                // Leaving removes the room on the server, and the lobby's in-game balance equals
                // the last in-room balance, the in-flight bullet's cost included.
                Assert.Null(p.Server.ObroTor.RoomOf("player1"));
                Assert.Equal(balance, ObroTorMainPlayerInfo.Instance.InGameBalance);
                Assert.Equal(50000, ObroTorMainPlayerInfo.Instance.OutGameBalance);
                // No exception was logged while the bullet outlived the room.
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void AnEarnedDoubleRewardIsBetAndPaysTwice()
        {
            using (var p = Enter())
            {
                var game = Join();
                // Four forward clicks take the gun from 1 to 5.
                for (int i = 0; i < 4; i++)
                {
                    game.mainActor.actorUI.ChangeGunButtonClick(true);
                    Host.Run(30);
                }
                Assert.True(Host.RunUntil(() => game.mainActor.ActorProperties.currentGunID == 5));
                // Killing a fish earns the double-reward bet that the popup then offers.
                Kill(game, game.fishCollection[0]);
                var x2 = Singleton<UIManager>.Instance.InGamePanel.GetComponentInChildren<DoubleRewardUI>(true);
                x2.SendEventShowListX2();
                Assert.True(Host.RunUntil(() => Singleton<UIManager>.Instance.PopupPanel.DoubleRewardPopup.gameObject.activeSelf));
                // The server balance is read before the bet; winning the first amount leaves the
                // actor with that balance plus twice the stake.
                var balance = p.Server.ObroTor.RoomOf("player1").Players.Single().Account.CoinBalance;
                x2.SendRequestBet(GameServer.Server.ObroTorDoubleAmount[0]);
                Assert.True(Host.RunUntil(() => game.mainActor.ActorProperties.money == balance + 2 * GameServer.Server.ObroTorDoubleAmount[0]));
            }
        }
    
        [Fact]
        public void TheRankAndHistoryPopupsShowTheServersRecords()
        {
            using (var p = Enter())
            {
                var game = Join();
                Kill(game, game.fishCollection[0]);
                // EventSendBack leaves the room without the confirmation that the back button
                // shows.
                Singleton<UIManager>.Instance.InGamePanel.EventSendBack();
                Assert.True(Host.RunUntil(() => Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.LOBBY));
                var lobby = Singleton<UIManager>.Instance.LobbyPanel.transform;

                lobby.Find("BottomLobby/ListBtn/BtnRank").GetComponent<Button>().onClick.Invoke();
                var rank = Singleton<UIManager>.Instance.PopupPanel.GetComponentInChildren<RankPopup>(true);
                // After the kill, player1 appears in a row of the top-win list.
                Assert.True(Host.RunUntil(() => rank.GetComponentsInChildren<TopWinElement>().Any(r => r.GetComponentsInChildren<Text>().Any(t => t.text == "player1"))));

                lobby.Find("BottomLobby/ListBtn/BtnHistory").GetComponent<Button>().onClick.Invoke();
                var history = Singleton<UIManager>.Instance.PopupPanel.GetComponentInChildren<HistoryPopup>(true);
                // The history row for this game shows the server's room id prefixed with "#".
                var room = "#" + p.Server.ObroTor.Plays.Single().Model.Room_id;
                Assert.True(Host.RunUntil(() => history.GetComponentsInChildren<HistoryGameElement>().Any(r => r.GetComponentsInChildren<Text>().Any(t => t.text == room))));
            }
        }

        [Fact]
        public void AKillOfAFishAlreadyGoneFromThisTableStillPaysAndFillsTheX2Bar()
        {
            using (var p = Enter())
            {
                var game = Join();
                var fish = game.fishCollection[0];
                Assert.True(Host.RunUntil(() => fish.fishProperties.currentFishStatus == FISH_STATUS.MOVE));
                // Fish type 1 dies on its second hit; it leaves this table before the kill comes back.
                for (int shot = 1; shot <= 2; shot++)
                {
                    game.mainActor.Shot(TYPE_SHOT.NORMAL);
                    Assert.True(Host.RunUntil(() => game.mainActor.ActorProperties.money == 2000 - 10 * shot));
                    Host.Invoke(game.bulletCollection.Last().bulletUI.GetComponent<BulletCollison>(), "OnTriggerEnter2D", fish.GetTransform().GetComponent<Collider2D>());
                }
                fish.Remove();
                Assert.True(Host.RunUntil(() => game.mainActor.ActorProperties.money == 2000));
                var x2 = Singleton<UIManager>.Instance.InGamePanel.GetComponentInChildren<DoubleRewardUI>(true);
                Assert.True(Host.RunUntil(() => x2.textMoney.text == "20"));
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void TheHistoryAndJackpotListsPagePastTheTenthPage()
        {
            using (var p = Enter())
            {
                // The account the fish server signed in last owns the added plays.
                var account = p.Server.ObroTor.LastSignedIn;
                // 105 plays and 105 jackpot rows; at ten a page that is eleven pages, the last
                // holding five.
                for (int i = 1; i <= 105; i++)
                {
                    p.Server.ObroTor.Plays.Add((account, new GameServer.Server.ObroTorHistoryPlay { Action_time = "01/01/2024 10:00:00", Room_id = i.ToString(), Amount = "10", Description = "Bắn cá" }));
                    p.Server.ObroTor.Jackpots.Add("01/01/2024,1000,nick" + i + ",1");
                }
                var lobby = Singleton<UIManager>.Instance.LobbyPanel.transform;

                // The newest game comes first, so the eleventh page holds the first five.
                lobby.Find("BottomLobby/ListBtn/BtnHistory").GetComponent<Button>().onClick.Invoke();
                var history = Singleton<UIManager>.Instance.PopupPanel.GetComponentInChildren<HistoryPopup>(true);
                Assert.True(Host.RunUntil(() => history.GetComponentsInChildren<HistoryGameElement>().Any(r => r.GetComponentsInChildren<Text>().Any(t => t.text == "#105"))));
                // Ten clicks on next move from page 1 to page 11.
                for (int page = 1; page <= 10; page++) history.transform.Find("Box/HistoryGame/BtnNextPage").GetComponent<Button>().onClick.Invoke();
                Assert.Contains(history.GetComponentsInChildren<HistoryGameElement>(), r => r.GetComponentsInChildren<Text>().Any(t => t.text == "#1"));
                Singleton<UIManager>.Instance.PopupPanel.HideHistoryPopup();

                lobby.Find("BottomLobby/ListBtn/BtnRank").GetComponent<Button>().onClick.Invoke();
                var rank = Singleton<UIManager>.Instance.PopupPanel.GetComponentInChildren<RankPopup>(true);
                rank.transform.Find("BtnTopJackpot").GetComponent<Button>().onClick.Invoke();
                // The jackpot list runs oldest first, so nick1 opens page 1 and nick105 sits on
                // page 11.
                Assert.True(Host.RunUntil(() => rank.GetComponentsInChildren<TopJackpotElement>().Any(r => r.GetComponentsInChildren<Text>().Any(t => t.text == "nick1"))));
                var next = rank.transform.Find("Box/TopJackpot/BtnNextPage").gameObject;
                for (int page = 1; page <= 10; page++)
                {
                    // The next button stays active on every page before the last.
                    Assert.True(next.activeSelf);
                    next.GetComponent<Button>().onClick.Invoke();
                }
                Assert.Contains(rank.GetComponentsInChildren<TopJackpotElement>(), r => r.GetComponentsInChildren<Text>().Any(t => t.text == "nick105"));
            }
        }

        [Fact]
        public void TheOfflineGamePlaysWithoutTheServer()
        {
            using (var p = Enter())
            {
                // The try-play button starts the offline game.
                Singleton<UIManager>.Instance.LobbyPanel.transform.Find("TopLobby/BtnPlayTry").GetComponent<Button>().onClick.Invoke();
                Assert.True(Host.RunUntil(() => Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE && LogicOffline.Instance.bancaGameLogic?.mainActor != null));
                var game = LogicOffline.Instance.bancaGameLogic;
                var money = game.mainActor.ActorProperties.money;
                Assert.True(Host.RunUntil(() => game.fishCollection.Any(f => f.fishProperties.currentFishStatus == FISH_STATUS.MOVE)));
                game.mainActor.Shot(TYPE_SHOT.NORMAL);
                // A shot is charged locally, and no room appears on the server.
                Assert.True(Host.RunUntil(() => game.mainActor.ActorProperties.money < money));
                Assert.Null(p.Server.ObroTor.RoomOf("player1"));
            }
        }
    
        [Fact]
        public void TheFishServerRefusesALoginWithoutAPortalSession()
        {
            using (var p = Enter("expired"))
            {
                // The login refusal shows in the command popup as the server's message, and no
                // in-game balance is loaded.
                var popup = Singleton<UIManager>.Instance.PopupPanel.GetComponentInChildren<CommandPopup>(true);
                Assert.True(Host.RunUntil(() => popup != null && popup.gameObject.activeSelf));
                Assert.Equal("Phiên đăng nhập không hợp lệ", popup.transform.Find("TextContent").GetComponent<Text>().text);
                Assert.Equal(0, ObroTorMainPlayerInfo.Instance.InGameBalance);
            }
        }

        [Fact]
        public void FishStringsParseAndAnUnknownRoadFallsBackTo301()
        {
            // Road data as an escaped JSON string: road 301 lists paths 4 and 5, road 302 lists
            // path 6.
            var roads = "{\\\"path\\\":{},\\\"listRoad\\\":{\\\"301\\\":{\\\"id\\\":301,\\\"listRoad\\\":[4,5]},\\\"302\\\":{\\\"id\\\":302,\\\"listRoad\\\":[6]}}}";
            Fishing2ApiConfig.Instance.gameData = new GameDataConfig { FishPath = roads };
            // The cached PathStore is cleared so that Inst reads the config just set.
            typeof(PathStore).GetField("_inst", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            Assert.Equal(new[] { 6 }, PathStore.Inst.GetPathByRoadId(302));
            // Road 999 is not in the data, so the paths of road 301 come back.
            Assert.Equal(new[] { 4, 5 }, PathStore.Inst.GetPathByRoadId(999));
            // A hit string holds fish id, gun type and bullet id, separated by commas.
            var hit = new FishCollissionData("17,3,b42");
            Assert.Equal((17, 3, "b42"), (hit.fishId, hit.gunType, hit.bulletId));
        }
    }
}
