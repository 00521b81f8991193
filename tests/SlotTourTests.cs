/*
 * End-to-end xUnit tests drive the tournament slot flow through the test Portal. Each test logs
 * in, opens the tournament lobby from the menu and picks a mode, a game tab and a room. It then
 * joins by paying the entry fee, builds the St or Vqr game objects and plays spins whose reels are
 * dequeued from the server's NextReels queue. The helpers chain as LoggedIn, OpenLobby,
 * RoomDialog, JoinSt and StScene, and each registers SceneBuilder prefab layouts and list counts
 * before the Build that reads them. Host.Run and Host.RunUntil advance frames, after which the
 * tests compare UI texts, the server's TourCalls log and the server-side balances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Manager.Tournament;
using Assets.Scripts.Manager.Tournament.StTour;
using Assets.Scripts.Manager.Tournament.StTour.Manager;
using Assets.Scripts.Manager.Tournament.StTour.View;
using Assets.Scripts.Manager.Tournament.VqrTour;
using Assets.Scripts.Manager.Tournament.VqrTour.Manager;
using Assets.Scripts.Manager.Tournament.VqrTour.View;
using Assets.Scripts.Model.Tournament;
using SoundManager = Assets.Scripts.Manager.Tournament.ST_SamTruyen.Manager.SoundManager;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SlotTourTests
    {
        // Reels (15 items, row by row): three 4s from the left on the middle line (line 1).
        static readonly int[] ThreeFours = { 1, 2, 3, 1, 2, 4, 4, 4, 1, 2, 3, 1, 2, 3, 1 };

        /// <summary>
        /// Portal is disposable, so every test wraps the returned portal in a using block to tear
        /// down its scene and server.
        /// </summary>
        static Portal LoggedIn()
        {
            var p = new Portal();
            p.Login("player1", "123456");
            return p;
        }

        /// <summary>The tournament lobby, opened from the menu as the lobby's button does.</summary>
        static LobbyTournamentManager OpenLobby(Portal p)
        {
            // Registered before Build so the lobby's ListTextPrize gets five texts; the
            // Vietnamese-locale test reads all five.
            SceneBuilder.ListCounts["ListTextPrize"] = 5;
            // The game tabs carry their entry look; the mode buttons' third child marks the chosen mode.
            SceneBuilder.Prefabs[typeof(LobbyTournamentManager)] = new[]
            {
                "BtnVqr:ButtonEntry", "BtnOracle:ButtonEntry", "BtnPoker:ButtonEntry",
                "BtnMode10/A", "BtnMode10/B", "BtnMode10/Marker", "BtnModeMulti/A", "BtnModeMulti/B", "BtnModeMulti/Marker", "TxtJackpot:TextNumberHelper"
            };
            // Layout entries name a child path and, after a colon, the component to add; paths
            // without a colon only create the object.
            var lobby = SceneBuilder.Build<LobbyTournamentManager>(listCount: 3);
            // Kept inactive so the lobby only becomes visible through Menu.ShowSlotTour, the way
            // the menu button opens it.
            lobby.gameObject.SetActive(false);
            p.Scene.Menu.LobbyTournament = lobby;
            p.Scene.Menu.ShowSlotTour();
            // Five frames let the lobby's start-up and first server requests run before callers
            // press its buttons.
            Host.Run(5);
            return lobby;
        }

        [Fact]
        public void TheTournamentButtonOpensTheLobbyAndTheSceneLoadsItsCanvas()
        {
            using (var p = LoggedIn())
            {
                var lobby = OpenLobby(p);
                // Hidden again so the assertion below proves that the bundle button's click, not
                // OpenLobby, shows the lobby.
                lobby.gameObject.SetActive(false);
                var button = SceneBuilder.Build<Assets.Scripts.AssetBundle.TournamentAssetBundle>();
                button.gameObject.AddComponent<Button>();
                // Two frames give the asset-bundle component time to hook its listener onto the
                // added Button.
                Host.Run(2);
                button.GetComponent<Button>().onClick.Invoke();
                Assert.True(lobby.gameObject.activeSelf);

                // The tournament scene: its canvas comes in the Vqr bundle, whose version the manifest gives.
                var bundle = new AssetBundle();
                bundle.Content["vqrtourcanvas"] = new GameObject("vqrtourcanvas", typeof(Canvas));
                // The key is the domain's asset-bundle base, the game-asset path and the bundle
                // name; the scene's download must request exactly this URL to receive the canvas.
                WWW.Served[GameManager.Instance.DomainInfo.AssetBundleUrl + AssetBundleManager.UrlGameAsset() + "vqrtourcanvas"] = bundle;
                SceneBuilder.CardTableOverlays();
                new GameObject("QuickLinkCanvas", typeof(Canvas), typeof(CanvasScaler));
                var scene = SceneBuilder.Build<SlotTournamentManager>();
                // Both canvas references are cleared so the scene cannot use a ready-made canvas
                // and has to load one from the served bundle.
                scene.TourVqrCanvas = scene.TourStCanvas = null;
                // RunUntil returns false when the condition is not met in time, so each wait is
                // wrapped in Assert.True.
                Assert.True(Host.RunUntil(() => scene.MainCamera.GetComponentInChildren<Canvas>() != null));
                // Errors collects logged output; any text containing "Exception:" means a step
                // failed even though the canvas appeared.
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void LobbyShowsTheJackpotAndBalanceAndChoosesTheVqrHub()
        {
            using (var p = LoggedIn())
            {
                var lobby = OpenLobby(p);
                lobby.BtnMode10.onClick.Invoke();
                // Choosing the ten-player mode fetches the jackpot; the wait ends once the lobby
                // shows 1,000,000 in grouped form.
                Host.RunUntil(() => lobby.TxtJackpot.text == 1000000L.NumberGroup());
                Assert.Equal(1000000L.NumberGroup(), lobby.TxtJackpot.text);
                Assert.Equal(GameManager.Instance.AccountInfo.NormelorBalance.NumberGroup(), lobby.TxtBalance.text);
                // Before any tab is chosen, the current slot hub is the Vqr tournament hub.
                Assert.Same(GameManager.Instance.TourVqrHub, GameManager.Instance.CurSlotHub);
                lobby.BtnOracle.onClick.Invoke();
                // BtnOracle switches both the current hub and CurTourGame to St.
                Assert.Same(GameManager.Instance.TourStHub, GameManager.Instance.CurSlotHub);
                Assert.Equal(ETourGame.St, GameManager.Instance.CurTourGame);
            }
        }

        /// <summary>Opens a room's dialog of the St (or Vqr) tab, its hub connected, as tapping the room card does.</summary>
        static LobbyTournamentManager RoomDialog(Portal p, int room, bool st = true, bool multi = false)
        {
            var lobby = OpenLobby(p);
            (multi ? lobby.BtnModeMulti : lobby.BtnMode10).onClick.Invoke();
            (st ? lobby.BtnOracle : lobby.BtnVqr).onClick.Invoke();
            (room == 1 ? lobby.BtnRoom1 : room == 2 ? lobby.BtnRoom2 : lobby.BtnRoom3).onClick.Invoke();
            // Joining needs a connected hub, so every room-dialog test waits here before pressing
            // Join.
            Assert.True(Host.RunUntil(() => GameManager.Instance.CurSlotHub.State == BestHTTP.SignalR.ConnectionStates.Connected));
            return lobby;
        }

        [Fact]
        public void JoiningAStRoomPaysTheFeeForTheStakeAndOpensTheGame()
        {
            using (var p = LoggedIn())
            {
                var account = p.Server.AccountNamed("player1");
                var before = account.NormelorBalance;
                var lobby = RoomDialog(p, 2);
                lobby.BtnJoinRoom.onClick.Invoke();
                var hub = GameManager.Instance.TourStHub;
                Assert.True(Host.RunUntil(() => hub.RoomInfo != null));
                // Room 2's entry fee is 50,000, taken from the account balance.
                Assert.Equal(before - 50000, account.NormelorBalance);
                Assert.Equal(2, hub.Roomid);
                // The tournament balance starts at 1,000 × 20 × 50 = 1,000,000 points: fifty spins
                // of 20 lines at a stake of 1,000.
                Assert.Equal(1000L * 20 * 50, hub.GameInfo.Balance);
                Assert.Equal(GameManager.EGame.Tournament, GameManager.Instance.CurGame);
                Assert.Equal("TournamentScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            }
        }

        [Fact]
        public void ARoomTooDearIsRefusedWithAMessage()
        {
            using (var p = LoggedIn())
            {
                // 40,000 is below room 2's 50,000 fee, so the join must be refused.
                p.Server.AccountNamed("player1").NormelorBalance = 40000;
                var lobby = RoomDialog(p, 2);
                lobby.BtnJoinRoom.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Scene.Game.Message.TxtMessage.text != string.Empty));
                Assert.Equal("Bạn không đủ tiền để vào phòng", p.Scene.Game.Message.TxtMessage.text);
                // The refused join leaves the balance untouched and the St hub uninitialised.
                Assert.Equal(40000, p.Server.AccountNamed("player1").NormelorBalance);
                Assert.False(GameManager.Instance.TourStHub.IsInit);
            }
        }

        /// <summary>The St tournament's canvas as the tournament scene loads it: its managers, then the game.</summary>
        static TourSamTruyenManager StScene()
        {
            // The bet and auto-spin counters are texts; each reel cell shows its item's image.
            SceneBuilder.Prefabs[typeof(TourStViewContainer)] = new[] { "TxtBetValue:Text", "TxtTotalBetValue:Text", "TxtNumAutoSpin:Text" };
            SceneBuilder.Prefabs[typeof(TourStSpinItemScript)] = new[] { ".:Image" };
            SceneBuilder.Build<SoundManager>();
            SceneBuilder.Build<TourStMenuManager>();
            SceneBuilder.Build<TourStEffectManager>();
            // List counts give 15 reel cells, four double-up places and twelve bonus targets, and
            // the game gets ten rank rows, five top rows and five around the player.
            SceneBuilder.Build<TourStSpinManager>(listCount: 15);
            SceneBuilder.Build<TourStX2Manager>(listCount: 4);
            SceneBuilder.Build<TourStBonusManager>(listCount: 12);
            var game = SceneBuilder.Build<TourSamTruyenManager>(listCount: 10);
            // Five frames let every manager finish its start-up before the test presses buttons.
            Host.Run(5);
            return game;
        }

        /// <summary>Joins St room 2 from the lobby and opens its game.</summary>
        static TourSamTruyenManager JoinSt(Portal p, bool multi = false)
        {
            SceneBuilder.ListCounts["ListTextPrize"] = 5;
            var lobby = RoomDialog(p, 2, true, multi);
            // JoinSt pays room 2's fee, so every St game built this way starts at 1,000,000 points
            // with one 50,000 fee charged.
            lobby.BtnJoinRoom.onClick.Invoke();
            Assert.True(Host.RunUntil(() => GameManager.Instance.TourStHub.RoomInfo != null));
            return StScene();
        }

        [Fact]
        public void AStSpinShowsItsPrizeAndUpdatesTheRank()
        {
            using (var p = LoggedIn())
            {
                var game = JoinSt(p);
                p.Server.NextReels.Enqueue(ThreeFours);
                // The spin button reacts to press and release events, so a tap is a down followed
                // by an up.
                game.Views.container.BtnXSpin.evtBtnDown.Invoke();
                game.Views.container.BtnXSpin.evtBtnUp.Invoke();
                Assert.True(Host.RunUntil(() => game.GamePlayer.SpinData != null && game.Views.container.TxtWin.text == 4000L.NumberGroup()));
                // One spin of 20 lines at 1,000 costs 20,000: 1,000,000 − 20,000 + 4,000 =
                // 984,000, written as 1000 × 20 × 49 + 4000.
                Assert.Equal(1000L * 20 * 49 + 4000, game.GamePlayer.Balance);
                // The rank rows refresh from the server after the spin, so the player's score of
                // 4,000 shows in the first row.
                Assert.True(Host.RunUntil(() => game.RankEntries[0].TxtScore.text == 4000L.NumberGroup()));
                Assert.Equal("player1", game.RankEntries[0].TxtUsername.text);
            }
        }

        /// <summary>Joins St with the bonus round's two mini-games as its prefab holds them, spins three 5s (and no line) and waits for the round to open.</summary>
        static TourSamTruyenManager JoinStInBonus(Portal p)
        {
            // The bonus round's layout: first mini-game with twelve attack targets, second with
            // three coin items, their multipliers and flames, and a result panel.
            SceneBuilder.Prefabs[typeof(TourStBonusManager)] = new[] { "PanelMinigame_1/Bocap:AnimationControl", "PanelMinigame_1/TxtHitPrize:Text",
                "PanelMinigame_1/TxtAward/TxtAwardPrize:TextNumberHelper", "PanelMinigame_1/ImgTimer/TxtTimer:Text", "PanelMinigame_1/BtnAuto:Button",
                "PanelMinigame_2/TxtAwarded:Text", "PanelResult/TxtResultValue:Text", "PanelResult/BtnClose:Button", "BtnLobby:Button" }
                .Concat(Enumerable.Range(1, 12).Select(i => "PanelMinigame_1/AttackPoints/Btn" + i + ":Button"))
                .Concat(Enumerable.Range(0, 3).SelectMany(i => new[] { "PanelMinigame_2/PanelContent/BtnItem_" + i + ":Button", "PanelMinigame_2/PanelContent/TxtMultiplier_" + i + ":Text", "PanelMinigame_2/PanelContent/Flame" + i })).ToArray();
            var game = JoinSt(p);
            // The round shows its auto-play button once it has started.
            var auto = TourStBonusManager.Instance.transform.Find("PanelMinigame_1/BtnAuto").gameObject;
            // Hidden here so the wait below can tell that the round has started and shown its
            // auto-play button.
            auto.SetActive(false);
            // The 5s sit at indices 2, 7 and 12, the third column of each row, so they trigger the
            // bonus without forming a paying line.
            p.Server.NextReels.Enqueue(new[] { 1, 2, 5, 3, 4, 1, 2, 5, 3, 4, 1, 2, 5, 3, 4 });
            SpinSt(game);
            Assert.True(Host.RunUntil(() => game.Views.container.PanelBonusGame.activeSelf && auto.activeSelf));
            return game;
        }

        [Fact]
        public void AStSpinWithThreeBonusItemsOpensTheBonusGameWhosePlayAllPaysAndReturnsToTheSpins()
        {
            using (var p = LoggedIn())
            {
                var game = JoinStInBonus(p);
                var auto = TourStBonusManager.Instance.transform.Find("PanelMinigame_1/BtnAuto").gameObject;
                // Auto-play asks the server to play the whole round at once and pays 30,000 into
                // the tournament balance.
                auto.GetComponent<Button>().onClick.Invoke();
                Assert.True(Host.RunUntil(() => game.Views.container.TxtWin.text == 30000L.NumberGroup()));
                Assert.Contains("St.PlayBonusAll()", p.Server.TourCalls);
                Assert.Equal(1000L * 20 * 49 + 30000, p.Server.TourPlayers[GameManager.Instance.AccountInfo.AccountID].Balance);
                Assert.True(Host.RunUntil(() => !game.Views.container.PanelBonusGame.activeSelf));
                // After the round closes, the normal spin view is playing again and the start
                // button accepts input.
                Assert.True(game.Views.spinView.IsPlaying());
                Assert.True(game.Views.container.BtnStartSpin.interactable);
            }
        }

        [Fact]
        public void AStSpinWithThreeFreeSpinItemsPlaysTheFiveFreeSpinsUnchargedAndReturnsToTheSpins()
        {
            using (var p = LoggedIn())
            {
                // The two panels are closed first so that opening and closing them can be
                // observed.
                var game = JoinSt(p);
                // The double-up's and the free spins' panels are closed until they open.
                game.Views.container.PanelX2Game.SetActive(false);
                game.Views.container.PanelFreeSpin.SetActive(false);
                // Three 6s and no line, then five free spins that each pay 4000.
                p.Server.NextReels.Enqueue(new[] { 1, 2, 6, 3, 4, 1, 2, 6, 3, 4, 1, 2, 6, 3, 4 });
                for (int i = 0; i < 5; i++) p.Server.NextReels.Enqueue(ThreeFours);
                SpinSt(game);
                var player = p.Server.TourPlayers[GameManager.Instance.AccountInfo.AccountID];
                var free = game.Views.freeSpinView;
                Assert.True(Host.RunUntil(() => free.TextNormelor.text != string.Empty));
                // Six St.Spin calls are the paid trigger spin plus the five free spins.
                Assert.Equal(6, p.Server.TourCalls.Count(c => c == "St.Spin()"));
                Assert.Equal(0, player.FreeSpin);
                // Only the trigger spin is charged: 980,000 + 5 × 4,000 = 1,000,000, with the
                // free-spin counter back at zero.
                Assert.Equal(1000L * 20 * 49 + 5 * 4000, player.Balance);
                // The free-spin panel sums its five wins, 20,000, and shows it followed by the
                // point label.
                Assert.Equal(20000L.NumberGroup() + " Điểm", free.TextNormelor.text);
                Assert.True(Host.RunUntil(() => !game.Views.container.PanelFreeSpin.activeSelf));
                Assert.True(game.Views.spinView.IsPlaying());
                Assert.True(game.Views.container.BtnStartSpin.interactable);
            }
        }

        [Fact]
        public void AStBonusGamePickedTargetByTargetEndsInTheCoinGameWhoseMultiplierPaysTheRound()
        {
            using (var p = LoggedIn())
            {
                var game = JoinStInBonus(p);
                var bonus = TourStBonusManager.Instance.transform;
                // Each target hit pays until one misses; the miss opens the coin game with the prize won so far.
                for (int i = 1; i <= 3; i++)
                {
                    var target = bonus.Find("PanelMinigame_1/AttackPoints/Btn" + i).GetComponent<Button>();
                    Assert.True(Host.RunUntil(() => target.interactable));
                    // The target's listener reads the event system's selected object to know which
                    // target was tapped, so selection must come before the click.
                    Select(game, target.gameObject);
                    target.onClick.Invoke();
                    // Each tap sends St.PlayBonus with the target's number.
                    Assert.True(Host.RunUntil(() => p.Server.TourCalls.Contains("St.PlayBonus(" + i + ")")));
                }
                // After the three taps the coin game opens with 15,000 won so far.
                Assert.True(Host.RunUntil(() => bonus.Find("PanelMinigame_2/TxtAwarded").GetComponent<Text>().text == 15000L.NumberGroup()));
                // Choosing the middle coin reveals a ×2 multiplier: 15,000 × 2 = 30,000 is shown,
                // written to TxtWin and paid into the balance.
                bonus.Find("PanelMinigame_2/PanelContent/BtnItem_1").GetComponent<Button>().onClick.Invoke();
                var result = bonus.Find("PanelResult/TxtResultValue").GetComponent<Text>();
                Assert.True(Host.RunUntil(() => result.text == 15000L.NumberGroup() + " x 2 = " + 30000L.NumberGroup()));
                Assert.Equal("X2", bonus.Find("PanelMinigame_2/PanelContent/TxtMultiplier_1").GetComponent<Text>().text);
                Assert.Equal(30000L.NumberGroup(), game.Views.container.TxtWin.text);
                Assert.Equal(1000L * 20 * 49 + 30000, p.Server.TourPlayers[GameManager.Instance.AccountInfo.AccountID].Balance);
                bonus.Find("PanelResult/BtnClose").GetComponent<Button>().onClick.Invoke();
                Assert.False(game.Views.container.PanelBonusGame.activeSelf);
                Assert.True(game.Views.spinView.IsPlaying());
                Assert.True(game.Views.container.BtnStartSpin.interactable);
            }
        }

        /// <summary>Selects a St sub-game's card or target as a tap does: its listener reads which from the event system.</summary>
        static void Select(TourSamTruyenManager game, GameObject item)
        {
            // The event system is created on first use and then reused by later selections in the
            // same game.
            if (game.EventSys == null) game.EventSys = new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
            game.EventSys.SetSelectedGameObject(item);
        }

        [Fact]
        public void AStWinDoubledUpAndStoppedBanksTheDoubleAndReturnsToTheSpins()
        {
            using (var p = LoggedIn())
            {
                var game = JoinSt(p);
                // The four cards are dealt from their prefab onto the scene's four places.
                var x2 = TourStX2Manager.Instance;
                // The card prefab needs a Button and an X2ItemObject whose image is the prefab's
                // own Image, since each dealt card is a copy of it.
                x2.PrefabBtn.AddComponent<Button>();
                x2.PrefabBtn.AddComponent<X2ItemObject>().ImgItem = x2.PrefabBtn.AddComponent<Image>();
                // Four empty objects are the places the four cards are dealt onto.
                x2.listObject = Enumerable.Range(0, 4).Select(i => new GameObject("Place" + i)).ToArray();
                p.Server.NextReels.Enqueue(ThreeFours);
                SpinSt(game);
                // The double-up button becomes usable only after a win, so the wait needs both the
                // 4,000 win and an interactable BtnX2.
                Assert.True(Host.RunUntil(() => game.Views.container.TxtWin.text == 4000L.NumberGroup() && game.Views.container.BtnX2.interactable));
                game.Views.container.BtnX2.onClick.Invoke();
                Assert.True(Host.RunUntil(() => x2.TxtNotify.text == "CHỌN MỘT BIỂU TƯỢNG"));
                Assert.True(game.Views.container.PanelX2Game.activeSelf);
                // The third dealt card is chosen; the test expects this pick to win.
                var card = x2.PanelContent.GetComponentsInChildren<X2ItemObject>()[2].gameObject;
                Select(game, card);
                card.GetComponent<Button>().onClick.Invoke();
                Assert.True(Host.RunUntil(() => x2.TxtNotify.text == "CHÚC MỪNG BẠN!"));
                Assert.Contains("St.PlayX2()", p.Server.TourCalls);
                // After winning, the stake shown is 8,000, the doubled 4,000, and the next
                // doubling would give 16,000.
                Assert.True(Host.RunUntil(() => x2.TxtstartBetValue.GetValue() == 8000 && x2.TxtX2Value.GetValue() == 16000));
                // Stopping banks the 8,000: the result shows it and the balance becomes 980,000 +
                // 8,000.
                x2.BtnStop.onClick.Invoke();
                Assert.True(Host.RunUntil(() => x2.TxtResult.text == 8000L.NumberGroup()));
                Assert.True(Host.RunUntil(() => !game.Views.container.PanelX2Game.activeSelf));
                Assert.Equal(1000L * 20 * 49 + 8000, p.Server.TourPlayers[GameManager.Instance.AccountInfo.AccountID].Balance);
                Assert.True(game.Views.spinView.IsPlaying());
                Assert.True(game.Views.container.BtnStartSpin.interactable);
            }
        }

        [Fact]
        public void AVqrSpinShowsItsPrize()
        {
            using (var p = LoggedIn())
            {
                // Vqr room 1 plays at a stake of 100, so its starting balance is 100 × 20 × 50 =
                // 100,000.
                var lobby = RoomDialog(p, 1, false);
                lobby.BtnJoinRoom.onClick.Invoke();
                Assert.True(Host.RunUntil(() => GameManager.Instance.TourVqrHub.RoomInfo != null));
                SceneBuilder.Prefabs[typeof(VqrTourViewContainer)] = new[] { "TxtNumAutoSpin:Text" };
                SceneBuilder.Prefabs[typeof(VqrTourSpinItemScript)] = new[] { ".:Image" };
                SceneBuilder.Build<VqrTourSpinManager>(listCount: 15);
                var game = SceneBuilder.Build<TourVqrManager>(listCount: 10);
                Host.Run(5);
                p.Server.NextReels.Enqueue(ThreeFours);
                // Unlike St's press-and-release button, Vqr spins from an ordinary click.
                game.Views.container.BtnStartSpin.onClick.Invoke();
                Assert.True(Host.RunUntil(() => game.Views.container.TxtWin.text == 400L.NumberGroup()));
                Assert.True(Host.RunUntil(() => game.Views.container.TxtPrizeValue.GetValue() == 400));
                // 100,000 − 20 × 100 + 400 = 98,400, written as 100 × 20 × 49 + 400.
                Assert.Equal(100L * 20 * 49 + 400, game.GamePlayer.Balance);
            }
        }

        static void SpinSt(TourSamTruyenManager game)
        {
            game.Views.container.BtnXSpin.evtBtnDown.Invoke();
            game.Views.container.BtnXSpin.evtBtnUp.Invoke();
        }

        [Fact]
        public void TheCountdownEndingShowsTheScore()
        {
            using (var p = LoggedIn())
            {
                var game = JoinSt(p);
                p.Server.NextReels.Enqueue(ThreeFours);
                SpinSt(game);
                Assert.True(Host.RunUntil(() => game.Views.container.TxtWin.text == 4000L.NumberGroup()));
                // The server session is found by the id the room info carries, so the clock change
                // below hits this game's session.
                var session = p.Server.TourSessions.Single(s => s.GameSessionId == game.RoomInfo.SessionData.SessionId);
                // Moving the server clock one second past the session's end and pushing the
                // ranking makes the client show its time-up popup with the score.
                p.Server.Clock = () => session.EndTime.AddSeconds(1);
                p.Server.TourPushRanking(session);
                Assert.True(Host.RunUntil(() => game.Views.container.PopupConfirm.TxtMessage.text != string.Empty));
                Assert.Equal("Hết thời gian\nĐiểm của bạn: " + 4000L.NumberGroup(), game.Views.container.PopupConfirm.TxtMessage.text);
                // The countdown is clamped at zero once the session is over.
                Assert.Equal("00:00:00", game.TxtCountDown.text);
            }
        }

        [Fact]
        public void OutOfPointsInAMultiplayerSessionOffersARebuy()
        {
            using (var p = LoggedIn())
            {
                var account = p.Server.AccountNamed("player1");
                // A million covers the first entry fee and the rebuy's second 50,000 fee.
                account.NormelorBalance = 1000000;
                var before = account.NormelorBalance;
                var game = JoinSt(p, true);
                // The server-side tournament balance is set to zero so the next spin cannot be
                // paid and the rebuy offer appears.
                p.Server.TourPlayers[account.AccountID].Balance = 0;
                SpinSt(game);
                var popup = game.Views.container.PopupNotifyQuit;
                Assert.True(Host.RunUntil(() => popup.TxtMessage.text != string.Empty));
                Assert.EndsWith("Bạn có muốn chơi lại không?", popup.TxtMessage.text);
                popup.BtnYes.onClick.Invoke();
                // Accepting the rebuy restores 1,000,000 points and charges a second fee: the
                // account drops by 2 × 50,000 in total.
                Assert.True(Host.RunUntil(() => game.GamePlayer.Balance == 1000L * 20 * 50 && account.NormelorBalance == before - 2 * 50000));
                // The rebuy is recorded on the multiplayer St room 2 session's latest entry as
                // Retry 1.
                Assert.Equal(1, p.Server.TourSessions.Single(s => s.Multi && s.GameId == 2 && s.RoomId == 2).Entries.Last().Retry);
            }
        }

        [Fact]
        public void TheFirstPrizeIsThePoolSplitByThePlayerCountsRate()
        {
            using (var p = LoggedIn())
            {
                var lobby = OpenLobby(p);
                // One player gets 300,000, the same as ten. Two players pool 100,000 and the first
                // gets 90%, 90,000. Five pool 250,000 and get 70%. Ten pool 500,000 and get 60%.
                // Fifteen pool 750,000 and get 55%, 412,500.
                Assert.Equal(300000, lobby.PrizeByPlayers(1, 50000));
                Assert.Equal(90000, lobby.PrizeByPlayers(2, 50000));
                Assert.Equal(175000, lobby.PrizeByPlayers(5, 50000));
                Assert.Equal(300000, lobby.PrizeByPlayers(10, 50000));
                Assert.Equal(412500, lobby.PrizeByPlayers(15, 50000));
            }
        }
        [Fact]
        public void EndingTheGameLeavesTheRoomAndReturnsToTheMenu()
        {
            using (var p = LoggedIn())
            {
                var game = JoinSt(p);
                SceneBuilder.Build<SlotTournamentManager>();
                Host.Run(3);
                game.Views.container.BtnEndGame.onClick.Invoke();
                // Ending asks for confirmation; Yes sends the leave calls and returns to the menu.
                game.Views.container.PopupNotifyQuit.BtnYes.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.TourCalls.Contains("St.LeaveRoom()")));
                Assert.Contains("St.RegLeaveRoom(True)", p.Server.TourCalls);
                // The player's only entry in the single-player St session is marked finished on
                // leaving.
                Assert.True(p.Server.TourSessions.Single(s => s.GameId == 2 && !s.Multi).Entries.Single().Finished);
                Assert.False(GameManager.Instance.TourStHub.IsInit);
                Assert.Equal("MenuScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            }
        }
        [Fact]
        public void TheRankShowsTheTopFiveAndTheRowsAroundThePlayersCurrentEntry()
        {
            using (var p = LoggedIn())
            {
                var game = JoinSt(p);
                var me = GameManager.Instance.AccountInfo.AccountID;
                // Twenty rows ranked 1 to 20, with the player's account at position 3 and at the
                // given position. Only the given position has Retry 1, so it is the player's
                // current entry.
                System.Func<int, List<DataUser>> ranking = mine => Enumerable.Range(1, 20).Select(i => new DataUser
                {
                    AccountId = i == mine || i == 3 ? me : -i, Nickname = "u" + i, Position = i, TotalScore = 100 - i, Retry = i == mine ? 1 : 0
                }).ToList();
                System.Func<string[]> rows = () => game.RankEntries.Skip(5).Select(r => r.TxtPos.text).ToArray();
                game.UpdateRank(ranking(12));
                Assert.Equal(new[] { "1", "2", "3", "4", "5" }, game.RankEntries.Take(5).Select(r => r.TxtPos.text));
                // With the entry at 12, the lower five rows are a window of two before and two
                // after: 10 to 14.
                Assert.Equal(new[] { "10", "11", "12", "13", "14" }, rows());
                game.UpdateRank(ranking(19));
                // At 19 the window would pass row 20, so it ends there: 16 to 20.
                Assert.Equal(new[] { "16", "17", "18", "19", "20" }, rows());
                game.UpdateRank(ranking(8));
                // At 8 the window would start at 6, right after the top five, giving 6 to 10.
                Assert.Equal(new[] { "6", "7", "8", "9", "10" }, rows());
            }
        }

        [Fact]
        public void TheNoticesListTheFinishedSessionsPrizesByRank()
        {
            using (var p = LoggedIn())
            {
                var end = DateTime.Now.AddHours(-1);
                // A session that ended an hour ago counts as finished, so the notices list it.
                var session = new GameServer.TourSession { GameSessionId = 900, GameId = 2, RoomId = 2, StartTime = end.AddMinutes(-10), EndTime = end };
                session.Entries.Add(new GameServer.TourEntry { Account = p.Server.AccountNamed("player2"), TotalScore = 100 });
                session.Entries.Add(new GameServer.TourEntry { Account = p.Server.AccountNamed("player1"), TotalScore = 500 });
                p.Server.TourSessions.Add(session);
                var lobby = OpenLobby(p);
                lobby.BtnNotify.onClick.Invoke();
                Assert.True(Host.RunUntil(() => lobby.NotifyEntries[1].gameObject.activeSelf));
                // Player1's 500 beats player2's 100, so player1 ranks first with 60% of the 2 ×
                // 50,000 pool, 60,000.
                Assert.Equal(new[] { p.Server.AccountNamed("player1").NickName, "1", (2 * 50000L * 60 / 100).NumberGroup() },
                    new[] { lobby.NotifyEntries[0].TxtNickname.text, lobby.NotifyEntries[0].TxtRank.text, lobby.NotifyEntries[0].TxtPrize.text });
                Assert.Equal("2", lobby.NotifyEntries[1].TxtRank.text);
                // With two entries, only the first two notice rows are shown.
                Assert.False(lobby.NotifyEntries[2].gameObject.activeSelf);
            }
        }

        [Fact]
        public void TheHistoryRowsShowThePlayersVqrSessionWithItsRankAndPrize()
        {
            using (var p = LoggedIn())
            {
                var end = DateTime.Now.AddHours(-1);
                foreach (var game in new[] { 1, 2 })
                {
                    // Session ids 901 and 902 belong to games 1 and 2; the history must show only
                    // 901.
                    var session = new GameServer.TourSession { GameSessionId = 900 + game, GameId = game, RoomId = 1, StartTime = end.AddMinutes(-10), EndTime = end };
                    // The player played the Vqr session only.
                    if (game == 1) session.Entries.Add(new GameServer.TourEntry { Account = p.Server.AccountNamed("player1"), TotalScore = 100, JoinTime = end.AddMinutes(-9) });
                    session.Entries.Add(new GameServer.TourEntry { Account = p.Server.AccountNamed("player2"), TotalScore = 150, JoinTime = end.AddMinutes(-8) });
                    p.Server.TourSessions.Add(session);
                }
                var lobby = OpenLobby(p);
                lobby.BtnMode10.onClick.Invoke();
                lobby.BtnHistory.onClick.Invoke();
                Assert.True(Host.RunUntil(() => lobby.HistoryEntries[0].TxtGameType.text.Contains("#901")));
                // Player1's 100 is below player2's 150, so the row reads rank 2 of 2.
                Assert.Equal("2/2", lobby.HistoryEntries[0].TxtRank.text);
                // Second place takes 20% of the two-player pool of 2 × 10,000: 4,000.
                Assert.Equal((2 * 10000L * 20 / 100).NumberGroup(), lobby.HistoryEntries[0].TxtPrize.text);
            }
        }

        [Fact]
        public void BackFromThePokerTabTheLobbyShowsTheTournamentJackpotAgain()
        {
            using (var p = LoggedIn())
            {
                var lobby = OpenLobby(p);
                lobby.BtnMode10.onClick.Invoke();
                Assert.True(Host.RunUntil(() => lobby.TxtJackpot.text == 1000000L.NumberGroup()));
                lobby.BtnPoker.onClick.Invoke();
                // The Poker tab has no tournament jackpot and shows 0; returning to Vqr fetches it
                // again.
                Assert.True(Host.RunUntil(() => lobby.TxtJackpot.text == "0"));
                lobby.BtnVqr.onClick.Invoke();
                Assert.True(Host.RunUntil(() => lobby.TxtJackpot.text == 1000000L.NumberGroup()));
            }
        }

        [Fact]
        public void UnderAVietnameseLocaleTheLobbyReadsThePrizeRatesAsDecimals()
        {
            // The current culture is process-wide, so it is saved here and restored in finally
            // even when an assertion fails.
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // vi-VN uses a comma as its decimal separator, which is why prize rates written with a
            // point are the case under test.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("vi-VN");
            try
            {
                using (var p = LoggedIn())
                {
                    var session = p.Server.CurrentTourSession(1, 2);
                    // Three accounts join the current session of game 1, room 2 before the lobby
                    // opens, so the room shows three players.
                    foreach (var name in new[] { "player1", "player2", "otpuser" }) session.Entries.Add(new GameServer.TourEntry { Account = p.Server.AccountNamed(name) });
                    var lobby = RoomDialog(p, 2, st: false, multi: true);
                    // ListRoom is zero-based, so index 1 is room 2's card.
                    Assert.True(Host.RunUntil(() => lobby.TxtNumberPlayer.text.Contains("3") && lobby.ListRoom[1].TxtNumberPlayer.text == "3/200 Players"));
                    // Three players share a pool of 150.000 at the rates 0.7 and 0.2.
                    Assert.Equal(new[] { 105000L, 30000L, 0L, 0L, 0L }.Select(v => v.NumberGroup()), lobby.ListTextPrize.Select(t => t.text));
                    Assert.Equal(105000L.NumberGroup(), lobby.ListRoom[1].TxtPrize.text);
                    lobby.BtnMode10.onClick.Invoke();
                    // In the ten-player mode the same room's card shows 300,000, matching
                    // PrizeByPlayers(10, 50000).
                    Assert.Equal(300000L.NumberGroup(), lobby.ListRoom[1].TxtPrize.text);
                }
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
