/*
 * Runs the card games' client scenes against a local server held by a Portal. A test logs in,
 * picks a game and builds the room list, buy-in dialog and table with SceneBuilder, then clicks
 * through them. It checks both the drawn texts and the server's tables, seats, balances and
 * recorded hub calls. Each wait is a Host.RunUntil that pumps the program until a condition holds,
 * and its result is asserted true. OtherPlayer adds another client on the same hub, so a hand can
 * be played with two or three seats. The static constructor's registrations must be in place
 * before any scene is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Manager.Lieng;
using Assets.Scripts.Manager.Poker;
using Assets.Scripts.Manager.XiTo;
using Assets.Scripts.Manager.ThreeCard;
using Assets.Scripts.Model.Chat;
using BestHTTP.SignalR;
using BestHTTP.SignalR.Hubs;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using TienLenCard = Assets.Scripts.Model.TienLenMienNam.Card;
using Suite = Assets.Scripts.Model.TienLenMienNam.Suite;

namespace Tests
{
    public class CardGameTests
    {
        /// <summary>
        /// Each entry reads as a child path, then after ':' a component to add, with '.' for the
        /// built object itself; a path with no ':' gets no component. The tests' own FindChild
        /// calls on BasicPlayer/BGInfo/TxtCoin and WinJackpot depend on these entries.
        /// </summary>
        static CardGameTests()
        {
            SceneBuilder.Prefabs[typeof(ThreeCardPlayerManager)] = new[]
            {
                "BasicPlayer/Avatar:Image", "ImgLeaveRoom:Image", "ImgChicken:Image", "ImgDealer:Image", "ImgBetPrivate:ThreeCardBetOtherView",
                "BasicPlayer/BGInfo:Image", "BasicPlayer/BGInfo/TxtUsername:Text", "BasicPlayer/BGInfo/TxtCoin:Text", "RotationEff", "BasicPlayer/EmptyPlayer",
                "BaCayCard:ThreeCardCardManager", "BaCayCardHide", "BettingPrivate:ThreeCardBetOtherManager", "CardGameTimer:CardGameTimer",
                "CardGameChip:CardGameChip", "BaCayPlayerEffect:AnimationControl", "BaCayPlayerEffect/WinEffect/Text:Text", "TxtCoinFly:Text",
                "UltimateWinEffect", "ChatMessage:Image", "ChatMessage/Text:Text", "ChatEmotion:Image", "WinJackpot"
            };
            SceneBuilder.Prefabs[typeof(ChatContend)] = new[] { ".:Text" };
            SceneBuilder.Prefabs[typeof(PokerPlayerManager)] = new[] { "BgInfo:Image" };
            // Keyed by field name rather than by type: any list called ComCards is built with five
            // elements.
            SceneBuilder.ListCounts["ComCards"] = 5;
            // Pool and template fields with these names get a built object carrying an Image, and
            // the chip pools also get a CardGameChip on it.
            foreach (var pool in new[] { "PoolCardObj", "CardTemp" }) SceneBuilder.FieldPrefabs[pool] = new[] { ".:Image" };
            foreach (var pool in new[] { "PoolChipObj", "PoolChipPlayer", "ChipTemp" }) SceneBuilder.FieldPrefabs[pool] = new[] { ".:Image", ".:CardGameChip" };
        }

        /// <summary>A card game's scene: the table's overlays, the room list and the buy-in dialog.</summary>
        internal static ChooseRoomManager GameScene()
        {
            var canvas = SceneBuilder.CardTableOverlays();
            // The buy-in dialog shares the overlay canvas; tests reach it through
            // BSingleton<BuyChipManager>.Instance after a room click opens it.
            SceneBuilder.Build<BuyChipManager>(parent: canvas);
            // Four rooms in the list; the tests click indices 0 to 2.
            return SceneBuilder.Build<ChooseRoomManager>(parent: canvas, listCount: 4);
        }

        /// <summary>player1 at a Ba Cay table of the room list's given Normelor room.</summary>
        static ThreeCardManager SitAtBaCay(Portal p, int room, out ChooseRoomManager rooms)
        {
            p.Login("player1", "123456");
            p.Scene.Menu.ChooseGame(GameManager.EGame.BaCay);
            rooms = GameScene();
            var table = SceneBuilder.Build<ThreeCardManager>(listCount: 8);
            // The room is clicked only after the game hub is connected, so a failed connection
            // fails the test here rather than at the click.
            Assert.True(Host.RunUntil(() => GameManager.Instance.CurGameHub.State == ConnectionStates.Connected));
            rooms.ListRoomVip[room].GetComponent<Button>().onClick.Invoke();
            // PanelGame turning active is taken as being seated at the table.
            Assert.True(Host.RunUntil(() => table.PanelGame.activeSelf));
            return table;
        }

        /// <summary>Another player at the table: a second client that logs in over the web API and talks to the hub.</summary>
        internal class OtherPlayer
        {
            public readonly Hub Hub;
            public readonly List<string> Received = new List<string>();

            public OtherPlayer(Portal p, string hubName, string user, string password)
            {
                // Cookie handling is off; the login cookie is copied by hand from the Set-Cookie
                // header into the SignalR connection.
                var http = new HttpClient(new HttpClientHandler { UseCookies = false });
                // The form carries the password both as plain text and as its MD5 hash.
                var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "username", user }, { "password", password }, { "passwordMD5", Utils.MD5(password) } });
                var answer = http.PostAsync(p.Server.BaseUrl + "LoginUrl", form).Result;
                // Keeps the first Set-Cookie header up to its first ';' and splits it at '=':
                // cookie[0] is the name, and cookie[1] is the text up to any second '='. A
                // response with no Set-Cookie header makes GetValues throw.
                var cookie = answer.Headers.GetValues("Set-Cookie").First().Split(';')[0].Split('=');
                Hub = new Hub(hubName);
                var connection = new Connection(new Uri(p.Server.BaseUrl + hubName), Hub) { AuthenCookie = new BestHTTP.Cookies.Cookie(cookie[0], cookie[1]) };
                // Only the names of the methods the server calls are kept, not their arguments;
                // tests poll this list for a name to appear.
                Hub.OnMethodCall += (hub, call) => Received.Add(call.Method);
                connection.Open();
                // The constructor returns only after the connection reports Connected.
                Assert.True(Host.RunUntil(() => connection.State == ConnectionStates.Connected));
            }

            public void Call(string method, params object[] args)
            {
                // Fails the test if Hub.Call reports false, then pumps Host with Run(2) before the
                // caller's next step.
                Assert.True(Hub.Call(method, args));
                Host.Run(2);
            }
        }

        [Fact]
        public void BaCayRoomJoinAndARoundToThePrize()
        {
            using (var p = new Portal())
            {
                var table = SitAtBaCay(p, 0, out var rooms);
                // Room 0 shows a minimum bet of 100, and the server's only table has the same
                // MinBet and MoneyType 1.
                Assert.Equal("100", rooms.ListRoomVip[0].TxtValue.text);
                var server = p.Server.Tables.Single();
                Assert.Equal(100, server.MinBet);
                Assert.Equal(1, server.MoneyType);

                var other = new OtherPlayer(p, "bacayhub", "player2", "abc123");
                // Same 100 bet and money type 1 as player1's room, so player2 joins that table;
                // the seat lookups below find both players on it.
                other.Call("PlayNow", 100, 1);
                Assert.True(Host.RunUntil(() => other.Received.Contains("startBettingTime")));
                other.Call("Bet", 500);
                Assert.True(Host.RunUntil(() => other.Received.Contains("startAnimationTime")));
                // Both hands are flipped, player1's through its own hub, before the test waits for
                // the prize.
                table.Hub.FlipCard();
                other.Call("Flip");
                Assert.True(Host.RunUntil(() => other.Received.Contains("showPrize")));
                var mine = server.Seats.First(s => s.Account.UserName == "player1");
                var theirs = server.Seats.First(s => s.Account.UserName == "player2");
                // player2 wins only with a strictly higher score, so a tie counts as a win for
                // player1.
                var won = GameServer.Server.BaCayScore("bacayhub", theirs.Cards) > GameServer.Server.BaCayScore("bacayhub", mine.Cards);
                // The owner's seat and the bettor's show the wallets with the bet won or lost, as the server keeps them.
                Func<ThreeCardPlayerManager, string> coin = seat => seat.transform.FindChild("BasicPlayer/BGInfo/TxtCoin").GetComponent<Text>().text;
                var theirSeat = table.PlayerManagers.First(x => x.AccountId == theirs.Account.AccountID);
                // Balances start at 50000 for player1 and 1200 for player2, with 500 at stake. If
                // player2 wins, they become 1700 and 49500, otherwise 700 and 50500. The test
                // waits for player2's seat text and then reads player1's at once.
                Assert.True(Host.RunUntil(() => coin(theirSeat) == Utils.NumberGroup(won ? 1200 + 500 : 1200 - 500)));
                // PlayerManagers[0] is player1's own seat.
                Assert.Equal(Utils.NumberGroup(won ? 50000 - 500 : 50000 + 500), coin(table.PlayerManagers[0]));
                Assert.Equal(won ? 50000 - 500 : 50000 + 500, mine.Account.NormelorBalance);
                Assert.Equal(won ? 1200 + 500 : 1200 - 500, theirs.Account.NormelorBalance);
            }
        }

        [Fact]
        public void ABetFromAnotherPlayerWaitsUntilTheConfirmToggleAcceptsIt()
        {
            using (var p = new Portal())
            {
                var table = SitAtBaCay(p, 0, out _);
                var other = new OtherPlayer(p, "bacayhub", "player2", "abc123");
                other.Call("PlayNow", 100, 1);
                Assert.True(Host.RunUntil(() => other.Received.Contains("startBettingTime")));
                // player2 offers a 200 side bet on player1's account, and it arrives as a single
                // BetOtherLogs entry.
                other.Call("BetOthers", GameManager.Instance.AccountInfo.AccountID, 200);
                Assert.True(Host.RunUntil(() => table.BetOtherLogs.Count == 1));
                // No acceptedBet yet: while the toggle is off, the offer only waits in the log.
                Assert.DoesNotContain("acceptedBet", other.Received);

                // Setting isOn fires the toggle's onValueChanged through the stub's setter. After
                // that the offer is expected to be accepted and its log entry removed.
                table.ButtonManager.TgConfirmBetOther.isOn = true;
                Assert.True(Host.RunUntil(() => other.Received.Contains("acceptedBet") && table.BetOtherLogs.Count == 0));
            }
        }

        [Fact]
        public void AJackpotNoticeShowsOnTheWinnersSeatOfTheOpenCardGame()
        {
            using (var p = new Portal())
            {
                var table = SitAtBaCay(p, 0, out _);
                // player1 is the only seated account, so Single gives its Account.
                var me = p.Server.Tables.Single().Seats.Single().Account;
                var seat = table.PlayerManagers.First(x => x.AccountId == me.AccountID).transform.FindChild("WinJackpot").gameObject;

                foreach (var c in p.Server.Connections.ToList())
                    c.Send("chatHub", "notifyMessage", (object)new[] { new NotifyModel { GameID = 1003, Message = me.AccountID + "," + me.NickName + ",5000000" } });
                // The WinJackpot child turns on, then off again with no further input from the
                // test.
                Assert.True(Host.RunUntil(() => seat.activeSelf));
                Assert.True(Host.RunUntil(() => !seat.activeSelf));
            }
        }

        [Fact]
        public void PokerHandFromBuyInToTheWinnersChips()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                p.Scene.Menu.ChooseGame(GameManager.EGame.Poker);
                // Choosing Poker makes PokerHub the current game hub.
                Assert.Same(GameManager.Instance.PokerHub, GameManager.Instance.CurGameHub);
                var rooms = GameScene();
                var table = SceneBuilder.Build<PokerManager>();
                Host.Run(2);

                rooms.ListRoomVip[0].GetComponent<Button>().onClick.Invoke();
                var buyIn = BSingleton<BuyChipManager>.Instance;
                // The room click opens the buy-in dialog at once, before the hub is connected;
                // BtnAgree is pressed only after the connection is up.
                Assert.True(buyIn.transform.GetChild(0).gameObject.activeSelf);
                Assert.True(Host.RunUntil(() => GameManager.Instance.PokerHub.State == ConnectionStates.Connected));
                buyIn.BtnAgree.onClick.Invoke();
                Assert.True(Host.RunUntil(() => table.PanelGame.activeSelf));
                var server = p.Server.Tables.Single();
                var chips = server.Seats.Single().Chips;
                // The seat's chips lie between 2000 and 20000, and the dialog's text shows that
                // same amount, grouped.
                Assert.InRange(chips, 2000, 20000);
                Assert.Equal(buyIn.TxtChips.text, Utils.NumberGroup(chips));

                var other = new OtherPlayer(p, "pokerHub", "player2", "abc123");
                // player2 sits with 2000 chips at the same 100 bet and money type.
                other.Call("PlayNow", 100, 1, 2000L, false);
                Assert.True(Host.RunUntil(() => table.ButtonManager.BtnCall.gameObject.activeSelf && table.ButtonManager.BtnCall.interactable));
                // player1 is asked to call 50.
                Assert.Equal("50", table.ButtonManager.TxtCall.text);
                table.ButtonManager.BtnCall.onClick.Invoke();
                // Waiting for a second StartActions at player2 lets player1's call go through
                // before player2 acts.
                Assert.True(Host.RunUntil(() => other.Received.Count(m => m == "StartActions") >= 2));
                // player2 folds: amount 0, action 5, the call the mid-hand test's comment calls a
                // fold.
                other.Call("Bet", 0L, 5);
                Assert.True(Host.RunUntil(() => table.Session.GameLoop.ListWinnerIDs.Count == 1));
                Assert.Equal(GameManager.Instance.AccountInfo.AccountID, table.Session.GameLoop.ListWinnerIDs[0]);
                // player2 loses the 100 it had put in, going from 2000 to 1900, and player1's
                // stack grows by those 100.
                Assert.Equal(chips + 100, server.Seats.First(s => s.Account.UserName == "player1").Chips);
                Assert.Equal(1900, server.Seats.First(s => s.Account.UserName == "player2").Chips);
                // The winner's seat shows the pot added, and its refund chip goes to the pot.
                Assert.True(Host.RunUntil(() => table.PlayerManagers[0].TxtCoin.text == Utils.NumberGroup(chips + 100)));
                // The extra 100 turns of Host let the effects at the end of the hand run, so any
                // exception they log is in p.Errors before the check.
                Host.Run(100);
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void PokerWithAtMostTwentyBetsSitsOnTheFirstClick()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                p.Scene.Menu.ChooseGame(GameManager.EGame.Poker);
                var rooms = GameScene();
                var table = SceneBuilder.Build<PokerManager>();
                Host.Run(2);
                // One click on room 2 seats player1 with 50000 chips, without pressing the buy-in
                // dialog's BtnAgree.
                rooms.ListRoomVip[2].GetComponent<Button>().onClick.Invoke();
                Assert.True(Host.RunUntil(() => table.PanelGame.activeSelf));
                Assert.Equal(50000, p.Server.Tables.Single().Seats.Single().Chips);
            }
        }

        [Fact]
        public void LeavingATableReturnsToTheRoomListAndTheChips()
        {
            using (var p = new Portal())
            {
                var table = SitAtBaCay(p, 1, out var rooms);
                // player1's 50000 stay untouched while seated.
                Assert.Equal(50000, p.Server.AccountNamed("player1").NormelorBalance);

                table.BtnBack.onClick.Invoke();
                Assert.True(Host.RunUntil(() => !table.PanelGame.activeSelf));
                Assert.True(rooms.transform.GetChild(0).gameObject.activeSelf);
                // Leaving removes the table from the server, and the balance is still 50000
                // afterwards.
                Assert.Empty(p.Server.Tables);
                Assert.Equal(50000, p.Server.AccountNamed("player1").NormelorBalance);
            }
        }

        [Fact]
        public void XiToTableNeedsMoreThanTenBetsAndItsBarSendsTheBets()
        {
            using (var p = new Portal())
            {
                // player2 logs in here; its balance is 1200 in the Ba Cay round, below the 10000
                // that room 1 asks for.
                p.Login("player2", "abc123");
                p.Scene.Menu.ChooseGame(GameManager.EGame.XiTo);
                var rooms = GameScene();
                var xiTo = SceneBuilder.Build<XiToManager>();
                var bar = SceneBuilder.Build<XiToButtonManager>();
                Assert.True(Host.RunUntil(() => xiTo.Hub != null && xiTo.Hub.State == ConnectionStates.Connected));
                Assert.Equal("Xì Tố", rooms.TxtGameName.text);

                rooms.ListRoomVip[1].GetComponent<Button>().onClick.Invoke();
                // Room 1 is refused with a message naming the 10000 NORMELOR minimum, while room 0
                // opens the buy-in dialog.
                Assert.StartsWith("Bạn không thể vào bàn. Bạn cần tối thiểu 10000 NORMELOR", GameManager.Instance.Message.TxtMessage.text);
                rooms.ListRoomVip[0].GetComponent<Button>().onClick.Invoke();
                Assert.True(BSingleton<BuyChipManager>.Instance.transform.GetChild(0).gameObject.activeSelf);

                bar.BtnCall.onClick.Invoke();
                bar.BtnFold.onClick.Invoke();
                // Each CardCalls row holds the hub at [1], the method at [2] and the arguments
                // from [3]. The two Bet calls carry Call and then Fold, in the order pressed, as
                // their int values in text.
                Assert.True(Host.RunUntil(() => p.Server.CardCalls.Count(c => c[1] == "xitoHub" && c[2] == "Bet") == 2));
                Assert.Equal(new[] { ((int)Assets.Scripts.Model.XiTo.PokerActions.Call).ToString(), ((int)Assets.Scripts.Model.XiTo.PokerActions.Fold).ToString() },
                    p.Server.CardCalls.Where(c => c[2] == "Bet").Select(c => c[3]).ToArray());
            }
        }

        [Theory]
        [InlineData(GameManager.EGame.Lieng, typeof(LiengManager), "Liêng")]
        [InlineData(GameManager.EGame.TLMN, typeof(TLMNManager), "TLMN - Đếm lá")]
        [InlineData(GameManager.EGame.TLMNSolo, typeof(TLMNManager), "TLMN - Solo")]
        [InlineData(GameManager.EGame.SamLoc, typeof(SamLocManager), "Sâm Lốc")]
        [InlineData(GameManager.EGame.SamLocSolo, typeof(SamLocManager), "Sâm Lốc - Solo")]
        public void TheTableFillsItsRoomListAndARoomSeatsThePlayer(GameManager.EGame game, Type manager, string title)
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                p.Scene.Menu.ChooseGame(game);
                var rooms = GameScene();
                // Build is called by reflection because the manager type comes in as a parameter;
                // the three arguments are no parent, a list count of 0 and null.
                typeof(SceneBuilder).GetMethod("Build").MakeGenericMethod(manager).Invoke(null, new object[] { null, 0, null });
                Host.Run(2);
                Assert.Equal(title, rooms.TxtGameName.text);
                rooms.ListRoomVip[1].GetComponent<Button>().onClick.Invoke();
                // Room 1 opens the game's one server table with a minimum bet of 1000, and player1
                // is its only seat.
                Assert.True(Host.RunUntil(() => p.Server.Tables.Count == 1));
                Assert.Equal(1000, p.Server.Tables[0].MinBet);
                Assert.Equal("player1", p.Server.Tables[0].Seats.Single().Account.UserName);
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void LiengRaiseSendsTheChosenBetRoundedToTheStep()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                p.Scene.Menu.ChooseGame(GameManager.EGame.Lieng);
                GameScene();
                var lieng = SceneBuilder.Build<LiengManager>();
                var betting = SceneBuilder.Build<LiengBettingManager>();
                Assert.True(Host.RunUntil(() => lieng.Hub != null && lieng.Hub.State == ConnectionStates.Connected));
                // If the slider spans 100 to 1100, 0.37 lands on 100 + 370 = 470, which rounding
                // to the step of 100 turns into the 500 expected below.
                betting.Init(100, 100, 1100, Assets.Scripts.Model.Lieng.LiengActionName.TO);
                betting.SdBetting.value = 0.37f;
                betting.BtnConfirm.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.CardCalls.Any(c => c[1] == "liengHub" && c[2] == "Bet")));
                var bet = p.Server.CardCalls.Single(c => c[2] == "Bet");
                Assert.Equal("500", bet[3]);
                // bet[4] carries the chosen action, TO, as its int value.
                Assert.Equal(((int)Assets.Scripts.Model.Lieng.LiengActionName.TO).ToString(), bet[4]);

                // All-in puts in the whole stack, not the table's top bet.
                var buttons = SceneBuilder.Build<LiengButtonManager>();
                buttons.ShowAction(100, 500, 200, 1100, new List<Assets.Scripts.Model.Lieng.LiengActionName> { Assets.Scripts.Model.Lieng.LiengActionName.TO_ALL });
                buttons.BtnAllIn.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.CardCalls.Count(c => c[2] == "Bet") == 2));
                Assert.Equal("1100", p.Server.CardCalls.Last(c => c[2] == "Bet")[3]);
            }
        }

        [Fact]
        public void PokerRaiseNearTheTopSendsNoMoreThanTheChips()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                p.Scene.Menu.ChooseGame(GameManager.EGame.Poker);
                var rooms = GameScene();
                SceneBuilder.Build<PokerManager>();
                var betting = SceneBuilder.Build<PokerBettingManager>();
                Host.Run(2);
                rooms.ListRoomVip[0].GetComponent<Button>().onClick.Invoke();
                Assert.True(Host.RunUntil(() => GameManager.Instance.PokerHub.State == ConnectionStates.Connected));
                // Chips of 10950 are not a multiple of the 200 step; the slider's top end rounds up past them.
                betting.Init(100, 200, 10950, 300, Assets.Scripts.Model.Poker.PokerActions.Raise);
                // 0.997 sits at the slider's top end, and both the amount shown and the amount
                // sent are capped at the 10950 chips.
                betting.SdBetting.value = 0.997f;
                // Amounts are shown with '.' grouping the thousands.
                Assert.Equal("10.950", betting.TxtBetValue1.text);
                betting.BtnConfirm.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.CardCalls.Any(c => c[1] == "pokerHub" && c[2] == "Bet")));
                Assert.Equal("10950", p.Server.CardCalls.Single(c => c[2] == "Bet")[3]);
            }
        }

        [Fact]
        public void PokerSeatJoinedMidHandShowsTheHandAndTheBetsOnTheTable()
        {
            using (var p = new Portal())
            {
                var second = new OtherPlayer(p, "pokerHub", "player2", "abc123");
                second.Call("PlayNow", 100, 1, 2000L, false);
                // player3 is a new account, so two players are already in a hand before player1
                // arrives.
                p.Server.AddAccount("player3", "abc123", 5000, 0);
                var third = new OtherPlayer(p, "pokerHub", "player3", "abc123");
                third.Call("PlayNow", 100, 1, 2000L, false);
                // The hand has begun once player2 receives StartActions.
                Assert.True(Host.RunUntil(() => second.Received.Contains("StartActions")));

                p.Login("player1", "123456");
                p.Scene.Menu.ChooseGame(GameManager.EGame.Poker);
                var rooms = GameScene();
                var table = SceneBuilder.Build<PokerManager>();
                Host.Run(2);
                rooms.ListRoomVip[0].GetComponent<Button>().onClick.Invoke();
                Assert.True(Host.RunUntil(() => GameManager.Instance.PokerHub.State == ConnectionStates.Connected));
                BSingleton<BuyChipManager>.Instance.BtnAgree.onClick.Invoke();
                Assert.True(Host.RunUntil(() => table.PanelGame.activeSelf));
                // The hand under way is drawn, not the wait for a new one.
                Assert.False(table.FlashMessage.gameObject.activeSelf);
                // Seats with an AccountId above 0 are taken; only the two players in the hand show
                // cards, and player1's seat does not.
                Assert.Equal(2, table.PlayerManagers.Count(x => x.AccountId > 0 && x.PlayerCard.gameObject.activeSelf));

                // The small blind folds: the big blind's uncalled half comes back, the called half stays on the table.
                var bigBlind = table.PlayerManagers.Single(x => x.AccountId == p.Server.AccountNamed("player3").AccountID);
                // player2 folds with the same Bet call as in the full poker hand.
                second.Call("Bet", 0L, 5);
                // player3 sat with 2000 and posted 100, and the uncalled 50 come back: 2000 − 100
                // + 50 = 1950, with 50 left in front of the seat.
                Assert.True(Host.RunUntil(() => bigBlind.TxtCoin.text == "1.950"));
                Assert.True(bigBlind.PlayerChip.gameObject.activeSelf);
                Assert.Equal("50", bigBlind.PlayerChip.TxtChip.text);
            }
        }

        [Fact]
        public void SeatsTurnSoThePlayerSitsAtTheBottom()
        {
            using (var p = new Portal())
            {
                // A bare ThreeCardManager on a new GameObject is enough, since the conversion
                // needs no built scene.
                var table = new GameObject("BaCay").AddComponent<ThreeCardManager>();
                // With the player's own seat at server position 3, positions 0, 1, 2, 4, 5 and 7
                // become 5, 6, 7, 1, 2 and 4. This fits (pos − 3 + 8) mod 8: seat 4 gives 1 and
                // seat 0 gives 5, so seat 3 itself would be 0, the bottom.
                Assert.Equal(new[] { 5, 6, 7, 1, 2, 4 }, new[] { 0, 1, 2, 4, 5, 7 }.Select(pos => table.ConvertPosFromServer(pos, 3)).ToArray());
            }
        }

        [Fact]
        public void TienLenCardsOrderByNumberThenBySuitValue()
        {
            Func<int, Suite, TienLenCard> card = (n, s) => new TienLenCard { CardNumber = n, CardSuite = s };
            var hand = new List<TienLenCard> { card(5, Suite.CO), card(3, Suite.CO), card(5, Suite.RO), card(5, Suite.BICH) };
            // List.Sort uses the card's own comparison; the expected order puts the 3 first
            // whatever its suit, and then the three 5s as BICH, RO, CO.
            hand.Sort();
            // Each card reads as its number followed by its suit's enum name.
            Assert.Equal(new[] { "3CO", "5BICH", "5RO", "5CO" }, hand.Select(c => c.CardNumber + c.CardSuite.ToString()));
        }
    }
}
