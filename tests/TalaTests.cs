/*
 * Plays Tala games end to end, with player1 driven through the client UI and player2 through a
 * direct hub connection. The test server deals stacked decks, so every hand, draw and discard is
 * known in advance. Each test presses the table's buttons and waits for the UI to react. It then
 * compares seat images, the pile counter and coin texts with the server's hands, discard rows,
 * turn and winners. The static constructor registers the child layouts the scene builder creates
 * for seats and cards, so it runs before any table is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Manager.Tala;
using Assets.Scripts.Manager.Tala.Card;
using BestHTTP.SignalR;
using Example;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TalaTests
    {
        /// <summary>
        /// Each entry names a child path and, after a colon, a component type for that child. The
        /// lookups in the tests, such as TalaPanelCardFight/CardN, TxtCoinFly, RotationEff and
        /// TalaPanelPhom/PhomN, depend on these exact paths.
        /// </summary>
        static TalaTests()
        {
            var seat = new List<string>
            {
                "BasicPlayer/Avatar:Image", "ImgLeaveRoom:Image", "BasicPlayer/BGInfo:Image", "BasicPlayer/BGInfo/TxtUsername:Text", "BasicPlayer/BGInfo/TxtCoin:Text",
                "RotationEff", "CardCount", "ObjHaDau", "BasicPlayer/EmptyPlayer", "CardGameTimer:CardGameTimer", "TaLaPlayerEffect:AnimationControl",
                "TaLaPlayerEffect/LoseBg/LoseEffect:Image", "TalaSpecialLoseEffect:AnimationControl", "TalaUltimateWinEffect/ImgUltimateType:Image", "TxtCoinFly:Text",
                "ChatMessage:Image", "ChatMessage/Text:Text", "ChatEmotion:Image", "WinJackpot", "TalaCards:TalaCardManager", "TalaPanelPhom/TxtScore:Text", "TalaPanelCardFight"
            };
            // Three meld rows and three eaten-card images, then four card images in each meld row
            // and six discard slots.
            for (int i = 1; i <= 3; i++) seat.AddRange(new[] { "TalaPanelPhom/Phom" + i + ":TalaFamilyEntry", "TalaPanelCardEat/Card" + i + ":Image" });
            for (int i = 1; i <= 3; i++) for (int j = 1; j <= 4; j++) seat.Add("TalaPanelPhom/Phom" + i + "/Card" + j + ":Image");
            for (int i = 1; i <= 6; i++) seat.Add("TalaPanelCardFight/Card" + i + ":Image");
            SceneBuilder.Prefabs[typeof(TalaPlayerManager)] = seat.ToArray();
            // Ten card slots, each with a BaiAn child, an image and a TalaMyCard, ten being the
            // dealer's hand size. BaiAn is added first, so it is child 0, which the eating test
            // checks.
            SceneBuilder.Prefabs[typeof(TalaCardManager)] = Enumerable.Range(1, 10).SelectMany(i => new[] { "Card" + i + "/BaiAn", "Card" + i + ":Image", "Card" + i + ":TalaMyCard" }).ToArray();
            SceneBuilder.FieldPrefabs["CardTemp"] = new[] { ".:Image" };
        }

        /// <summary>
        /// n is 1-based, matching the Card1 to Card6 slot names; a slot's object becomes active
        /// once a discard fills it.
        /// </summary>
        static Image Discard(TalaPlayerManager seat, int n) { return seat.transform.Find("TalaPanelCardFight/Card" + n).GetComponent<Image>(); }

        /// <summary>
        /// Waits until the fight button shows, which marks my turn to discard, then selects the
        /// card by value and presses the button.
        /// </summary>
        static void Fight(TalaNewManager table, int card)
        {
            Assert.True(Host.RunUntil(() => table.BtnFight.gameObject.activeSelf));
            Pick(table, card);
            table.BtnFight.onClick.Invoke();
        }

        static void Pick(TalaNewManager table, int card)
        {
            TalaMyCard mine = null;
            // The search includes inactive children but keeps only active ones, so a hidden slot
            // that still holds an old value is skipped. It waits because the hand refreshes only
            // after the server's messages arrive.
            Assert.True(Host.RunUntil(() => (mine = table.PlayerManagers[0].GetComponentsInChildren<TalaMyCard>(true).FirstOrDefault(c => c.Value == card && c.gameObject.activeSelf)) != null));
            mine.BtnCard.onClick.Invoke();
        }

        /// <summary>
        /// With the stacked hands below, three rounds of discards up to player1's fourth turn, where the melds are laid:
        /// I throw the 10th card, then each drawn one; they draw and throw. Mine: A-2-3 of suit 0 and 5-6-7 of suit 1 with
        /// loose cards; theirs: no meld; then my 10th and the pile, whose sixth card is my fourth draw.
        /// </summary>
        static void ToTheLayDown(Portal p, TalaNewManager table, int fourthDraw, out CardSeat me, out CardSeat them, out CardGameTests.OtherPlayer other)
        {
            // The deck is my nine, their nine, 37 as my tenth, then the pile. The first test
            // discard is 37, which is why Fight opens with it.
            var mine = new[] { 0, 1, 2, 17, 18, 19, 35, 48, 11 };
            var theirs = new[] { 4, 6, 8, 21, 23, 25, 27, 29, 31 };
            // Six draws over three rounds take 40 to fourthDraw, leaving 33 as the last pile card
            // for their final draw.
            var pile = new[] { 40, 42, 44, 46, 50, fourthDraw, 33 };
            p.Server.NextTalaDeck = mine.Concat(theirs).Concat(new[] { 37 }).Concat(pile).ToList();
            other = new CardGameTests.OtherPlayer(p, "talaHub", "player2", "abc123");
            other.Call("PlayNow", 100, 1);
            var seats = p.Server.Tables.Single().Seats;
            // my and their copy the out parameters because a lambda cannot capture an out
            // parameter, and the waits below need them.
            var my = me = seats.First(s => s.Account.UserName == "player1");
            var their = them = seats.First(s => s.Account.UserName == "player2");
            Fight(table, 37);
            for (int round = 0; round < 3; round++)
            {
                other.Call("BocBai");
                other.Call("DanhBai", their.Cards.Last());
                Assert.True(Host.RunUntil(() => table.BtnTakeCard.gameObject.activeSelf));
                table.BtnTakeCard.onClick.Invoke();
                Assert.True(Host.RunUntil(() => my.Cards.Count == 10));
                if (round < 2) Fight(table, my.Cards.Last());
            }
            // The auto-lay button marks the lay-down turn; callers then choose between auto-laying
            // and picking melds.
            Assert.True(Host.RunUntil(() => table.BtnAutoEnd.gameObject.activeSelf));
        }

        /// <summary>player1 at a Tala table of the room list's first Normelor room.</summary>
        static TalaNewManager SitAtTala(Portal p, GameManager.EGame game = GameManager.EGame.Tala)
        {
            p.Login("player1", "123456");
            p.Scene.Menu.ChooseGame(game);
            var rooms = CardGameTests.GameScene();
            // Four seat managers are built, and the card value list starts empty before joining.
            var table = SceneBuilder.Build<TalaNewManager>(listCount: 4);
            table.CardValues = new List<int>();
            // The room button is pressed only once the game hub connection is up.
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
                // The server removes my discard from my hand at once, so no wait is needed.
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
                // The server's discard row for me holds exactly my two discards, in order.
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

                // My fourth draw is 13, a loose card that is discarded after laying down.
                ToTheLayDown(p, table, 13, out var me, out var them, out var other);
                var seat = table.PlayerManagers.First(m => m.AccountId == them.Account.AccountID);

                // The last round began when their draw left a card a player on the pile.
                Assert.Equal("1", table.TxtNumCardTake.text);
                // With one card left on the pile, the table is in its last round.
                Assert.True(table.IsChot);

                // The fourth turn: discarding waits for the lay-down, and the melds show in my seat.
                Assert.False(table.BtnFight.gameObject.activeSelf);
                table.BtnAutoEnd.onClick.Invoke();
                // Laying down the two three-card melds leaves four of my ten cards.
                Assert.True(Host.RunUntil(() => me.Cards.Count == 4));
                // Each meld and the list of melds are sorted, so the check ignores the server's
                // order.
                Assert.Equal(new[] { new[] { 0, 1, 2 }, new[] { 17, 18, 19 } }, p.Server.TalaHands[me].Ha.Select(m => m.OrderBy(c => c).ToArray()).OrderBy(m => m[0]));
                var phom = table.PlayerManagers[0].transform.Find("TalaPanelPhom/Phom1");
                // Child 2 of the first meld row is its third card image, shown once a three-card
                // meld is drawn there.
                Assert.True(Host.RunUntil(() => phom.GetChild(2).gameObject.activeSelf));
                Fight(table, 13);
                // My discards so far are 37, 42 and 46, so 13 fills slot 4.
                Assert.True(Host.RunUntil(() => Discard(table.PlayerManagers[0], 4).gameObject.activeSelf));

                // They draw the last card, lay down nothing (mom) and discard: the result shows the winner and the money.
                other.Call("BocBai");
                other.Call("HaBai");
                // They laid nothing, yet the server marks their hand as laid, so they may discard.
                Assert.True(p.Server.TalaHands[them].Laid);
                other.Call("DanhBai", 33);
                Text fly = table.PlayerManagers[0].transform.Find("TxtCoinFly").GetComponent<Text>(), theirFly = seat.transform.Find("TxtCoinFly").GetComponent<Text>();
                // The coin texts show the transfer with a sign on each seat; the wait ends only
                // when both show.
                Assert.True(Host.RunUntil(() => fly.text == "+400" && theirFly.text == "-400"));
                // The rotation effect shows only on the winner's seat.
                Assert.True(table.PlayerManagers[0].transform.Find("RotationEff").gameObject.activeSelf);
                Assert.False(seat.transform.Find("RotationEff").gameObject.activeSelf);
                Assert.Equal(new List<long> { me.Account.AccountID }, p.Server.Tables.Single().Winners);
            }
        }

        [Fact]
        public void TalaEatingTheLastDiscardTakesItFromTheirRowIntoTheHand()
        {
            using (var p = new Portal())
            {
                var table = SitAtTala(p);

                // Mine holds two tens (35, 48); theirs the ten 9.
                var mine = new[] { 0, 1, 2, 17, 18, 19, 35, 48, 11 };
                var theirs = new[] { 4, 6, 9, 21, 23, 25, 27, 29, 31 };
                p.Server.NextTalaDeck = mine.Concat(theirs).Concat(new[] { 37 }).ToList();
                var other = new CardGameTests.OtherPlayer(p, "talaHub", "player2", "abc123");
                other.Call("PlayNow", 100, 1);
                var me = p.Server.Tables.Single().Seats.First(s => s.Account.UserName == "player1");
                var them = p.Server.Tables.Single().Seats.First(s => s.Account.UserName == "player2");
                var seat = table.PlayerManagers.First(m => m.AccountId == them.Account.AccountID);

                Fight(table, 37);
                Assert.True(Host.RunUntil(() => Discard(table.PlayerManagers[0], 1).gameObject.activeSelf));
                other.Call("BocBai");
                other.Call("DanhBai", 9);
                // Their discard 9 fills their first slot, and the eat button shows because 9 makes
                // a set with my tens 35 and 48.
                Assert.True(Host.RunUntil(() => Discard(seat, 1).gameObject.activeSelf && table.BtnEatCard.gameObject.activeSelf));
                table.BtnEatCard.onClick.Invoke();
                // Eating removes the card from their row and, like a draw, makes my discard button
                // show.
                Assert.True(Host.RunUntil(() => !Discard(seat, 1).gameObject.activeSelf && table.BtnFight.gameObject.activeSelf));
                Assert.Contains(9, me.Cards);
                // Eating takes nothing from the pile, so the counter stays where their draw left
                // it.
                Assert.Equal("6", table.TxtNumCardTake.text);
                var eaten = table.PlayerManagers[0].GetComponentsInChildren<TalaMyCard>(true).Single(c => c.Value == 9 && c.gameObject.activeSelf);
                // The eaten card is flagged IsBaiAn, and its first child, the BaiAn object, is
                // shown.
                Assert.True(eaten.IsBaiAn);
                Assert.True(eaten.transform.GetChild(0).gameObject.activeSelf);
            }
        }

        [Fact]
        public void TalaSoloHandAllInMeldsDeclaresUAndTakesFiveBets()
        {
            using (var p = new Portal())
            {
                var table = SitAtTala(p, GameManager.EGame.TalaSolo);

                // Mine: A-4 of suit 0, 7-9 of suit 1 and three tens, the last one as the 10th card.
                var mine = new[] { 0, 1, 2, 3, 19, 20, 21, 9, 22 };
                var theirs = new[] { 4, 6, 8, 24, 26, 28, 30, 32, 34 };
                p.Server.NextTalaDeck = mine.Concat(theirs).Concat(new[] { 35 }).ToList();
                var other = new CardGameTests.OtherPlayer(p, "talaHub", "player2", "abc123");
                other.Call("PlayNow", 100, 1);
                var me = p.Server.Tables.Single().Seats.First(s => s.Account.UserName == "player1");

                // All ten cards form melds at the deal, so the ultimate-win button shows before
                // any discard.
                Assert.True(Host.RunUntil(() => table.BtnUltimateWin.gameObject.activeSelf));
                table.BtnUltimateWin.onClick.Invoke();
                // In the two-player game the other sits opposite, in seat 2.
                Text fly = table.PlayerManagers[0].transform.Find("TxtCoinFly").GetComponent<Text>(), theirFly = table.PlayerManagers[2].transform.Find("TxtCoinFly").GetComponent<Text>();
                // The coin texts show the five-bet transfer: plus on my seat, minus on theirs.
                Assert.True(Host.RunUntil(() => fly.text == "+500" && theirFly.text == "-500"));
                Assert.Equal(new List<long> { me.Account.AccountID }, p.Server.Tables.Single().Winners);
            }
        }

        [Fact]
        public void TalaLayingDownChosenMeldsThenAddingTheDrawnCardToOne()
        {
            using (var p = new Portal())
            {
                var table = SitAtTala(p);
                // The fourth draw is card 3, which extends the 0-1-2 meld.
                ToTheLayDown(p, table, 3, out var me, out _, out _);

                // Picking exactly the six meld cards, then pressing end, lays down those melds and
                // no others.
                foreach (var card in new[] { 0, 1, 2, 17, 18, 19 }) Pick(table, card);
                table.BtnEnd.onClick.Invoke();
                Assert.True(Host.RunUntil(() => me.Cards.Count == 4 && table.BtnSendCard.gameObject.activeSelf));
                Pick(table, 3);
                table.BtnSendCard.onClick.Invoke();
                // Sending the picked card moves it into a laid meld, taking my hand from four
                // cards to three.
                Assert.True(Host.RunUntil(() => me.Cards.Count == 3));
                Assert.Contains(new List<int> { 0, 1, 2, 3 }, p.Server.TalaHands[me].Ha);
                var phom = table.PlayerManagers[0].transform.Find("TalaPanelPhom/Phom1");
                // Child 3 of the first meld row is its fourth card image, which now shows card 3.
                Assert.True(Host.RunUntil(() => phom.GetChild(3).gameObject.activeSelf));
                Assert.Same(table.CardSprites[3], phom.GetChild(3).GetComponent<Image>().sprite);
            }
        }
    }
}
