using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Manager.Tala;
using Assets.Scripts.Manager.Tala.Card;
using BestHTTP.SignalR;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TalaTests
    {
        static TalaTests()
        {
            var seat = new List<string>
            {
                "BasicPlayer/Avatar:Image", "ImgLeaveRoom:Image", "BasicPlayer/BGInfo:Image", "BasicPlayer/BGInfo/TxtUsername:Text", "BasicPlayer/BGInfo/TxtCoin:Text",
                "RotationEff", "CardCount", "ObjHaDau", "BasicPlayer/EmptyPlayer", "CardGameTimer:CardGameTimer", "TaLaPlayerEffect:AnimationControl",
                "TaLaPlayerEffect/LoseBg/LoseEffect:Image", "TalaSpecialLoseEffect:AnimationControl", "TalaUltimateWinEffect/ImgUltimateType:Image", "TxtCoinFly:Text",
                "ChatMessage:Image", "ChatMessage/Text:Text", "ChatEmotion:Image", "WinJackpot", "TalaCards:TalaCardManager", "TalaPanelPhom/TxtScore:Text", "TalaPanelCardFight"
            };
            for (int i = 1; i <= 3; i++) seat.AddRange(new[] { "TalaPanelPhom/Phom" + i + ":TalaFamilyEntry", "TalaPanelCardEat/Card" + i + ":Image" });
            for (int i = 1; i <= 3; i++) for (int j = 1; j <= 4; j++) seat.Add("TalaPanelPhom/Phom" + i + "/Card" + j + ":Image");
            for (int i = 1; i <= 6; i++) seat.Add("TalaPanelCardFight/Card" + i + ":Image");
            SceneBuilder.Prefabs[typeof(TalaPlayerManager)] = seat.ToArray();
            SceneBuilder.Prefabs[typeof(TalaCardManager)] = Enumerable.Range(1, 10).SelectMany(i => new[] { "Card" + i + "/BaiAn", "Card" + i + ":Image", "Card" + i + ":TalaMyCard" }).ToArray();
            SceneBuilder.FieldPrefabs["CardTemp"] = new[] { ".:Image" };
        }

        static Image Discard(TalaPlayerManager seat, int n) { return seat.transform.Find("TalaPanelCardFight/Card" + n).GetComponent<Image>(); }

        static void Fight(TalaNewManager table, int card)
        {
            TalaMyCard mine = null;
            Assert.True(Host.RunUntil(() => table.BtnFight.gameObject.activeSelf && (mine = table.PlayerManagers[0].GetComponentsInChildren<TalaMyCard>(true).FirstOrDefault(c => c.Value == card && c.gameObject.activeSelf)) != null));
            mine.BtnCard.onClick.Invoke();
            table.BtnFight.onClick.Invoke();
        }

        /// <summary>player1 at a Tala table of the room list's first Normelor room.</summary>
        static TalaNewManager SitAtTala(Portal p)
        {
            p.Login("player1", "123456");
            p.Scene.Menu.ChooseGame(GameManager.EGame.Tala);
            var rooms = CardGameTests.GameScene();
            var table = SceneBuilder.Build<TalaNewManager>(listCount: 4);
            table.CardValues = new List<int>();
            Assert.True(Host.RunUntil(() => GameManager.Instance.CurGameHub.State == ConnectionStates.Connected));
            rooms.ListRoomVip[0].GetComponent<Button>().onClick.Invoke();
            Assert.True(Host.RunUntil(() => table.PanelGame.activeSelf));
            return table;
        }

        [Fact]
        public void TalaTurnDrawsFromThePileAndTheDiscardsShowOnTheTable()
        {
            using (var p = new Portal())
            {
                var table = SitAtTala(p);

                var other = new CardGameTests.OtherPlayer(p, "talaHub", "player2", "abc123");
                other.Call("PlayNow", 100, 1);
                var server = p.Server.Tables.Single();
                var me = server.Seats.First(s => s.Account.UserName == "player1");
                var them = server.Seats.First(s => s.Account.UserName == "player2");
                Assert.Equal(10, me.Cards.Count);
                Assert.Equal(9, them.Cards.Count);
                Assert.True(Host.RunUntil(() => table.TxtNumCardTake.text == "7"));

                // The first player opens with a discard; it shows first in the own discard row.
                var first = me.Cards[0];
                Fight(table, first);
                Assert.True(Host.RunUntil(() => Discard(table.PlayerManagers[0], 1).gameObject.activeSelf));
                Assert.Same(table.CardSprites[first], Discard(table.PlayerManagers[0], 1).sprite);
                Assert.Equal(9, me.Cards.Count);

                // The other draws and discards: its card lands in its seat's row, the pile goes down by one.
                other.Call("BocBai");
                Assert.Equal(10, them.Cards.Count);
                var theirs = them.Cards.Last();
                other.Call("DanhBai", theirs);
                var seat = table.PlayerManagers.First(m => m.AccountId == them.Account.AccountID);
                Assert.True(Host.RunUntil(() => Discard(seat, 1).gameObject.activeSelf));
                Assert.Same(table.CardSprites[theirs], Discard(seat, 1).sprite);
                Assert.Equal("6", table.TxtNumCardTake.text);

                // My turn: draw from the pile, then discard the drawn card.
                Assert.True(Host.RunUntil(() => table.BtnTakeCard.gameObject.activeSelf));
                table.BtnTakeCard.onClick.Invoke();
                Assert.True(Host.RunUntil(() => me.Cards.Count == 10 && table.TxtNumCardTake.text == "5"));
                var drawn = me.Cards.Last();
                Fight(table, drawn);
                Assert.True(Host.RunUntil(() => Discard(table.PlayerManagers[0], 2).gameObject.activeSelf));
                Assert.Same(table.CardSprites[drawn], Discard(table.PlayerManagers[0], 2).sprite);
                Assert.Equal(new[] { first, drawn }, p.Server.TalaHands[me].Rac);
                Assert.Equal(them.Account.AccountID, server.Turn);
            }
        }

        [Fact]
        public void TalaLayingDownMeldsThenTheLastDiscardShowsTheWinnerAndMoney()
        {
            using (var p = new Portal())
            {
                var table = SitAtTala(p);

                // Mine: A-2-3 of suit 0 and 5-6-7 of suit 1 with loose cards; theirs: no meld; then my 10th and the pile.
                var mine = new[] { 0, 1, 2, 17, 18, 19, 35, 48, 11 };
                var theirs = new[] { 4, 6, 8, 21, 23, 25, 27, 29, 31 };
                var pile = new[] { 40, 42, 44, 46, 50, 13, 33 };
                p.Server.NextTalaDeck = mine.Concat(theirs).Concat(new[] { 37 }).Concat(pile).ToList();
                var other = new CardGameTests.OtherPlayer(p, "talaHub", "player2", "abc123");
                other.Call("PlayNow", 100, 1);
                var me = p.Server.Tables.Single().Seats.First(s => s.Account.UserName == "player1");
                var them = p.Server.Tables.Single().Seats.First(s => s.Account.UserName == "player2");
                var seat = table.PlayerManagers.First(m => m.AccountId == them.Account.AccountID);

                // Three rounds of discards: I throw the 10th card, then each drawn one; they draw and throw.
                Fight(table, 37);
                for (int round = 0; round < 3; round++)
                {
                    other.Call("BocBai");
                    other.Call("DanhBai", them.Cards.Last());
                    Assert.True(Host.RunUntil(() => table.BtnTakeCard.gameObject.activeSelf));
                    table.BtnTakeCard.onClick.Invoke();
                    Assert.True(Host.RunUntil(() => me.Cards.Count == 10));
                    if (round < 2) Fight(table, me.Cards.Last());
                }

                // The fourth turn: discarding waits for the lay-down, and the melds show in my seat.
                Assert.True(Host.RunUntil(() => table.BtnAutoEnd.gameObject.activeSelf));
                Assert.False(table.BtnFight.gameObject.activeSelf);
                table.BtnAutoEnd.onClick.Invoke();
                Assert.True(Host.RunUntil(() => me.Cards.Count == 4));
                Assert.Equal(new[] { new[] { 0, 1, 2 }, new[] { 17, 18, 19 } }, p.Server.TalaHands[me].Ha.Select(m => m.OrderBy(c => c).ToArray()).OrderBy(m => m[0]));
                var phom = table.PlayerManagers[0].transform.Find("TalaPanelPhom/Phom1");
                Assert.True(Host.RunUntil(() => phom.GetChild(2).gameObject.activeSelf));
                Fight(table, 13);
                Assert.True(Host.RunUntil(() => Discard(table.PlayerManagers[0], 4).gameObject.activeSelf));

                // They draw the last card, lay down nothing (mom) and discard: the result shows the winner and the money.
                other.Call("BocBai");
                other.Call("HaBai");
                Assert.True(p.Server.TalaHands[them].Laid);
                other.Call("DanhBai", 33);
                Text fly = table.PlayerManagers[0].transform.Find("TxtCoinFly").GetComponent<Text>(), theirFly = seat.transform.Find("TxtCoinFly").GetComponent<Text>();
                Assert.True(Host.RunUntil(() => fly.text == "+400" && theirFly.text == "-400"));
                Assert.True(table.PlayerManagers[0].transform.Find("RotationEff").gameObject.activeSelf);
                Assert.False(seat.transform.Find("RotationEff").gameObject.activeSelf);
                Assert.Equal(new List<long> { me.Account.AccountID }, p.Server.Tables.Single().Winners);
            }
        }
    }
}
