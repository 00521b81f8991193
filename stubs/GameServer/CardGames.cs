// Stand-in for the game server's card-game hubs: tables per hub and bet, seats taken by PlayNow, the common
// card-game calls, a Ba Cay round and a Poker hand played from what the players send (Tala and Mau Binh in
// their own files), the Xi To and Lieng moves recorded and answered, and TLMN and Sam Loc seats (no game dealt
// there). It is not the real server: a plain dealer with its own deck.
using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP.SignalR;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class CardSeat
    {
        public Connection Connection;
        public Account Account;
        public int Position;
        /// <summary>The buy-in at the table; a seat joined without one (FromWallet) plays from the wallet.</summary>
        public long Chips;
        public bool FromWallet;
        public long BetInRound;
        public bool Playing;
        public bool Folded;
        public bool Acted;
        public bool LeaveRegistered;
        public Dictionary<long, int> BetsOffered = new Dictionary<long, int>();
        public List<int> Cards = new List<int>();
    }

    public class CardTable
    {
        public string Hub;
        public int MinBet;
        public int MoneyType;
        public long Id;
        public long LoopId;
        public bool Playing;
        public int Phase;
        public long Pot;
        public int Dealer;
        public long Turn;
        public List<int> Deck = new List<int>();
        public List<int> Community = new List<int>();
        public List<long> Winners = new List<long>();
        public readonly List<CardSeat> Seats = new List<CardSeat>();
    }

    public partial class Server
    {
        const int TurnSeconds = 15;
        public readonly List<CardTable> Tables = new List<CardTable>();
        /// <summary>Every card-hub call: the caller's user name, the hub, the method and its arguments.</summary>
        public readonly List<string[]> CardCalls = new List<string[]>();
        long nextTableId;

        static readonly string[] CardHubs = { "bacayhub", "baicaohub", "pokerHub", "xitoHub", "liengHub", "talaHub", "mauBinhHub", "tlmnHub", "samLocHub" };

        partial void AddCardGameRoutes()
        {
            foreach (var hub in CardHubs) AddHub(hub, (c, method, args) => CardCall(hub, c, method, args));
            routes["GetLeaderBoardUrl"] = r => accounts.Values.OrderByDescending(a => r["roomType"] == "1" ? a.NormelorBalance : a.CoinBalance).Take(10)
                .Select(a => new { Nickname = a.NickName, TotalMoneyWins = r["roomType"] == "1" ? a.NormelorBalance : a.CoinBalance, Avatar = a.AvatarID, VerifyTypeID = 0 }).ToList();
        }

        public CardTable TableOf(Account account) { return Tables.FirstOrDefault(t => t.Seats.Any(s => s.Account == account)); }

        object CardCall(string hub, Connection c, string method, JToken[] args)
        {
            var account = AccountOf(c);
            if (account == null) throw new Exception("Chưa đăng nhập");
            var table = TableOf(account);
            var seat = table == null ? null : table.Seats.First(s => s.Account == account);
            CardCalls.Add(new[] { account.UserName, hub, method }.Concat(args.Select(a => a.ToString())).ToArray());
            switch (method)
            {
                case "PingPong":
                case "EnterLobby":
                case "ExitLobby":
                    return null;
                case "PlayNow":
                    return PlayNow(hub, c, account, (int)args[0], (int)args[1], args.Length > 2 ? (long)args[2] : 0);
                case "BuyIn":
                    {
                        var chips = args.Length == 2 ? (long)args[0] : (long)args[2];
                        if (Balance(account, table.MoneyType) < chips) throw new Exception("Không đủ tiền");
                        Pay(account, table.MoneyType, -chips);
                        seat.Chips += chips;
                        c.Send(hub, "updateAccount", AccountJson(account), seat.Chips, chips);
                        return true;
                    }
                case "LeaveGame":
                    if (table.Playing && seat.Playing) { seat.LeaveRegistered = true; return true; }
                    Leave(table, seat, string.Empty);
                    return true;
                case "UnregisterLeaveRoom":
                    seat.LeaveRegistered = false;
                    return null;
                case "SendMessage":
                    foreach (var s in table.Seats) s.Connection.Send(hub, "recieveMessage", account.AccountID, account.NickName, (string)args[0]);
                    return null;
            }
            if (hub == "pokerHub") return PokerCall(table, seat, method, args);
            if (hub == "bacayhub" || hub == "baicaohub") return BaCayCall(table, seat, method, args);
            if (hub == "mauBinhHub") return MauBinhCall(table, seat, method, args);
            return hub == "talaHub" ? TalaCall(table, seat, method, args) : null;
        }

        static long Balance(Account a, int moneyType) { return moneyType == 1 ? a.NormelorBalance : a.CoinBalance; }
        static void Pay(Account a, int moneyType, long amount) { if (moneyType == 1) a.NormelorBalance += amount; else a.CoinBalance += amount; }
        /// <summary>What a seat may bet: its chips, or the wallet for a seat that plays from it.</summary>
        static long Money(CardTable t, CardSeat s) { return s.FromWallet ? Balance(s.Account, t.MoneyType) : s.Chips; }
        /// <summary>Money won (or lost, when negative) at the table: into the chips, or the wallet for a seat that plays from it.</summary>
        static void Win(CardTable t, CardSeat s, long amount) { if (s.FromWallet) Pay(s.Account, t.MoneyType, amount); else s.Chips += amount; }
        static object AccountJson(Account a) { return new { a.AccountID, a.UserName, a.NickName, a.AvatarID, a.NormelorBalance, a.CoinBalance }; }

        /// <summary>
        /// Seats the player at a table of that hub and bet with a free seat (a new table when none has one), with the buy-in
        /// the client sends taken from the wallet; without one the seat plays from the wallet.
        /// </summary>
        object PlayNow(string hub, Connection c, Account account, int minBet, int moneyType, long buyIn)
        {
            var old = TableOf(account);
            if (old != null) Leave(old, old.Seats.First(s => s.Account == account), string.Empty);
            int size = hub == "pokerHub" ? 6 : hub == "bacayhub" || hub == "baicaohub" ? 8 : 4;
            var table = Tables.FirstOrDefault(t => t.Hub == hub && t.MinBet == minBet && t.MoneyType == moneyType && t.Seats.Count < size);
            if (table == null) Tables.Add(table = new CardTable { Hub = hub, MinBet = minBet, MoneyType = moneyType, Id = ++nextTableId });
            Pay(account, moneyType, -buyIn);
            var seat = new CardSeat { Connection = c, Account = account, Chips = buyIn, FromWallet = buyIn <= 0, Position = Enumerable.Range(0, size).First(p => table.Seats.All(s => s.Position != p)) };
            table.Seats.Add(seat);
            foreach (var s in table.Seats.Where(s => s != seat)) s.Connection.Send(hub, "playerJoin", Player(table, seat, s));
            var timer = new { TotalTime = TurnSeconds, Time = 0 };
            c.Send(hub, "joinGame", Session(table, seat), timer);
            if (!table.Playing && table.Seats.Count >= 2)
            {
                if (hub == "pokerHub") StartPokerHand(table);
                else if (hub == "bacayhub" || hub == "baicaohub") StartBaCay(table);
                else if (hub == "talaHub") StartTala(table);
                else if (hub == "mauBinhHub") StartMauBinh(table);
            }
            return true;
        }

        void Leave(CardTable table, CardSeat seat, string reason)
        {
            table.Seats.Remove(seat);
            Pay(seat.Account, table.MoneyType, seat.Chips);
            seat.Connection.Send(table.Hub, "playerLeave", seat.Account.AccountID, reason);
            foreach (var s in table.Seats) s.Connection.Send(table.Hub, "playerLeave", seat.Account.AccountID, reason);
            if (table.Seats.Count == 0) Tables.Remove(table);
        }

        /// <summary>The table as one player sees it: the others' cards face down (-1).</summary>
        object Session(CardTable t, CardSeat viewer)
        {
            var players = new JObject();
            foreach (var s in t.Seats) players[s.Account.AccountID.ToString()] = JToken.FromObject(Player(t, s, viewer));
            var cards = (t.Hub == "pokerHub" ? t.Community : new List<int>()).Select(o => Card(o)).ToList();
            return new
            {
                SessionId = t.Id, CurrentGameLoopId = t.LoopId, Name = t.Id.ToString(), IsPlaying = t.Playing, OwnerId = t.Seats.Count > 0 ? t.Seats[t.Dealer % t.Seats.Count].Account.AccountID : 0,
                MoneyType = t.MoneyType, t.MinBet, MaxBet = t.MinBet * 10, CountPlayers = t.Seats.Count, CountActivePlayer = t.Seats.Count(s => s.Playing), ClientElapsed = TurnSeconds,
                Players = players,
                GameLoop = new { Phrase = t.Phase, TempPot = t.Pot, CommunityCards = cards, ListWinnerIDs = t.Winners, FedChickenLogs = new long[0], CurrentState = new { Account = t.Turn, Actions = new object[0] } }
            };
        }

        object Player(CardTable t, CardSeat s, CardSeat viewer)
        {
            var shown = s == viewer || t.Phase == 6 && !s.Folded;
            var cards = s.Cards.Select(o => shown ? Card(o) : Card(-1)).ToList();
            return new
            {
                AccountId = s.Account.AccountID, Account = AccountJson(s.Account), Status = s.Playing ? 1 : 2, s.Position, s.Chips, s.BetInRound,
                IsDealer = t.Seats.IndexOf(s) == t.Dealer % Math.Max(1, t.Seats.Count), IsFold = s.Folded, Cards = cards, Auto = 0, AutoList = new object[0],
                Hand = new { HandCards = cards }
            };
        }

        static object Card(int ordinal) { return new { OrdinalValue = ordinal, CardNumber = ordinal < 0 ? 0 : ordinal % 13 + 1, CardSuite = ordinal < 0 ? 0 : ordinal / 13 * 13, Visible = ordinal >= 0 }; }

        List<int> Shuffle()
        {
            var deck = Enumerable.Range(0, 52).ToList();
            for (int i = deck.Count - 1; i > 0; i--) { int j = random.Next(i + 1); var x = deck[i]; deck[i] = deck[j]; deck[j] = x; }
            return deck;
        }

        int Draw(CardTable t) { var c = t.Deck[0]; t.Deck.RemoveAt(0); return c; }

        // ---- Poker: phases 2 PreFlop .. 6 Showdown, 1 Waiting; the blinds are half the bet and the bet.

        void StartPokerHand(CardTable t)
        {
            t.Playing = true;
            t.LoopId++;
            t.Deck = Shuffle();
            t.Community.Clear();
            t.Winners.Clear();
            t.Pot = 0;
            t.Dealer = (t.Dealer + 1) % t.Seats.Count;
            foreach (var s in t.Seats)
            {
                s.Playing = true; s.Folded = false; s.BetInRound = 0; s.Acted = false;
                s.Cards = new List<int> { Draw(t), Draw(t) };
            }
            var small = t.Seats[(t.Dealer + 1) % t.Seats.Count];
            var big = t.Seats[(t.Dealer + 2) % t.Seats.Count];
            // The new hand (Waiting), then the blinds as the seats' first bets.
            t.Phase = 1;
            Broadcast(t, (s, session) => s.Connection.Send(t.Hub, "ChangePhrase", TurnSeconds, session));
            SendAction(t, small, 2, Put(small, t.MinBet / 2));
            SendAction(t, big, 2, Put(big, t.MinBet));
            t.Phase = 2;
            Broadcast(t, (s, session) => s.Connection.Send(t.Hub, "ChangePhrase", TurnSeconds, session));
            NextTurn(t, t.Seats.IndexOf(big));
        }

        static long Put(CardSeat s, long amount)
        {
            amount = Math.Min(amount, s.Chips);
            s.Chips -= amount;
            s.BetInRound += amount;
            return amount;
        }

        /// <summary>A seat's action as every seat sees it: the amount it put in now, its bet in the round and the pot.</summary>
        void SendAction(CardTable t, CardSeat seat, int action, long amount)
        {
            var pot = t.Pot + t.Seats.Sum(s => s.BetInRound);
            var detail = new { Action = action, Amount = amount, seat.BetInRound };
            foreach (var s in t.Seats) s.Connection.Send(t.Hub, "FinishActions", seat.Account.AccountID, detail, (int)pot, Player(t, seat, s));
        }

        void Broadcast(CardTable t, Action<CardSeat, object> send) { foreach (var s in t.Seats) send(s, Session(t, s)); }

        /// <summary>The turn passes to the next seat still in the hand, with what it may do.</summary>
        void NextTurn(CardTable t, int after)
        {
            var next = Enumerable.Range(1, t.Seats.Count).Select(i => t.Seats[(after + i) % t.Seats.Count]).First(s => s.Playing && !s.Folded);
            t.Turn = next.Account.AccountID;
            var high = t.Seats.Max(s => s.BetInRound);
            var toCall = high - next.BetInRound;
            var actions = new List<object> { new { Action = 5, Min = 0L, Max = 0L } };
            actions.Add(toCall == 0 ? new { Action = 1, Min = 0L, Max = 0L } : new { Action = 3, Min = Math.Min(toCall, next.Chips), Max = Math.Min(toCall, next.Chips) });
            if (next.Chips > toCall) actions.Add(new { Action = toCall == 0 ? 2 : 4, Min = Math.Min(toCall + t.MinBet, next.Chips), Max = next.Chips });
            var state = new { Account = t.Turn, Actions = actions };
            foreach (var s in t.Seats) s.Connection.Send(t.Hub, "StartActions", TurnSeconds, state);
        }

        object PokerCall(CardTable t, CardSeat seat, string method, JToken[] args)
        {
            if (method != "Bet") return null;
            if (!t.Playing || t.Turn != seat.Account.AccountID) throw new Exception("Chưa đến lượt");
            long amount = (long)args[0];
            int action = (int)args[1];
            var high = t.Seats.Max(s => s.BetInRound);
            long put = 0;
            if (action == 5) seat.Folded = true;
            else if (action == 1 || action == 3) put = Put(seat, high - seat.BetInRound);
            else if (action == 6) put = Put(seat, seat.Chips);
            else
            {
                if (amount < high - seat.BetInRound + t.MinBet && amount < seat.Chips) throw new Exception("Mức cược không hợp lệ");
                put = Put(seat, amount);
                foreach (var s in t.Seats) s.Acted = false;
            }
            seat.Acted = true;
            SendAction(t, seat, action, put);
            var live = t.Seats.Where(s => s.Playing && !s.Folded).ToList();
            if (live.Count == 1) { EndPokerHand(t, live); return true; }
            var top = t.Seats.Max(s => s.BetInRound);
            if (live.All(s => s.Acted && (s.BetInRound == top || s.Chips == 0))) NextPhase(t);
            else NextTurn(t, t.Seats.IndexOf(seat));
            return true;
        }

        void NextPhase(CardTable t)
        {
            t.Pot += t.Seats.Sum(s => s.BetInRound);
            foreach (var s in t.Seats) { s.BetInRound = 0; s.Acted = false; }
            t.Phase++;
            if (t.Phase == 3) for (int i = 0; i < 3; i++) t.Community.Add(Draw(t));
            if (t.Phase == 4 || t.Phase == 5) t.Community.Add(Draw(t));
            if (t.Phase == 6)
            {
                var live = t.Seats.Where(s => s.Playing && !s.Folded).ToList();
                var best = live.Max(s => HandValue(s.Cards.Concat(t.Community)));
                EndPokerHand(t, live.Where(s => HandValue(s.Cards.Concat(t.Community)) == best).ToList());
                return;
            }
            Broadcast(t, (s, session) => s.Connection.Send(t.Hub, "ChangePhrase", TurnSeconds, session));
            NextTurn(t, t.Dealer);
        }

        /// <summary>
        /// The bet that no one called goes back to its seat, and each winner gets its refund (of that bet, or of nothing); the
        /// winners share the pot; the showdown is shown, then the table waits for the next hand.
        /// </summary>
        void EndPokerHand(CardTable t, List<CardSeat> winners)
        {
            var called = t.Seats.Select(s => s.BetInRound).OrderByDescending(b => b).Skip(1).FirstOrDefault();
            foreach (var seat in t.Seats.Where(s => winners.Contains(s) || s.BetInRound > called).ToList())
            {
                var refund = Math.Max(0, seat.BetInRound - called);
                seat.BetInRound -= refund;
                seat.Chips += refund;
                foreach (var s in t.Seats) s.Connection.Send(t.Hub, "refund", seat.Account.AccountID, refund, seat.Chips, t.Pot + t.Seats.Sum(x => x.BetInRound));
            }
            t.Pot += t.Seats.Sum(s => s.BetInRound);
            foreach (var s in t.Seats) s.BetInRound = 0;
            foreach (var w in winners) w.Chips += t.Pot / winners.Count;
            t.Winners = winners.Select(w => w.Account.AccountID).ToList();
            t.Phase = 6;
            Broadcast(t, (s, session) => s.Connection.Send(t.Hub, "ChangePhrase", TurnSeconds, session));
            t.Pot = 0;
            t.Playing = false;
            t.Phase = 1;
            foreach (var s in t.Seats.Where(s => s.LeaveRegistered).ToList()) Leave(t, s, string.Empty);
            foreach (var s in t.Seats) s.Playing = false;
        }

        /// <summary>A 7-card hand's strength: category (high card 0 .. straight flush 8), then its ranks, as one number.</summary>
        static long HandValue(IEnumerable<int> cards)
        {
            var list = cards.ToList();
            long best = 0;
            for (int a = 0; a < list.Count; a++) for (int b = a + 1; b < list.Count; b++)
                best = Math.Max(best, FiveValue(list.Where((c, i) => i != a && i != b).ToList()));
            return best;
        }

        static long FiveValue(List<int> five)
        {
            var ranks = five.Select(c => c % 13 == 0 ? 14 : c % 13 + 1).OrderByDescending(r => r).ToList();
            bool flush = five.Select(c => c / 13).Distinct().Count() == 1;
            var distinct = ranks.Distinct().ToList();
            bool straight = distinct.Count == 5 && (ranks[0] - ranks[4] == 4 || ranks.SequenceEqual(new[] { 14, 5, 4, 3, 2 }));
            if (straight && ranks[0] == 14 && ranks[1] == 5) ranks = new List<int> { 5, 4, 3, 2, 1 };
            var groups = ranks.GroupBy(r => r).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).ToList();
            int category = straight && flush ? 8 : groups[0].Count() == 4 ? 7 : groups[0].Count() == 3 && groups[1].Count() == 2 ? 6 : flush ? 5 : straight ? 4
                : groups[0].Count() == 3 ? 3 : groups[0].Count() == 2 && groups[1].Count() == 2 ? 2 : groups[0].Count() == 2 ? 1 : 0;
            long value = category;
            foreach (var g in groups) foreach (var r in g) value = value * 15 + r;
            return value;
        }

        // ---- Ba Cay: each player against the owner (dealer); a hand scores the sum of its cards mod 10.

        void StartBaCay(CardTable t)
        {
            t.Playing = true;
            t.LoopId++;
            t.Deck = Shuffle();
            foreach (var s in t.Seats) { s.Playing = true; s.BetInRound = 0; s.Acted = false; s.Cards = new List<int> { Draw(t), Draw(t), Draw(t) }; }
            var timer = new { TotalTime = TurnSeconds, Time = TurnSeconds };
            Broadcast(t, (s, session) => s.Connection.Send(t.Hub, "startGame", session, timer));
            Broadcast(t, (s, session) => s.Connection.Send(t.Hub, "startBettingTime", session, timer));
        }

        /// <summary>The sum of the cards (face cards count 10) mod 10; in Ba Cay a 0 counts as 10, in Bai Cao it stays 0.</summary>
        public static int BaCayScore(string hub, IEnumerable<int> cards)
        {
            var score = cards.Sum(c => Math.Min(c % 13 + 1, 10)) % 10;
            return score == 0 && hub == "bacayhub" ? 10 : score;
        }

        object BaCayCall(CardTable t, CardSeat seat, string method, JToken[] args)
        {
            var owner = t.Seats[t.Dealer % t.Seats.Count];
            switch (method)
            {
                case "Bet":
                    {
                        var amount = (int)args[0];
                        if (!t.Playing || seat == owner || amount < t.MinBet || amount > t.MinBet * 10 || amount > Money(t, seat)) throw new Exception("Mức cược không hợp lệ");
                        seat.BetInRound = amount;
                        Win(t, seat, -amount);
                        foreach (var s in t.Seats) s.Connection.Send(t.Hub, "updateBetting", AccountJson(seat.Account), amount);
                        if (t.Seats.Where(s => s != owner).All(s => s.BetInRound > 0)) Deal(t);
                        return true;
                    }
                case "BetOthers":
                    {
                        var to = t.Seats.First(s => s.Account.AccountID == (long)args[0]);
                        seat.BetsOffered[to.Account.AccountID] = (int)args[1];
                        to.Connection.Send(t.Hub, "betOther", seat.Account.AccountID, to.Account.AccountID, (int)args[1]);
                        return true;
                    }
                case "AcceptBet":
                    {
                        var from = t.Seats.First(s => s.Account.AccountID == (long)args[0]);
                        int amount;
                        if (!from.BetsOffered.TryGetValue(seat.Account.AccountID, out amount)) throw new Exception("Không có lời mời cược");
                        foreach (var s in t.Seats) s.Connection.Send(t.Hub, "acceptedBet", seat.Account.AccountID, from.Account.AccountID, (bool)args[1], amount);
                        return true;
                    }
                case "Flip":
                    foreach (var s in t.Seats) s.Connection.Send(t.Hub, "flipCards", seat.Account.AccountID, new { HandCards = seat.Cards.Select(Card).ToList() });
                    seat.Acted = true;
                    if (t.Seats.All(s => s.Acted)) ShowBaCayPrize(t);
                    return true;
            }
            return null;
        }

        void Deal(CardTable t)
        {
            var timer = new { TotalTime = TurnSeconds, Time = TurnSeconds };
            Broadcast(t, (s, session) => s.Connection.Send(t.Hub, "startAnimationTime", session, timer));
        }

        /// <summary>
        /// Each bettor wins its bet from the owner with a higher score, loses it with a lower or equal one; the bet taken when it
        /// was placed comes back with the change, after the result is shown.
        /// </summary>
        void ShowBaCayPrize(CardTable t)
        {
            var owner = t.Seats[t.Dealer % t.Seats.Count];
            var results = new List<object>();
            var prizes = new Dictionary<CardSeat, long>();
            long ownerChange = 0;
            foreach (var s in t.Seats.Where(s => s != owner))
            {
                var change = BaCayScore(t.Hub, s.Cards) > BaCayScore(t.Hub, owner.Cards) ? s.BetInRound : -s.BetInRound;
                prizes[s] = s.BetInRound + change;
                ownerChange -= change;
                results.Add(new { AccountID = s.Account.AccountID, Sum = BaCayScore(t.Hub, s.Cards), Rank = 0, Change = change, IsChickenKiller = false, OwnerText = "" });
            }
            results.Add(new { AccountID = owner.Account.AccountID, Sum = BaCayScore(t.Hub, owner.Cards), Rank = 0, Change = ownerChange, IsChickenKiller = false, OwnerText = "" });
            var timer = new { TotalTime = TurnSeconds, Time = TurnSeconds };
            Broadcast(t, (s, session) => s.Connection.Send(t.Hub, "showAllResult", session, timer));
            foreach (var s in t.Seats) s.Connection.Send(t.Hub, "showPrize", new { ResultList = results, BetOtherLogs = new object[0] });
            prizes[owner] = ownerChange;
            foreach (var prize in prizes) Win(t, prize.Key, prize.Value);
            t.Playing = false;
            foreach (var s in t.Seats) { s.Playing = false; s.BetInRound = 0; }
        }
    }
}
