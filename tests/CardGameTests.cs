using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Manager.Poker;
using Assets.Scripts.Manager.ThreeCard;
using BestHTTP.SignalR;
using BestHTTP.SignalR.Hubs;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class CardGameTests
    {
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
            SceneBuilder.ListCounts["ComCards"] = 5;
            foreach (var pool in new[] { "PoolCardObj", "CardTemp" }) SceneBuilder.FieldPrefabs[pool] = new[] { ".:Image" };
            foreach (var pool in new[] { "PoolChipObj", "PoolChipPlayer", "ChipTemp" }) SceneBuilder.FieldPrefabs[pool] = new[] { ".:Image", ".:CardGameChip" };
        }

        /// <summary>The shared overlays of a game scene: QuickLinkLoader with its prefabs, the header, the room list, the buy-in dialog.</summary>
        static ChooseRoomManager GameScene()
        {
            var canvas = new GameObject("Canvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<CanvasScaler>();
            var loader = SceneBuilder.Build<QuickLinkLoader>();
            loader.ObjQuickLink.AddComponent<QuickLinkManager>();
            loader.ObjQuickLinkBtn.AddComponent<Button>();
            loader.ObjQuickLinkBtn.AddComponent<QuickLinkButton>();
            loader.ObjProfile.AddComponent<PanelProfile>();
            loader.ObjMessage.AddComponent<FlashMessageManager>();
            loader.ObjMessageConfirm.AddComponent<MessageConfirm>();
            loader.ObjMessageConfirmYesNo.AddComponent<MessageConfirm>();
            loader.ObjNotify.AddComponent<NotifyHeaderManager>();
            SceneBuilder.Build<Assets.Scripts.Manager.Lobby.HeaderManager>(parent: canvas.transform);
            SceneBuilder.Build<CardGameBackgroundManager>(parent: canvas.transform);
            SceneBuilder.Build<BuyChipManager>(parent: canvas.transform);
            return SceneBuilder.Build<ChooseRoomManager>(parent: canvas.transform, listCount: 4);
        }

        /// <summary>Another player at the table: a second client that logs in over the web API and talks to the hub.</summary>
        class OtherPlayer
        {
            public readonly Hub Hub;
            public readonly List<string> Received = new List<string>();

            public OtherPlayer(Portal p, string hubName, string user, string password)
            {
                var http = new HttpClient(new HttpClientHandler { UseCookies = false });
                var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "username", user }, { "password", password }, { "passwordMD5", Utils.MD5(password) } });
                var answer = http.PostAsync(p.Server.BaseUrl + "LoginUrl", form).Result;
                var cookie = answer.Headers.GetValues("Set-Cookie").First().Split(';')[0].Split('=');
                Hub = new Hub(hubName);
                var connection = new Connection(new Uri(p.Server.BaseUrl + hubName), Hub) { AuthenCookie = new BestHTTP.Cookies.Cookie(cookie[0], cookie[1]) };
                Hub.OnMethodCall += (hub, call) => Received.Add(call.Method);
                connection.Open();
                Assert.True(Host.RunUntil(() => connection.State == ConnectionStates.Connected));
            }

            public void Call(string method, params object[] args)
            {
                Assert.True(Hub.Call(method, args));
                Host.Run(2);
            }
        }

        [Fact]
        public void BaCayRoomJoinAndARoundToThePrize()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                p.Scene.Menu.ChooseGame(GameManager.EGame.BaCay);
                var rooms = GameScene();
                var table = SceneBuilder.Build<ThreeCardManager>(listCount: 8);
                Assert.True(Host.RunUntil(() => GameManager.Instance.CurGameHub.State == ConnectionStates.Connected));
                Assert.Equal("100", rooms.ListRoomVip[0].TxtValue.text);

                rooms.ListRoomVip[0].GetComponent<Button>().onClick.Invoke();
                Assert.True(Host.RunUntil(() => table.PanelGame.activeSelf));
                var server = p.Server.Tables.Single();
                Assert.Equal(100, server.MinBet);
                Assert.Equal(1, server.MoneyType);

                var other = new OtherPlayer(p, "bacayhub", "player2", "abc123");
                other.Call("PlayNow", 100, 1);
                Assert.True(Host.RunUntil(() => other.Received.Contains("startBettingTime")));
                other.Call("Bet", 500);
                Assert.True(Host.RunUntil(() => other.Received.Contains("startAnimationTime")));
                table.Hub.FlipCard();
                other.Call("Flip");
                Assert.True(Host.RunUntil(() => other.Received.Contains("showPrize")));
                var mine = server.Seats.First(s => s.Account.UserName == "player1");
                var theirs = server.Seats.First(s => s.Account.UserName == "player2");
                var won = GameServer.Server.BaCayScore("bacayhub", theirs.Cards) > GameServer.Server.BaCayScore("bacayhub", mine.Cards);
                Assert.Equal(won ? 2000 - 500 : 2000 + 500, mine.Chips);
            }
        }

        [Fact]
        public void PokerHandFromBuyInToTheWinnersChips()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                p.Scene.Menu.ChooseGame(GameManager.EGame.Poker);
                Assert.Same(GameManager.Instance.PokerHub, GameManager.Instance.CurGameHub);
                var rooms = GameScene();
                var table = SceneBuilder.Build<PokerManager>();
                Host.Run(2);

                rooms.ListRoomVip[0].GetComponent<Button>().onClick.Invoke();
                var buyIn = BSingleton<BuyChipManager>.Instance;
                Assert.True(buyIn.transform.GetChild(0).gameObject.activeSelf);
                Assert.True(Host.RunUntil(() => GameManager.Instance.PokerHub.State == ConnectionStates.Connected));
                buyIn.BtnAgree.onClick.Invoke();
                Assert.True(Host.RunUntil(() => table.PanelGame.activeSelf));
                var server = p.Server.Tables.Single();
                var chips = server.Seats.Single().Chips;
                Assert.InRange(chips, 2000, 20000);
                Assert.Equal(buyIn.TxtChips.text, Utils.NumberGroup(chips));

                var other = new OtherPlayer(p, "pokerHub", "player2", "abc123");
                other.Call("PlayNow", 100, 1, 2000L, false);
                Assert.True(Host.RunUntil(() => table.ButtonManager.BtnCall.gameObject.activeSelf && table.ButtonManager.BtnCall.interactable));
                Assert.Equal("50", table.ButtonManager.TxtCall.text);
                table.ButtonManager.BtnCall.onClick.Invoke();
                Assert.True(Host.RunUntil(() => other.Received.Count(m => m == "StartActions") >= 2));
                other.Call("Bet", 0L, 5);
                Assert.True(Host.RunUntil(() => table.Session.GameLoop.ListWinnerIDs.Count == 1));
                Assert.Equal(GameManager.Instance.AccountInfo.AccountID, table.Session.GameLoop.ListWinnerIDs[0]);
                Assert.Equal(chips + 100, server.Seats.First(s => s.Account.UserName == "player1").Chips);
                Assert.Equal(1900, server.Seats.First(s => s.Account.UserName == "player2").Chips);
            }
        }
    }
}
