/*
 * Drives the poker tournament screens against the server held by Portal. The static constructor
 * tells SceneBuilder which children and components each built prefab needs, as "path:Component"
 * entries with "." for the object itself. Menu, Table and Finished build the menu, a started table
 * and a finished tournament record. Menu waits for the room list to fill. Table registers and
 * joins through the hub, then waits until the fake pre-start session gives way to the real one.
 * The tests then cover registration, leaderboards, history, paging, the bet slider, sorting,
 * profiles and the showdown.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Manager.Tournament.PokerTournament;
using Assets.Scripts.Manager.Tournament.PokerTournament.Lobby;
using Assets.Scripts.Model.Tournament.PokerTournament;
using BestHTTP.SignalR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PokerTourTests
    {
        static PokerTourTests()
        {
            // An entry without a colon, such as "RotationEff", is a bare child with no component
            // added.
            SceneBuilder.FieldPrefabs["PokerTourRoom"] = new[] { ".:Button", ".:PokerTourRoom" };
            // Five community card slots.
            SceneBuilder.ListCounts["ComCards"] = 5;
            // Both chip pools clone a prefab holding an Image and a chip.
            foreach (var pool in new[] { "PoolChipObj", "PoolChipPlayer" }) SceneBuilder.FieldPrefabs[pool] = new[] { ".:Image", ".:CardGameChip" };
            SceneBuilder.Prefabs[typeof(TourPokerManager)] = new[] { "TxtJackpot:TextNumberHelper" };
            SceneBuilder.Prefabs[typeof(PokerAchievementElement)] = new[] { ".:Button" };
            SceneBuilder.Prefabs[typeof(PokerLobbyRankingElement)] = new[] { ".:Button" };
            // Every child a seat manager reads: avatar, markers, chips, cards, timer, texts, chat
            // bubbles and the profile button.
            SceneBuilder.Prefabs[typeof(TourPokerPlayerManager)] = new[]
            {
                "BasicPlayer/Avatar:Image", "ImgLeaveRoom:Image", "ImgDealer:Image", "ImgDisconnect:Image", "CardDealer:Image", "BasicPlayer/BGInfo:Image",
                "RotationEff", "BasicPlayer/EmptyPlayer", "PlayerChip:CardGameChip", "PokerCards:TourPokerCardPlayer", "CardGameTimer:CardGameTimer",
                "PokerPlayerEffect:AnimationControl", "BasicPlayer/BGInfo/TxtUsername:Text", "BasicPlayer/BGInfo/TxtCoin:Text", "TxtCoinFly:Text",
                "PokerPlayerEffect/RaiseEffect/Text:Text", "ChatMessage:Image", "ChatEmotion:Image", "ChatMessage/Text:Text", "BtnProfile:Button"
            };
        }

        /// <summary>The poker tournament menu as the tournament lobby opens it, with the flash message QuickLinkLoader hands over.</summary>
        static PokerMenuManager Menu()
        {
            // Registration results appear in the flash message set on GameManager.
            GameManager.Instance.Message = SceneBuilder.Build<FlashMessageManager>();
            // The menu's room list is a pool that starts empty.
            SceneBuilder.ListCounts["ListRoom"] = 0;
            var menu = SceneBuilder.Build<PokerMenuManager>();
            // The zero count applies only to this build; removing it gives later builds their
            // default count again.
            SceneBuilder.ListCounts.Remove("ListRoom");
            // The room scroll gets a grid layout, and the tile template starts hidden.
            menu.ScrollRoom.gameObject.AddComponent<GridLayoutGroup>();
            menu.PokerTourRoom.SetActive(false);
            // The hidden detail panel is not a child of the template, so every tile cloned from it
            // keeps the same RoomDetail.
            var detail = SceneBuilder.Build<PokerTourRoomDetail>();
            detail.gameObject.SetActive(false);
            menu.PokerTourRoom.GetComponent<PokerTourRoom>().RoomDetail = detail;
            // The menu is ready once the server's rooms fill at least one pooled tile.
            Assert.True(Host.RunUntil(() => menu.ListRoom.Any(r => r.activeSelf)));
            return menu;
        }

        static List<PokerTourRoom> Tiles(PokerMenuManager menu)
        {
            // Only active pool entries are showing tiles; hidden ones are spares.
            return menu.ListRoom.Where(r => r.activeSelf).Select(r => r.GetComponent<PokerTourRoom>()).ToList();
        }

        [Fact]
        public void TournamentListShowsOngoingThenUpcomingByStart()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                var menu = Menu();
                // The default list holds only the ongoing tournament, status 0.
                var ongoing = p.Server.PokerTours.Single(t => t.Status == 0);
                Assert.Equal(new[] { ongoing.Id }, Tiles(menu).Select(t => t.TournamentId));

                menu.BtnCommingSoon.onClick.Invoke();
                // Coming soon lists the status -1 tournaments, soonest start first and lower fee
                // first on a tie.
                var upcoming = p.Server.PokerTours.Where(t => t.Status == -1).OrderBy(t => t.RemainTime).ThenBy(t => t.Fee).Select(t => t.Id);
                Assert.Equal(upcoming, Tiles(menu).Select(t => t.TournamentId));
                Assert.Equal("0", menu.TxtNumTour.text);
            }
        }

        [Fact]
        public void RegisteringFromTheDetailPaysTheFeeAndASecondTryIsRefused()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                var menu = Menu();
                menu.BtnCommingSoon.onClick.Invoke();
                var tile = Tiles(menu).First(t => t.RoomType == Assets.Scripts.Manager.Tournament.ETourType.Room4);
                // Clicking the tile opens the shared detail panel, and the hub must be connected
                // before registering.
                tile.GetComponent<Button>().onClick.Invoke();
                var detail = tile.RoomDetail;
                Assert.True(Host.RunUntil(() => detail.gameObject.activeSelf && GameManager.Instance.PokerTourHub.State == ConnectionStates.Connected));
                Assert.True(detail.BtnJoinGame.gameObject.activeSelf);

                // The first registration charges its 10000 fee: 50000 falls to 40000.
                detail.BtnRegister.onClick.Invoke();
                var tour = p.Server.PokerTours.Single(t => t.Id == tile.TournamentId);
                Assert.True(Host.RunUntil(() => tour.Entries.Count == 1));
                Assert.Equal(50000 - 10000, p.Server.AccountNamed("player1").NormelorBalance);

                // A second try shows the server's refusal text, sets no hub error and keeps the
                // entry count at 1.
                detail.BtnRegister.onClick.Invoke();
                Assert.True(Host.RunUntil(() => GameManager.Instance.Message.TxtMessage.text == "Bạn đã đăng ký giải đấu"));
                Assert.False(GameManager.Instance.PokerTourHub.TourHasError);
                Assert.Equal(1, tour.Entries.Values.Single());
            }
        }

        /// <summary>
        /// Registers player1 for a 10K tournament starting in a few seconds, joins its table as the lobby does, builds the table
        /// scene and waits for the start.
        /// </summary>
        static TourPokerManager Table(Portal p, out GameServer.PokerTour tour)
        {
            // A new tour starting in 4 seconds; started copies it because the lambdas below cannot
            // capture an out parameter.
            var started = tour = p.Server.AddPokerTour(4, 4);
            p.Login("player1", "123456");
            var hub = GameManager.Instance.PokerTourHub;
            hub.Init(Assets.Scripts.Manager.Tournament.ETourType.Room4, tour.Id);
            Assert.True(Host.RunUntil(() => hub.State == ConnectionStates.Connected));
            hub.PlayerRegister(tour.Id);
            Assert.True(Host.RunUntil(() => started.Entries.Count == 1));
            // After connecting and registering, FakeSession gives the hub a fake session for the
            // time left to the start.
            hub.FakeSession(tour.RemainTime, tour.Id);
            p.Scene.Menu.ChooseGame(GameManager.EGame.PokerTournament);

            // The popup manager gets three list entries, one per top-three name, and the table
            // nine seat managers.
            var canvas = SceneBuilder.CardTableOverlays();
            SceneBuilder.Build<PopupTourPokerManager>(parent: canvas, listCount: 3);
            var table = SceneBuilder.Build<TourPokerManager>(listCount: 9);
            Host.Run(2);
            // Two frames in, the table still shows the fake session; once the tour starts, the
            // real one replaces it and the call button appears.
            Assert.True(table.Session.IsFake);
            Assert.True(Host.RunUntil(() => !table.Session.IsFake && table.ButtonManager.BtnCall.gameObject.activeSelf));
            // Status 0 is ongoing, as in the menu test.
            Assert.Equal(0, started.Status);
            return table;
        }

        [Fact]
        public void TableSeatsThePlayerTakesTheBlindsAndSendsACall()
        {
            using (var p = new Portal())
            {
                var table = Table(p, out var tour);
                var me = p.Server.AccountNamed("player1");
                // Blinds of 50 and 100 make the pot 150; the player's 10000 stack is down 50, so
                // the player posted the small blind.
                Assert.Equal(150, table.Session.TempPot);
                // The player's cards match what the server dealt, compared by ordinal.
                Assert.Equal(p.Server.PokerCards[me], table.Session.Players.Single(x => x.AccountId == me.AccountID).Cards.Select(c => c.OrdinalValue));
                // Seat 1 beside the player's seat 0 sits in the last slot, counted the other way round.
                Assert.Equal(p.Server.AccountNamed("player2").AccountID, table.PlayerManagers[5].AccountId);
                Assert.Equal(10000 - 50, table.PlayerManagers[0].Chip);
                // Calling sends Bet 50 to match the big blind, leaving the server stack at 10000 -
                // 100 = 9900, which the seat then shows.
                table.ButtonManager.BtnCall.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.PokerCalls.Contains("Bet 50 3 " + tour.Id)));
                Assert.True(Host.RunUntil(() => tour.Stacks[me] == 10000 - 100 && table.PlayerManagers[0].Chip == tour.Stacks[me]));
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void TheTournamentsEndShowsTheTopThreeBoardWithTheStandings()
        {
            using (var p = new Portal())
            {
                Table(p, out var tour).ButtonManager.BtnFold.onClick.Invoke();
                var popup = BSingleton<PopupTourPokerManager>.Instance;
                // Both panels are hidden first, so the wait can only pass when the end of the tour
                // shows the board again.
                popup.PanelTop3.SetActive(false);
                popup.PanelEndGame.SetActive(false);
                Assert.True(Host.RunUntil(() => popup.PanelTop3.activeSelf));
                Assert.False(popup.PanelEndGame.activeSelf);
                Assert.Equal(1, tour.Status);
                // Only player1 entered, so the other two names are empty and the player's rank is
                // 1.
                Assert.Equal(new[] { "player1", string.Empty, string.Empty }, popup.TxtTop3Names.Select(t => t.text));
                Assert.Equal("1", popup.TxtMyRank.text);
            }
        }

        /// <summary>A tournament that ended an hour ago, with these players' final chips.</summary>
        static GameServer.PokerTour Finished(Portal p, params (string, long)[] stacks)
        {
            // Ended 3600 seconds ago and marked finished; each named player gets one entry and the
            // given chips.
            var finished = p.Server.AddPokerTour(3, -3600);
            finished.Status = 1;
            foreach (var (name, chips) in stacks)
            {
                finished.Entries[p.Server.AccountNamed(name)] = 1;
                finished.Stacks[p.Server.AccountNamed(name)] = chips;
            }
            return finished;
        }

        [Fact]
        public void DaysLeaderboardScoresTheDaysTournamentsAndARowOpensThePlayersTournaments()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                // player2 finishes with 26000 and player1 with 4000.
                var finished = Finished(p, ("player1", 4000L), ("player2", 26000L));
                var scene = new GameObject("PanelRanking");
                scene.SetActive(false);
                // Built under an inactive parent so the tab Images can be attached before the
                // board wakes.
                var board = SceneBuilder.Build<PokerLobbyRankingManager>(listCount: 11, parent: scene.transform);
                // Each tab button gets its own Image as its target graphic.
                foreach (var tab in new[] { board.BtnDay, board.BtnWeek, board.BtnMonth, board.BtnYears }) tab.image = tab.gameObject.AddComponent<Image>();
                scene.SetActive(true);
                Assert.True(Host.RunUntil(() => board.TxtCurrentPage.text == "1"));
                // The day board ranks by chips, highest first, and marks the signed-in player in
                // yellow.
                Assert.Equal(new[] { "player2", "<color=yellow>player1</color>" },
                    board.ListRankingElements.Where(e => e.gameObject.activeSelf).Select(e => e.TxtNickname.text));
                Assert.Equal("1", board.ListRankingElements[1].TxtScore.text);

                var mine = board.ListRankingElements[1];
                // Clicking a row loads that player's tournaments; the first detail row names the
                // finished tour.
                mine.GetComponent<Button>().onClick.Invoke();
                Assert.True(Host.RunUntil(() => mine.DetailManager.ListRankingDetail[0].TxtTourId.text.Contains(finished.Id.ToString())));
            }
        }

        [Fact]
        public void MyHistoryListsMyTournamentsAndAFinishedOneOpensItsResultBoard()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                var finished = Finished(p, ("player1", 4000L), ("player2", 26000L));
                // History pages hold ten; only the finished tour is listed, so next stays
                // disabled.
                var history = SceneBuilder.Build<PokerAchievementManager>(listCount: 10);
                Assert.True(Host.RunUntil(() => history.TxtCurrentPage.text == "1"));
                var row = history.ListRoomElement[0];
                Assert.Single(history.ListRoomElement, e => e.gameObject.activeSelf);
                Assert.Equal("#" + finished.Id, row.TxtTourId.text);
                // Rank 2 of the 2 entrants.
                Assert.Equal("2/2", row.TxtRank.text);
                Assert.False(history.BtnNext.interactable);

                row.GetComponent<Button>().onClick.Invoke();
                Assert.True(Host.RunUntil(() => row.RoomResult.gameObject.activeSelf && row.RoomResult.TxtClo2.text.Length > 0));
                // The result board puts one player per line ending in "\n\r", highest chips first,
                // with the signed-in player in yellow; chips use NumberGroup.
                Assert.Equal("player2\n\r<color=yellow>player1\n\r</color>", row.RoomResult.TxtClo2.text);
                Assert.Equal(Utils.NumberGroup(26000) + "\n\r" + Utils.NumberGroup(4000) + "\n\r", row.RoomResult.TxtClo6.text);
            }
        }

        [Fact]
        public void RegistrationRefusalsShowTheServersReasonAndOnlyAGoneTournamentFlagsAnError()
        {
            using (var p = new Portal())
            {
                p.Login("player2", "abc123");
                GameManager.Instance.Message = SceneBuilder.Build<FlashMessageManager>();
                var hub = GameManager.Instance.PokerTourHub;
                // Each case holds a tournament id, the server's expected message and whether the
                // hub's error flag is set; only the missing id 999 sets it.
                var refusals = new[]
                {
                    (p.Server.PokerTours.First(t => t.RoomID == 4).Id, "Tài khoản không đủ số dư", false),
                    (p.Server.PokerTours.Single(t => t.Status == 0).Id, "Hết thời gian đăng ký giải đấu", false),
                    (999L, "Giải đấu không tồn tại", true)
                };
                foreach (var (id, text, gone) in refusals)
                {
                    hub.Init(Assets.Scripts.Manager.Tournament.ETourType.Room4, id);
                    Assert.True(Host.RunUntil(() => hub.State == ConnectionStates.Connected));
                    hub.PlayerRegister(id);
                    Assert.True(Host.RunUntil(() => GameManager.Instance.Message.TxtMessage.text == text));
                    Assert.Equal(gone, hub.TourHasError);
                }
                // No refusal charged anything: player2's balance is still 1200.
                Assert.Equal(1200, p.Server.AccountNamed("player2").NormelorBalance);
            }
        }

        [Fact]
        public void VipPopupOffersARebuyAfterTheFirstEntryAndTheRebuyPaysAgain()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                // The only VIP tour; the first registration gives it one entry.
                var vip = p.Server.PokerTours.Single(t => t.Vip);
                var hub = GameManager.Instance.PokerTourHub;
                hub.Init(Assets.Scripts.Manager.Tournament.ETourType.Room4, vip.Id);
                Assert.True(Host.RunUntil(() => hub.State == ConnectionStates.Connected));
                hub.PlayerRegister(vip.Id);
                Assert.True(Host.RunUntil(() => vip.Entries.Count == 1));

                // The popup is built under an inactive parent so its tab Images exist before it
                // wakes, then hidden until the room info maps in.
                var scene = new GameObject("PanelVip");
                scene.SetActive(false);
                var popup = SceneBuilder.Build<PokerRoomVipDetail>(parent: scene.transform);
                foreach (var tab in new[] { popup.BtnInfo, popup.BtnParticipants, popup.BtnRule }) tab.image = tab.gameObject.AddComponent<Image>();
                popup.gameObject.SetActive(false);
                scene.SetActive(true);
                GameManager.Instance.Connector.GetPokerRoomVipDetail(vip.Id, popup.MappingRoomInfo);
                // After one entry the popup shows "1" remaining, and rebuy replaces join.
                Assert.True(Host.RunUntil(() => popup.TxtRemainEnter.text == "1"));
                Assert.True(popup.BtnRebuy.gameObject.activeSelf);
                Assert.False(popup.BtnJoinGame.gameObject.activeSelf);

                // The rebuy is a second paid entry: 50000 - 2 * 10000 = 30000.
                popup.BtnRebuy.onClick.Invoke();
                Assert.True(Host.RunUntil(() => vip.Entries.Values.Single() == 2));
                Assert.Equal(50000 - 2 * 10000, p.Server.AccountNamed("player1").NormelorBalance);
            }
        }

        [Fact]
        public void TheTournamentGridShowsEightAPageAndTheRestOnTheNext()
        {
            using (var p = new Portal())
            {
                // Eight more tours starting 600 to 607 seconds out push the list past one page of
                // eight.
                for (int i = 0; i < 8; i++) p.Server.AddPokerTour(4, 600 + i);
                var grid = SceneBuilder.Build<PokerGridRoomManager>(listCount: 8);
                Assert.True(Host.RunUntil(() => grid.TxtCurrentPage.text == "1"));
                Assert.All(grid.ListRoomElement, e => Assert.True(e.gameObject.activeSelf));
                Assert.True(grid.BtnNext.interactable);
                Assert.False(grid.BtnPre.interactable);

                grid.BtnNext.onClick.Invoke();
                Assert.Equal("2", grid.TxtCurrentPage.text);
                // Page 2 holds whatever lies beyond the first eight.
                Assert.Equal(p.Server.PokerTours.Count - 8, grid.ListRoomElement.Count(e => e.gameObject.activeSelf));
                Assert.False(grid.BtnNext.interactable);
                Assert.True(grid.BtnPre.interactable);
            }
        }

        [Fact]
        public void TheBetSliderSnapsToTwoMinBetsAndStopsAtItsBounds()
        {
            using (new Portal())
            {
                var bar = SceneBuilder.Build<TourPokerBettingManager>();
                Host.Run(2);
                // With the slider running from 200 to 1000, the marks are 200 and then 200 plus a
                // quarter, a half and three quarters of the 800 span.
                bar.Init(50, 200, 1000, 600, PokerActions.Raise);
                Assert.Equal(new[] { "200", "400", "600", "800" }, new[] { bar.TxtBetValue1, bar.TxtQMax, bar.TxtHMax, bar.Txt3QMax }.Select(t => t.text));
                // The expected values fit a step of 100, two min bets: 0.3 gives 200 + 240 = 440,
                // shown as 400; 0.33 gives 464, shown as 500; 1 gives the 1000 top.
                foreach (var (slider, shown) in new[] { (0.3f, 400L), (0.33f, 500L), (1f, 1000L) })
                {
                    bar.SdBetting.value = slider;
                    Assert.Equal(shown.NumberGroup(), bar.TxtBetValue1.text);
                }
            }
        }

        [Fact]
        public void StandingsSortByRankThenByTheLargerPrize()
        {
            var standings = new List<Ranking>
            {
                new Ranking { AccountID = 1, Rank = 2, PrizeValue = 500 },
                new Ranking { AccountID = 2, Rank = 1, PrizeValue = 100 },
                new Ranking { AccountID = 3, Rank = 2, PrizeValue = 900 }
            };
            // Rank ascending, then the larger prize first within a rank.
            standings.Sort();
            Assert.Equal(new[] { 2, 3, 1 }, standings.Select(r => r.AccountID));
        }

        [Fact]
        public void ProfileShowsTheWinRateAndFallsBackToTheFirstAvatar()
        {
            using (var p = new Portal())
            {
                var profile = SceneBuilder.Build<TourPokerProfileManager>();
                // 3 wins of 8 tours show as 37.5%; avatar 99 has no sprite, so the first one is
                // used.
                profile.ShowProfile(new PokerTournamentProfile { TotalTours = 8, WinnerTours = 3 }, new AccountModel { NickName = "player2", AvatarID = 99 });
                Assert.Equal("37.5%", profile.TxtWinRate.text);
                Assert.Same(GameManager.Instance.AvatarSprites[0], profile.ImgAvatar.sprite);
                // No tours show as 0%, and avatar 2 maps to AvatarSprites[2].
                profile.ShowProfile(new PokerTournamentProfile(), new AccountModel { AvatarID = 2 });
                Assert.Equal("0%", profile.TxtWinRate.text);
                Assert.Same(GameManager.Instance.AvatarSprites[2], profile.ImgAvatar.sprite);
            }
        }

        [Fact]
        public void TheShowdownShowsTheHandsRank()
        {
            using (var p = new Portal())
            {
                var table = Table(p, out _);
                var session = table.Session;
                // The session is edited locally into a showdown where every player holds one pair,
                // then each server connection pushes it back as ChangePhrase 5.
                session.Phrase = PokerPhrases.Showdown;
                session.CommunityCards = new[] { 1, 14, 27, 40, 50 }.Select(o => new Card(o)).ToList();
                session.ListWinnerIDs = new List<long>();
                foreach (var player in session.Players) player.BestHandInfo = new HandInfo { Name = FamilyName.OnePair };
                foreach (var c in p.Server.Connections.ToList()) c.Send("GameHub", "ChangePhrase", 5, session);
                // The rank effect must appear within the wait limit of 5.
                Assert.True(Host.RunUntil(() => table.RankEffect.activeSelf, 5));
                Assert.Equal("ĐÔI", table.TxtRank.text);
            }
        }

        [Fact]
        public void TheFinalTableCodeOutsideATableThrowsNothing()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                var hub = GameManager.Instance.PokerTourHub;
                hub.Init(Assets.Scripts.Manager.Tournament.ETourType.Room4, p.Server.PokerTours.First().Id);
                Assert.True(Host.RunUntil(() => hub.State == ConnectionStates.Connected));
                // Every connection gets an ErrorMessage while no table scene is built, and the log
                // must stay free of exceptions.
                foreach (var c in p.Server.Connections.ToList()) c.Send("GameHub", "ErrorMessage", new { c = -22009, p = new object[0] });
                Host.Run(5);
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }
    }
}
