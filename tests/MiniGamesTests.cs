/*
 * Tests the mini games (Sicbo, Roulette, Sodo, the HiLo and MiniPoker event boards, and the TaiXiu
 * chat) against the Portal's server. Make and Wire build a component's scene by reflection: each
 * null public field of an object, Transform or component type gets a child object, recursing into
 * the game's own components. The tests then add only the lists, sprites and links that reflection
 * cannot supply. Results are scripted by enqueuing dice faces or slots on p.Server.NextRolls
 * before the request that consumes them. Each test pumps Host.Run or Host.RunUntil so that
 * callbacks set the values being checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.MiniGame.MiniPoker.Event;
using Assets.Scripts.Model.Roulette;
using Assets.Scripts.Model.Sicbo;
using Assets.Scripts.Model.SoDo;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MiniGamesTests
    {
        /// <summary>
        /// A component as a scene holds it, under an inactive root: each empty public field of a scene type gets
        /// an object of its own (with a RectTransform), and the game's own components are wired the same way.
        /// </summary>
        static T Make<T>(GameObject parent = null, int depth = 2) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            // A root stays inactive, so Unity defers the component's Awake and OnEnable until the
            // test activates it, after Wire and the test have filled its fields. A child given a
            // parent takes on that parent's inactivity.
            go.SetActive(parent != null);
            if (parent != null) go.transform.SetParent(parent.transform);
            var component = go.AddComponent<T>();
            Wire(component, depth);
            return component;
        }

        /// <summary>
        /// Fills only fields that are still null, so anything a test assigned before calling Wire
        /// is kept. Make's default depth of 2 fills three levels: the component's fields, their
        /// fields, and the fields of those.
        /// </summary>
        static void Wire(Component c, int depth)
        {
            foreach (var field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
            {
                var child = new GameObject(field.Name);
                child.transform.SetParent(c.transform);
                child.AddComponent<RectTransform>();
                if (field.FieldType == typeof(GameObject))
                    field.SetValue(c, child);
                else if (field.FieldType == typeof(Transform))
                    field.SetValue(c, child.transform);
                else if (typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    // A component already on the child is reused, such as the RectTransform added
                    // just above when the field is a RectTransform, since a second one cannot be
                    // added.
                    var added = child.GetComponent(field.FieldType) ?? child.AddComponent(field.FieldType);
                    field.SetValue(c, added);
                    // Each Button gets an Image on its own child object as its target graphic.
                    if (added is Button button) button.targetGraphic = child.AddComponent<Image>();
                    // Recursion stops at depth 0 and at types outside GameManager's assembly, so
                    // Unity's own components such as Text or Button are not walked.
                    if (depth > 0 && field.FieldType.Assembly == typeof(GameManager).Assembly) Wire(added, depth - 1);
                }
            }
        }

        /// <summary>
        /// Returns the text of the game's shared message popup, where the Sodo tests read the win
        /// or loss notice.
        /// </summary>
        static string Message()
        {
            return GameManager.Instance.Message.TxtMessage.text;
        }

        [Fact]
        public void SicboBetIsSettledOnTheRolledDiceAndListedInTheHistory()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                var connector = GameManager.Instance.Connector;
                // Three faces make one Sicbo roll, queued before the bet that consumes them.
                foreach (var face in new[] { 2, 2, 5 }) p.Server.NextRolls.Enqueue(face);
                SicboBetResponse bet = null;
                // The bet string lists gate,amount pairs, each ended by a semicolon: four gates at
                // 1000 each, so 4000 is staked.
                connector.Sicbo_SetBet_GetAPI("2,1000;14,1000;33,1000;49,1000;", r => bet = r, null);
                Assert.True(Host.RunUntil(() => bet != null));
                Assert.Equal("2,2,5", bet.diceData);
                // locationData lists gates for the roll 2, 2, 5, including 5 and 23, which were
                // not bet on.
                Assert.Equal("2,5,14,23,33,49", bet.locationData);
                Assert.Equal(3000 + 7000 + 8000 + 2000, bet.totalPrizeValue);
                // The 50000 starting balance, less 4000 staked, plus the 20000 prize, gives 66000.
                Assert.Equal(50000 - 4000 + 20000, bet.balance);

                SicboGameHistoryModel history = null;
                List<SicboHistoryAccountResponse> last = null;
                connector.Sicbo_GetAccountGameHistory_GetAPI(1, r => history = r, null);
                connector.Sicbo_GetGameHistory_GetAPI(10, r => last = r, null);
                Assert.True(Host.RunUntil(() => history != null && last != null));
                Assert.Equal(1, history.totalCount);
                // The history keeps the bet string without its trailing semicolon.
                Assert.Equal("2,1000;14,1000;33,1000;49,1000", history.list[0].bettingData);
                // sumDice is 2 + 2 + 5.
                Assert.Equal(9, last[0].sumDice);
            }
        }

        [Fact]
        public void SicboAndRouletteRefuseABetWithNoGateOrNoSession()
        {
            using (var p = new Portal())
            {
                var connector = GameManager.Instance.Connector;
                var codes = new List<int>();
                // Before login the server answers -999, the first code in the list below.
                connector.Sicbo_SetBet_GetAPI("1,1000;", r => codes.Add(r.responseStatus), null);
                Assert.True(Host.RunUntil(() => codes.Count == 1));
                p.Login("player1", "123456");
                // After login, an empty Sicbo gate list and a Roulette string holding a bare
                // semicolon both get -10001. Both codes are equal, so the order they return in
                // does not matter.
                connector.Sicbo_SetBet_GetAPI(string.Empty, r => codes.Add(r.responseStatus), null);
                connector.Roulette_Setbet_Post(";", r => codes.Add(r.responseStatus), null);
                Assert.True(Host.RunUntil(() => codes.Count == 3));
                Assert.Equal(new[] { -999, -10001, -10001 }, codes);
                // No refused bet touched the balance.
                Assert.Equal(50000, p.Server.BalanceOf("player1"));
            }
        }

        [Fact]
        public void SicboHistoryPagesByTenAndDetailsAJackpotRound()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                // The first bet's round takes 3, 3, 3.
                foreach (var roll in new[] { 3, 3, 3, 1 }) p.Server.NextRolls.Enqueue(roll);
                for (int i = 0; i < 11; i++)
                {
                    SicboBetResponse bet = null;
                    // Eleven rounds: the first stakes 30000 on gate 44 and the rest 1000 on gate
                    // 1, so the history spans two pages of ten.
                    GameManager.Instance.Connector.Sicbo_SetBet_GetAPI(i == 0 ? "44,30000" : "1,1000", r => bet = r, null);
                    Assert.True(Host.RunUntil(() => bet != null));
                }
                var history = Make<SicboHistory>();
                var detail = history.panelDetailHistory.AddComponent<SicboDetailHistory>();
                // The detail shares the history's two panels, set before Wire runs so that Wire
                // leaves them alone. Showing the detail then toggles the same objects checked
                // below.
                detail.panelHistory = history.panelHistory;
                detail.panelDetailHistory = history.panelDetailHistory;
                Wire(detail, 1);
                // Nine detail rows sit under the detail panel; a round fills only the rows it
                // needs.
                for (int i = 0; i < 9; i++) detail.lsDetailLine.Add(Make<SicboDetailHistoryLine>(detail.gameObject));
                for (int i = 0; i < 10; i++)
                {
                    var line = new GameObject("Line" + i).AddComponent<SicboHistoryLine>();
                    line.transform.SetParent(history.transform);
                    // Each line points back to the history and its detail panel. These are set
                    // before Wire, so Wire at depth 0 fills only the line's own text and button
                    // fields.
                    line.panelHistory = history;
                    line.panelDetailHistory = history.panelDetailHistory;
                    Wire(line, 0);
                    history.lsline.Add(line);
                }
                // Activating the root runs the deferred start-up of every component under it,
                // which loads the first page.
                history.gameObject.SetActive(true);
                Assert.True(Host.RunUntil(() => history.pagemanager.TotalPage == 2 && history.lsline[9].gameObject.activeSelf));

                history.pagemanager.btnSecond.onClick.Invoke();
                Assert.True(Host.RunUntil(() => !history.lsline[1].gameObject.activeSelf));
                Assert.Equal("3,3,3", history.lsline[0].txtResult.text);
                history.lsline[0].btnShowDetail.onClick.Invoke();
                Assert.True(history.panelDetailHistory.activeSelf && !history.panelHistory.activeSelf);
                // The jackpot round's first detail row pays 30000 at 181 times, 5430000, grouped
                // by NumberGroup.
                Assert.Equal(Utils.NumberGroup(30000 * 181), detail.lsDetailLine[0].txtGetPrize.text);
                Assert.Equal(Utils.NumberGroup(100000000 + 300), detail.lsDetailLine[1].txtGetPrize.text);
                // Only two rows were used, so the third is hidden.
                Assert.False(detail.lsDetailLine[2].gameObject.activeSelf);
            }
        }

        [Fact]
        public void RouletteBetPaysTheGatesHoldingTheSlotAtTheTablesRate()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                var gates = new GameObject("Roulette").AddComponent<RouletteConfigBetGate>().Init();
                // The gate whose group is slot 37 alone, and the gate named Đỏ, whose history
                // multiple below is 0.
                var zero = gates.Find(g => g.groups.SequenceEqual(new[] { 37 }));
                var red = gates.Find(g => g.name == "Đỏ");
                p.Server.NextRolls.Enqueue(37);
                RouletteBetResponseModel bet = null;
                // One bet of 1000 on each gate, so 2000 is staked.
                GameManager.Instance.Connector.Roulette_Setbet_Post(zero.id + ",1000;" + red.id + ",1000;", r => bet = r, null);
                Assert.True(Host.RunUntil(() => bet != null));
                Assert.Equal(37, bet.slotID);
                // The prize counts the gate's multiplier plus the stake itself, which the balance
                // below puts at 36000.
                Assert.Equal((zero.multi + 1) * 1000, bet.totalPrizeValue);
                // 50000 − 2000 + 36000 = 84000.
                Assert.Equal(50000 - 2000 + 36000, bet.balance);

                RouletteAccountHistoryModel history = null;
                GameManager.Instance.Connector.Roulette_GetAccountHistory(1, r => history = r, null);
                Assert.True(Host.RunUntil(() => history != null));
                // The history records 36 as the multiple for the paying gate and 0 for the gate
                // that missed.
                Assert.Equal(36, history.list[0].locationList.Find(l => l.locationID == zero.id).multiple);
                Assert.Equal(0, history.list[0].locationList.Find(l => l.locationID == red.id).multiple);
            }
        }

        /// <summary>
        /// Builds the Sodo screen. Make wires the manager, then the test adds what Wire cannot: the
        /// fill component on the dump-cart image, three SodoXe entries under moveXeManager, and 48
        /// number sprites. The screen is then activated and the host runs two steps before
        /// returning.
        /// </summary>
        static SodoManager SodoScene()
        {
            var sodo = Make<SodoManager>();
            sodo.betManager.imgDumpCart.gameObject.AddComponent<IncreaseFillAmout>();
            for (int i = 0; i < 3; i++) sodo.moveXeManager.lsXe.Add(Make<SodoXeManager>(sodo.moveXeManager.gameObject));
            for (int i = 0; i < 48; i++) sodo.lsSpriteNumber.Add(new Sprite());
            sodo.gameObject.SetActive(true);
            Host.Run(2);
            return sodo;
        }

        [Fact]
        public void SodoStepStartsPicksAGateAndFinishesWithThePrize()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                var sodo = SodoScene();
                var bet = sodo.betManager;
                Assert.True(bet.btnStart.gameObject.activeSelf);

                // Each Sodo step takes one queued roll.
                p.Server.NextRolls.Enqueue(10);
                bet.btnStart.onClick.Invoke();
                Assert.True(Host.RunUntil(() => bet.btnBetUp.interactable));
                // Starting costs 1000, and the first step offers 1200, shown grouped as 1.200.
                Assert.Equal("1.200", bet.txtValueBetUp.text);
                Assert.False(bet.btnFinish.interactable);
                Assert.Equal(49000, GameManager.Instance.AccountInfo.NormelorBalance);

                // onClick.Invoke calls the listeners even while the button is not interactable.
                // This checks that finishing on the first step leaves the step open: BetUp stays
                // on and Finish stays off.
                bet.btnFinish.onClick.Invoke();
                Assert.True(Host.RunUntil(() => bet.btnBetUp.interactable));
                Assert.False(bet.btnFinish.interactable);

                // A second step with roll 20 unlocks Finish and 50_50, and the number bar fills
                // one part in 24.
                p.Server.NextRolls.Enqueue(20);
                bet.btnBetUp.onClick.Invoke();
                Assert.True(Host.RunUntil(() => bet.btnFinish.interactable));
                Assert.True(bet.btn50_50.interactable);
                Assert.Equal(1 / 24f, sodo.numbersData.imgNumbers.fillAmount);

                bet.btnFinish.onClick.Invoke();
                Assert.True(Host.RunUntil(() => bet.btnStart.gameObject.activeSelf));
                // 49000 after paying to start, plus the 1200 prize, gives 50200 on both the client
                // and the server.
                Assert.Equal(50200, GameManager.Instance.AccountInfo.NormelorBalance);
                Assert.Equal(50200, p.Server.BalanceOf("player1"));
                Assert.Contains("1.200", Message());
            }
        }

        [Fact]
        public void SodoPickThatMissesEndsTheGame()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                var bet = SodoScene().betManager;
                p.Server.NextRolls.Enqueue(10);
                bet.btnStart.onClick.Invoke();
                Assert.True(Host.RunUntil(() => bet.btnBetUp.interactable));
                // A roll of 5 on the next step misses: the game ends, BetUp is locked and the 1000
                // paid to start is lost.
                p.Server.NextRolls.Enqueue(5);
                bet.btnBetUp.onClick.Invoke();
                Assert.True(Host.RunUntil(() => bet.btnStart.gameObject.activeSelf));
                Assert.False(bet.btnBetUp.interactable);
                Assert.Contains("thua", Message());
                Assert.Equal(49000, GameManager.Instance.AccountInfo.NormelorBalance);
            }
        }

        [Fact]
        public void SodoGatesFollowTheirRatesAndTheStepRules()
        {
            using (var p = new Portal())
            {
                var bet = SodoScene().betManager;
                var gates = new List<SodoLocation> { new SodoLocation { locationID = 1, rate = 1.25 }, new SodoLocation { locationID = 3, rate = 0 } };
                // 1000 × 1.25 = 1250, shown as 1.250.
                bet.UpdateBetGate(gates, 1000, 1, 0, 4);
                Assert.Equal("1.250", bet.txtValueBetUp.text);
                Assert.False(bet.btnBetRed.interactable);
                // With these step arguments Finish, 50_50 and DumpCart are all locked; the second
                // call's arguments unlock all three.
                Assert.False(bet.btnFinish.interactable || bet.btn50_50.interactable || bet.btnDumpCart.interactable);
                bet.UpdateBetGate(gates, 1000, 2, 1, 5);
                Assert.True(bet.btnFinish.interactable && bet.btn50_50.interactable && bet.btnDumpCart.interactable);
            }
        }

        [Fact]
        public void SodoTrialPlaysOnItsOwnBalance()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                var sodo = SodoScene();
                // Passing false switches to trial play, which shows the trial start button.
                sodo.ChangeKindPlay(false);
                Assert.True(sodo.betManager.btnStartTrial.gameObject.activeSelf);
                sodo.betManager.btnStartTrial.onClick.Invoke();
                Assert.True(Host.RunUntil(() => sodo.betManager.btnBetRed.interactable || sodo.betManager.btnBetGreen.interactable));
                // The trial start draws its stake from the trial balance of 100000000, while the
                // server account stays at 50000.
                Assert.Equal(100000000 - sodo.trialManager.betValue, sodo.trialManager.balance);
                Assert.Equal(Utils.NumberGroup(sodo.trialManager.balance), sodo.txtBalance.GetComponent<Text>().text);
                Assert.Equal(50000, p.Server.BalanceOf("player1"));
            }
        }

        [Fact]
        public void HiLoEventBoardShowsTheChosenDayOrTheTotal()
        {
            using (var p = new Portal())
            {
                // Ten in the morning keeps each win inside its own calendar day.
                var today = DateTime.Today.AddHours(10);
                p.Server.HiLoWins.Add(new HiLoWin { Nickname = "a", CardWinData = "A♠", PrizeValue = 500, FinishedTime = today });
                p.Server.HiLoWins.Add(new HiLoWin { Nickname = "b", CardWinData = "K♥", PrizeValue = 900, FinishedTime = today.AddDays(-1) });
                var board = Make<HiloBXHEvent>();
                // The row sample only needs its own fields, so Wire runs at depth 0.
                Wire(board.lineDaySample.AddComponent<TopEventHiLoLine>(), 0);
                board.gameObject.SetActive(true);
                // Account names of the rows currently under the board's content.
                Func<string[]> names = () => board.contentBXH.GetComponentsInChildren<TopEventHiLoLine>().Select(l => l.txtAccount.text).ToArray();

                // The board opens on today, showing only a.
                Assert.True(Host.RunUntil(() => names().Length == 1));
                Assert.Equal("a", names()[0]);
                board.calendar.ChooseDay(today.AddDays(-1).Day, today.AddDays(-1).Month, today.AddDays(-1).Year);
                Assert.True(Host.RunUntil(() => names().SequenceEqual(new[] { "b" })));
                Assert.Equal("900", board.contentBXH.GetComponentInChildren<TopEventHiLoLine>().txtWinValue.text);
                board.calendar.ChooseDay(today.Day, today.Month, today.Year);
                Assert.True(Host.RunUntil(() => names().SequenceEqual(new[] { "a" })));
                // The total tab lists both days' winners and swaps which reward panel is shown.
                board.btntotal.onClick.Invoke();
                Assert.True(Host.RunUntil(() => names().SequenceEqual(new[] { "b", "a" })));
                Assert.True(board.typeReward2.activeSelf && !board.typeReward1.activeSelf);
            }
        }

        [Fact]
        public void MiniPokerEventTabsLoadTheDaysTickets()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                var day = DateTime.Today;
                // player1 holds two tickets, one of them with a prize, and player2 holds one; all
                // are dated today.
                p.Server.MiniPokerTickets.Add(new MiniPokerTicket { Nickname = "player1", Date = day, TicketName = "AKQJ10", SpinId = 7, PrizeId = 1, PrizeValue = 1000000 });
                p.Server.MiniPokerTickets.Add(new MiniPokerTicket { Nickname = "player1", Date = day, TicketName = "2345", SpinId = 9 });
                p.Server.MiniPokerTickets.Add(new MiniPokerTicket { Nickname = "player2", Date = day, TicketName = "9999", SpinId = 3 });
                var events = Make<MiniPokerEventManager>();
                // The entry lists are assigned outright, since Wire fills only object, Transform
                // and component fields.
                events.GoldenTicketEntries = new List<GoldenTicketEntry> { Make<GoldenTicketEntry>(events.gameObject) };
                events.EventSieuCayEntries = new List<EventSieuCayEntry> { Make<EventSieuCayEntry>(events.gameObject), Make<EventSieuCayEntry>(events.gameObject) };
                events.gameObject.SetActive(true);

                // The golden-ticket tab opens first, with its own button locked as the current
                // tab.
                Assert.True(Host.RunUntil(() => events.TxtSpecialPrize.text == "AKQJ10" && events.GoldenTicketEntries[0].TxtAccount.text == "player1"));
                Assert.False(events.BtnGodenTicket.interactable);

                events.BtnSieucay.onClick.Invoke();
                Assert.True(Host.RunUntil(() => events.EventSieuCayEntries[1].TxtAccount.text == "player2"));
                // The first Sieu Cay row shows 2, player1's ticket count, with player2 on the
                // second row.
                Assert.Equal("2", events.EventSieuCayEntries[0].TxtTicket.text);
                Assert.True(events.PanelSieuCay.activeSelf && !events.PanelGodenTicket.activeSelf);

                events.BtnMyTicket.onClick.Invoke();
                // My tickets joins player1's ticket names, each followed by a semicolon and a
                // space; only the prized ticket appears in the prize line.
                Assert.True(Host.RunUntil(() => events.TxtMyTicket.text == "AKQJ10; 2345; "));
                Assert.Equal("AKQJ10; ", events.TxtMyPrizeTicket.text);

                events.calendar.ChooseDay(day.AddDays(-1).Day, day.AddDays(-1).Month, day.AddDays(-1).Year);
                // No tickets are dated the day before, so the list is empty, and the day label
                // uses MM/dd/yyyy.
                Assert.True(Host.RunUntil(() => events.TxtMyTicket.text == string.Empty));
                Assert.Equal(day.AddDays(-1).ToString("MM/dd/yyyy"), events.TxtDay.text);
            }
        }

        [Fact]
        public void SicboRealBetSettlesAndTheTrialKeepsItsOwnBalance()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                Make<QuickLinkLoader>().gameObject.SetActive(true); new GameObject("Canvas").AddComponent<Canvas>();
                var s = Make<SicBoManager>();
                // Six dice faces and six dot sprites.
                for (int i = 0; i < 6; i++) { s.lsSpriteDice.Add(new Sprite()); s.effectManagaer.lsDot.Add(new Sprite()); }
                s.effectManagaer.gameObject.AddComponent<Animator>(); s.effectManagaer.gameObject.AddComponent<AnimationControl>();
                foreach (var id in new[] { 2, 14, 33, 49 })
                {
                    var g = Make<SicboBetGateElement>(s.betManager.gameObject);
                    // Each gate gets a Button, its id, ten chip objects in each of its four chip
                    // lists, and a 1000000 cap.
                    g.gameObject.AddComponent<Button>(); g.GateID = id; foreach (var l in new[]{g.chipManager.lsChip1K,g.chipManager.lsChip10K,g.chipManager.lsChip100K,g.chipManager.lsChip1M}) for (int k=0;k<10;k++) l.Add(new GameObject("c")); g.MaxBetValue = 1000000;
                    s.betManager.lsBetGate.Add(g);
                }
                s.isReal.isOn = true;
                s.gameObject.SetActive(true);
                Host.Run(5);
                // Betting 1000 on each of gates 2, 14, 33 and 49 repeats the direct API bet, so
                // the roll 2, 2, 5 ends at the same 66000.
                s.BetValue = 1000;
                foreach (var g in s.betManager.lsBetGate) g.ButtonBet.onClick.Invoke();
                foreach (var face in new[] { 2, 2, 5 }) p.Server.NextRolls.Enqueue(face);
                s.betManager.btnPlay.onClick.Invoke();
                // The result text shows the dice sum, 9.
                Assert.True(Host.RunUntil(() => s.effectManagaer.txtResult.text == "9"));
                Assert.Equal(66000, GameManager.Instance.AccountInfo.NormelorBalance);
                s.isReal.isOn = false;
                Host.Run(2);
                // Switching to trial leaves the trial balance at 100000000.
                Assert.Equal(100000000, s.trialManager.balance);
            }
        }

        [Fact]
        public void RouletteRealBetSettlesAndTheTrialPaysItsTable()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                Make<QuickLinkLoader>().gameObject.SetActive(true); new GameObject("Canvas").AddComponent<Canvas>();
                var go = new GameObject("R"); go.SetActive(false);
                // RouletteConfigBetGate sits on the manager's own object and is added before Wire
                // runs.
                go.AddComponent<RouletteConfigBetGate>();
                var s = go.AddComponent<RouletteManager>(); Wire(s, 2);
                for (int i = 0; i < 3; i++) s.spinManager.lsSpriteResult.Add(new Sprite());
                foreach (var id in new[] { 37, 48 })
                {
                    var g = Make<RouletteBetGateElement>(s.betManager.gameObject);
                    g.gameObject.AddComponent<Button>(); g.GateID = id; g.betManager = s.betManager;
                    for (int k = 0; k < 7; k++) g.lsSpriteChip.Add(new Sprite());
                    s.betManager.lsGate.Add(g);
                }
                s.isReal.isOn = true;
                go.SetActive(true);
                Host.Run(5);
                foreach (var g in s.betManager.lsGate) g.ButtonBet.onClick.Invoke();
                Host.Run(20);
                p.Server.NextRolls.Enqueue(37);
                s.betManager.btnPlay.onClick.Invoke();
                // Slot 37 is shown as 0.
                Assert.True(Host.RunUntil(() => s.spinManager.txtResult.text == "0", 30));
                // This is the same 84000 as the direct Roulette bet above: two 1000 stakes, with
                // the single-slot gate paying 36000.
                Assert.Equal(84000, GameManager.Instance.AccountInfo.NormelorBalance);
                s.isReal.isOn = false;
                Host.Run(2);
                // The Roulette trial balance starts at 200000000, unlike Sicbo's 100000000.
                Assert.Equal(200000000, s.trialManager.balance);
                // The trial's BetEvent is called directly with one 1000 bet on gate 48, and its
                // result totals 2000.
                var res = s.trialManager.BetEvent(new List<RouletteBetManager.DataLastBet> { new RouletteBetManager.DataLastBet(48, 1000) }, 1000, 1);
                Assert.Equal(2000, res.totalPrizeValue);
            }
        }

        [Fact]
        public void TaiXiuChatJoinsItsChannelAndShowsTheLineSent()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                // The chat hub must be initialised before the panel opens.
                Assert.True(Host.RunUntil(() => GameManager.Instance.ChatHub.IsInit));
                var panel = Make<TaiXiuManager>();
                var chat = panel.chatManager;
                // InputField.placeholder is a property, not a field, so Wire does not reach it and
                // the test assigns a Text.
                chat.inputChatMessage.placeholder = chat.inputChatMessage.gameObject.AddComponent<Text>();
                panel.gameObject.SetActive(true);
                Assert.True(Host.RunUntil(() => chat.inputChatMessage.interactable));

                chat.inputChatMessage.text = "xin chao";
                chat.btnSendChat.onClick.Invoke();
                Assert.True(Host.RunUntil(() => chat.textchat.text.Contains("xin chao")));
                // Sending the line clears the input.
                Assert.Equal(string.Empty, chat.inputChatMessage.text);
            }
        }

        [Fact]
        public void MiniPokerEventChartShowsOnlyTheChosenDaysPlayers()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                var day = DateTime.Today;
                foreach (var name in new[] { "player1", "player2", "player3" })
                    p.Server.MiniPokerTickets.Add(new MiniPokerTicket { Nickname = name, Date = day, TicketName = "2345", SpinId = 5 });
                p.Server.MiniPokerTickets.Add(new MiniPokerTicket { Nickname = "player2", Date = day.AddDays(-1), TicketName = "9999", SpinId = 3 });
                var events = Make<MiniPokerEventManager>();
                events.GoldenTicketEntries = new List<GoldenTicketEntry> { Make<GoldenTicketEntry>(events.gameObject) };
                events.EventSieuCayEntries = new List<EventSieuCayEntry> { Make<EventSieuCayEntry>(events.gameObject), Make<EventSieuCayEntry>(events.gameObject) };
                events.gameObject.SetActive(true);
                // Host.Run(2) lets the board's first load finish before the tab switch.
                Host.Run(2);

                // Three players on two rows: the rows hold the first two.
                events.BtnSieucay.onClick.Invoke();
                Assert.True(Host.RunUntil(() => events.EventSieuCayEntries[1].TxtStt.text == "2"));
                // The day before had one player: the second row is emptied.
                events.calendar.ChooseDay(day.AddDays(-1).Day, day.AddDays(-1).Month, day.AddDays(-1).Year);
                Assert.True(Host.RunUntil(() => events.EventSieuCayEntries[0].TxtAccount.text == "player2"));
                Assert.Equal(string.Empty, events.EventSieuCayEntries[1].TxtAccount.text);
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void SicboAutoPlayWaitsForTheRoundToEndAndBetsOnceAfterIt()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                Make<QuickLinkLoader>().gameObject.SetActive(true); new GameObject("Canvas").AddComponent<Canvas>();
                var s = Make<SicBoManager>();
                for (int i = 0; i < 6; i++) { s.lsSpriteDice.Add(new Sprite()); s.effectManagaer.lsDot.Add(new Sprite()); }
                s.effectManagaer.gameObject.AddComponent<Animator>().runtimeAnimatorController.animationClips = new[] { new AnimationClip { name = "Dice" }, new AnimationClip { name = "Idle" } };
                var dice = s.effectManagaer.gameObject.AddComponent<AnimationControl>();
                // The table's 50 gates, as the dice light the winning ones.
                for (int id = 1; id <= 50; id++)
                {
                    var g = Make<SicboBetGateElement>(s.betManager.gameObject);
                    g.gameObject.AddComponent<Button>(); g.GateID = id; foreach (var l in new[]{g.chipManager.lsChip1K,g.chipManager.lsChip10K,g.chipManager.lsChip100K,g.chipManager.lsChip1M}) for (int k=0;k<10;k++) l.Add(new GameObject("c")); g.MaxBetValue = 1000000;
                    s.betManager.lsBetGate.Add(g);
                }
                s.isReal.isOn = true;
                s.gameObject.SetActive(true);
                Host.Run(5);
                s.BetValue = 1000;
                // Gate ids run from 1 to 50, so gate id sits at index id - 1; the bets go on 2 and
                // 14.
                foreach (var id in new[] { 2, 14 }) s.betManager.lsBetGate[id - 1].ButtonBet.onClick.Invoke();
                foreach (var face in new[] { 2, 2, 5 }) p.Server.NextRolls.Enqueue(face);
                s.betManager.btnPlay.onClick.Invoke();
                Assert.True(Host.RunUntil(() => s.effectManagaer.txtResult.text == "9"));

                // Switched on and off while the dice roll: no second bet, and betting stays locked.
                s.isAutoPlay.isOn = true;
                // Even after 200 host steps with auto play on, there is still only one round.
                Host.Run(200);
                Assert.Single(p.Server.SicboRounds);
                s.isAutoPlay.isOn = false;
                Assert.False(s.betManager.btnPlay.interactable);

                // Switched on again, it bets the last round again once the dice have landed and the round ends,
                // once only, also when the idle animation played at the end finishes.
                s.isAutoPlay.isOn = true;
                // Calling OnFinish directly ends the dice animation at once, and the round's
                // result then hides.
                dice.OnFinish();
                Assert.True(Host.RunUntil(() => !s.effectManagaer.result.activeSelf));
                // The second OnFinish ends the idle animation; it must not start a third round.
                dice.OnFinish();
                Assert.True(Host.RunUntil(() => p.Server.SicboRounds.Count == 2));
                // 500 more steps leave the count at two.
                Host.Run(500);
                Assert.Equal(2, p.Server.SicboRounds.Count);
            }
        }
    }
}
