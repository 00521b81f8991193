/*
 * Plays one Mau Binh round end to end through the test Portal: player1 logs in, opens the game,
 * builds the table scene and joins a VIP room, and a second player joins over the hub against a
 * scripted deck. The test then swaps chi, drags one card, submits both hands and checks the
 * settlement, the seat order and the revealed cards. The static constructor registers the child
 * layouts that SceneBuilder uses for the player and card managers, and it runs before either test.
 * A second test checks which result types get a display name.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Manager.MauBinh;
using Assets.Scripts.Model.MauBinh;
using BestHTTP.SignalR;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MauBinhTests
    {
        /// <summary>
        /// Each entry reads as a child path with the component type after the colon. The test later
        /// finds BasicPlayer/BGInfo/TxtCoin as a Text and MauBinhHandCard/Chi1/Card as an Image
        /// through these same paths.
        /// </summary>
        static MauBinhTests()
        {
            SceneBuilder.Prefabs[typeof(MauBinhPlayerManager)] = new[]
            {
                "BasicPlayer/Avatar:Image", "ImgLeaveRoom:Image", "BasicPlayer/BGInfo:Image", "BasicPlayer/BGInfo/TxtUsername:Text", "BasicPlayer/BGInfo/TxtCoin:Text",
                "RotationEff", "TypeToiTrang/Text:Text", "BasicPlayer/EmptyPlayer", "WinMaubinhEffect/ImgUltimateWin/TxtType:Text", "WinMaubinhEffect/Glow", "WinMaubinhEffect/FlyMoney",
                "CardGameTimer:CardGameTimer", "MauBinhPlayerEffect:AnimationControl", "MauBinhPlayerEffect/WinEffect/Text:Text", "MauBinhOtherEffect:AnimationControl",
                "TxtCoinFly:Text", "ChatMessage:Image", "ChatMessage/Text:Text", "ChatEmotion:Image", "WinJackpot", "MauBinhHandCard:MauBinhPlayerCardManager"
            };
            // Thirteen card slots: Chi1/Card plus Card (1) to Card (4) make five under Chi1, Card
            // (5) to Card (9) go under Chi2, and Card (10) to Card (12) under Chi3. For example, i
            // = 4 gives Chi1/Card (4) and i = 10 gives Chi3/Card (10).
            SceneBuilder.Prefabs[typeof(MauBinhPlayerCardManager)] = new[] { ".:AnimationControl", "ImgResultChi:Image", "Chi1/Card:Image" }
                .Concat(Enumerable.Range(1, 12).Select(i => (i < 5 ? "Chi1" : i < 10 ? "Chi2" : "Chi3") + "/Card (" + i + "):Image")).ToArray();
            // Thirteen zoom cards, one per card in hand, and three rank images, one per chi,
            // matching how the loops and asserts below index them.
            SceneBuilder.ListCounts["ZoomCards"] = 13;
            SceneBuilder.ListCounts["ImgRanks"] = 3;
            SceneBuilder.FieldPrefabs["CardTemp"] = new[] { ".:Image" };
        }

        [Fact]
        public void MauBinhDealSwapTheHandsSubmitAndTheReveal()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                p.Scene.Menu.ChooseGame(GameManager.EGame.MauBinh);
                var rooms = CardGameTests.GameScene();
                var table = SceneBuilder.Build<MauBinhNewManager>(listCount: 4);
                // The scene lays the zoom cards out in rows of five, 132 apart, and each carries the drag.
                for (int i = 0; i < 13; i++)
                {
                    // Card 12 lands at (264, -400) and card 11 at (132, -400); the drag further
                    // down relies on these positions.
                    table.ZoomCards[i].transform.localPosition = new Vector3(132 * (i % 5), -200 * (i / 5));
                    table.ZoomCards[i].gameObject.AddComponent<MauBinhCardDrag>();
                }
                // RunUntil returns false when its condition never holds, so each wait is wrapped
                // in Assert.True. The room is entered only after the game hub reports Connected.
                Assert.True(Host.RunUntil(() => GameManager.Instance.CurGameHub.State == ConnectionStates.Connected));
                rooms.ListRoomVip[0].GetComponent<Button>().onClick.Invoke();
                Assert.True(Host.RunUntil(() => table.PanelGame.activeSelf));

                // Dealt, player1's hand is fouled (a pair under three kings); swapped it is not. player2 holds two pairs, two pairs and a pair.
                var dealt = new List<int> { 2, 15, 32, 47, 10, 12, 25, 38, 43, 7, 13, 37, 48 };
                var theirCards = new List<int> { 23, 36, 8, 21, 27, 5, 18, 29, 42, 20, 9, 22, 4 };
                // The server deals from this list in order. player1, seated first, receives the
                // first thirteen cards, which the asserts below confirm on both the server and the
                // client.
                p.Server.NextMauBinhDeck = dealt.Concat(theirCards).ToList();
                var other = new CardGameTests.OtherPlayer(p, "mauBinhHub", "player2", "abc123");
                var received = other.Received;
                // The 100 passed here is the stake that settlement later moves between the two
                // balances.
                Assert.True(other.Hub.Call("PlayNow", 100, 1));
                var server = p.Server.Tables.Single();
                var mine = server.Seats.First(s => s.Account.UserName == "player1");
                var theirs = server.Seats.First(s => s.Account.UserName == "player2");
                // Both sides must have been dealt: BtnDone is enabled for player1 and player2 has
                // seen startGame.
                Assert.True(Host.RunUntil(() => table.BtnDone.interactable && received.Contains("startGame")));
                Assert.True(table.PanelMyPlayerCard.activeSelf);
                Assert.Equal(dealt, mine.Cards);
                Assert.Equal(dealt, table.MyCards.Select(c => c.OrdinalValue));
                // CardSprites is indexed by the card's ordinal value.
                Assert.Equal(table.CardSprites[dealt[12]], table.ZoomCards[12].sprite);
                Assert.True(Host.RunUntil(() => table.ImgRanks[0].sprite != null));
                Assert.True(table.ImgBinhLung.gameObject.activeSelf);
                // ImgRanks[0] describes the first five cards and ImgRanks[1] the next five. The
                // dealt pair and three kings therefore show as SprDoi then SprSam, with the fouled
                // marker on.
                Assert.Same(table.SprDoi, table.ImgRanks[0].sprite);
                Assert.Same(table.SprSam, table.ImgRanks[1].sprite);

                Assert.True(Host.RunUntil(() => table.BtnChangeChi.interactable));
                table.BtnChangeChi.onClick.Invoke();
                // Swapping chi 1 and chi 2 gives 12, 25, 38, 43, 7, then 2, 15, 32, 47, 10, then
                // 13, 37, 48.
                var swapped = dealt.Skip(5).Take(5).Concat(dealt.Take(5)).Concat(dealt.Skip(10)).ToList();
                // Waiting for BtnChangeChi to be interactable again makes sure the swap round trip
                // has finished before the drag starts.
                Assert.True(Host.RunUntil(() => table.MyCards.Select(c => c.OrdinalValue).SequenceEqual(swapped) && table.BtnChangeChi.interactable));
                Assert.Equal(swapped, mine.Cards);
                Assert.Equal(new[] { table.SprSam, table.SprDoi, table.SprMauThau }, table.ImgRanks.Select(i => i.sprite));
                Assert.False(table.ImgBinhLung.gameObject.activeSelf);
                // With the three kings now first, chi 1 ranks above chi 2 and the foul marker
                // clears. The highlight marks three of chi 1's five cards.
                Assert.Equal(new[] { true, true, true, false, false }, table.MyCards.Take(5).Select(c => c.HighLight));

                // The last card dragged onto the one beside it: the two swap on screen and at the server.
                var drag = table.ZoomCards[12].GetComponent<MauBinhCardDrag>();
                drag.OnBeginDrag(new PointerEventData());
                // A delta of -132 moves card 12 from x 264 to 132, onto card 11 in the same row,
                // so the drop swaps the two.
                drag.OnDrag(new PointerEventData { delta = new Vector2(-132, 0) });
                drag.OnEndDrag(new PointerEventData());
                // The tail 13, 37, 48 becomes 13, 48, 37.
                swapped = swapped.Take(11).Concat(new[] { swapped[12], swapped[11] }).ToList();
                Assert.True(Host.RunUntil(() => mine.Cards.SequenceEqual(swapped) && table.BtnChangeChi.interactable));
                Assert.Equal(swapped, table.MyCards.Select(c => c.OrdinalValue));
                Assert.Equal(new[] { table.CardSprites[swapped[11]], table.CardSprites[swapped[12]] }, table.ZoomCards.Skip(11).Select(c => c.sprite));

                var seat = table.PlayerManagers.First(x => x.AccountId == mine.Account.AccountID);
                var coin = seat.transform.FindChild("BasicPlayer/BGInfo/TxtCoin").GetComponent<Text>();
                var shown = mine.Account.NormelorBalance;
                Assert.Equal(50000, shown);
                var theirShown = theirs.Account.NormelorBalance;
                Assert.True(other.Hub.Call("KetThuc", theirCards));
                Host.Run(2);
                // With only player2's hand submitted, no result is broadcast; the reveal waits for
                // player1's Done.
                Assert.False(received.Contains("showAllResult"));
                table.BtnDone.onClick.Invoke();
                Assert.True(Host.RunUntil(() => received.Contains("showAllResult")));
                // In each CardCalls entry, index 0 is the user, 2 the method and 3 the JSON card
                // list. player1's last KetThuc carried the order after the drag.
                Assert.Equal(swapped, Newtonsoft.Json.Linq.JArray.Parse(p.Server.CardCalls.Last(c => c[0] == "player1" && c[2] == "KetThuc")[3]).Select(c => (int)c));
                // player1 wins chi 1 (three kings over two pairs) and loses chi 2 and chi 3: one bet of 100 lost.
                Assert.Equal(shown - 100, mine.Account.NormelorBalance);
                Assert.Equal(theirShown + 100, theirs.Account.NormelorBalance);
                var theirSeat = table.PlayerManagers.First(x => x.AccountId == theirs.Account.AccountID);
                // Seated after me, the other player shows in the next seat.
                Assert.Equal(1, table.PlayerManagers.IndexOf(theirSeat));
                var theirCoin = theirSeat.transform.FindChild("BasicPlayer/BGInfo/TxtCoin").GetComponent<Text>();
                // The result notice appears once the reveal plays. The coin labels are checked
                // after it, in NumberGroup format.
                Assert.True(Host.RunUntil(() => table.NotifyMessage.TxtMessage.text == "KẾT QUẢ"));
                Assert.Equal(Utils.NumberGroup(shown - 100), coin.text);
                Assert.Equal(Utils.NumberGroup(theirShown + 100), theirCoin.text);
                var hand = seat.transform.FindChild("MauBinhHandCard");
                // Chi1/Card is the hand's first slot and Chi3/Card (12) its last, per the layout
                // registered in the static constructor.
                Assert.Same(table.CardSprites[swapped[0]], hand.FindChild("Chi1/Card").GetComponent<Image>().sprite);
                Assert.Same(table.CardSprites[swapped[12]], hand.FindChild("Chi3/Card (12)").GetComponent<Image>().sprite);
                // Nothing written to p.Errors during the round may contain an exception.
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void OnlyWholeHandWinsGetTheirNameShown()
        {
            using (new Portal())
            {
                var table = new GameObject("MauBinh").AddComponent<MauBinhNewManager>();
                // Sanh maps to an empty string, so no name is shown for it, while LucPheBon gets
                // its name.
                Assert.Equal(string.Empty, table.ConvertMaubinhType(ResultType.Sanh));
                Assert.Equal("Lục Phé Bôn", table.ConvertMaubinhType(ResultType.LucPheBon));
            }
        }
    }
}
