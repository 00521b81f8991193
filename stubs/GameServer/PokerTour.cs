// Stand-in for the game server's poker tournaments: the tournaments it holds (room, fee, start, entries),
// their web calls (lists, info, rankings, the player's history, jackpot, profile) and the tournament hub
// "GameHub" (register with the server's refusal codes; at the start time a seat at a table with a hand dealt, its
// blinds and first turn; bets off the stacks, auto actions, flipping cards, the tournament info). It is not the real
// server: one two-seat table per player, the other seat held by player2.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BestHTTP.SignalR;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class PokerTour
    {
        public long Id;
        public int RoomID;
        public DateTime Start;
        public int Status = -1;
        public long Fee;
        public int Chips = 10000;
        public bool Vip;
        public readonly Dictionary<Account, int> Entries = new Dictionary<Account, int>();
        public readonly Dictionary<Account, long> Stacks = new Dictionary<Account, long>();
        public int RemainTime { get { return Math.Max(0, (int)(Start - DateTime.Now).TotalSeconds); } }
    }

    public partial class Server
    {
        const string PokerHub = "GameHub";
        static readonly long[] PokerRoomFees = { 0, 50000, 100000, 200000, 10000, 500000 };

        public readonly List<PokerTour> PokerTours = new List<PokerTour>();
        /// <summary>Each player's table: the seated accounts, then each seat's cards and its bet in the round.</summary>
        public readonly Dictionary<Account, List<Account>> PokerTables = new Dictionary<Account, List<Account>>();
        public readonly Dictionary<Account, List<int>> PokerCards = new Dictionary<Account, List<int>>();
        readonly Dictionary<Account, long> pokerBets = new Dictionary<Account, long>();
        public readonly List<string> PokerCalls = new List<string>();

        /// <summary>Opens a tournament in a room (fee by room), starting in the given seconds.</summary>
        public PokerTour AddPokerTour(int roomId, int startsIn, bool vip = false)
        {
            var tour = new PokerTour { Id = 100 + PokerTours.Count, RoomID = roomId, Start = DateTime.Now.AddSeconds(startsIn), Fee = PokerRoomFees[roomId], Vip = vip };
            PokerTours.Add(tour);
            if (startsIn > 0) Task.Delay(startsIn * 1000).ContinueWith(_ => { lock (gate) if (listener.IsListening) StartPokerTour(tour); });
            return tour;
        }

        /// <summary>The start: each registered player connected to the hub gets its table, its hand and the blinds, and the first turn.</summary>
        void StartPokerTour(PokerTour tour)
        {
            if (tour.Status != -1) return;
            tour.Status = 0;
            foreach (var account in tour.Entries.Keys.ToList())
            {
                var c = Connections.FirstOrDefault(x => x[PokerHub] != null && AccountOf(x) == account);
                if (c == null) continue;
                var seated = PokerTables[account] = new List<Account> { account, accounts["player2"] };
                var deck = Shuffle();
                foreach (var a in seated)
                {
                    if (!tour.Stacks.ContainsKey(a)) tour.Stacks[a] = tour.Chips;
                    PokerCards[a] = deck.Take(2).ToList();
                    deck.RemoveRange(0, 2);
                    pokerBets[a] = 0;
                }
                c.Send(PokerHub, "JoinRoom", PokerGameSession(tour, account));
                var blinds = seated.Select((a, i) => new { AccountID = a.AccountID, Chips = PokerPut(tour, a, i == 0 ? 50 : 100) }).ToList();
                c.Send(PokerHub, "PlayerBlind", blinds);
                var toCall = pokerBets[seated[1]] - pokerBets[account];
                c.Send(PokerHub, "StartActions", 15, new
                {
                    Account = account.AccountID, DefautAction = 3,
                    Actions = new[] { new { Action = 3, Min = toCall, Max = toCall }, new { Action = 5, Min = 0L, Max = 0L }, new { Action = 6, Min = tour.Stacks[account], Max = tour.Stacks[account] } }
                });
            }
        }

        /// <summary>Takes a bet off the seat's stack (at most all of it) into its bet in the round; returns what was taken.</summary>
        long PokerPut(PokerTour tour, Account account, long amount)
        {
            amount = Math.Min(amount, tour.Stacks[account]);
            tour.Stacks[account] -= amount;
            pokerBets[account] += amount;
            return amount;
        }

        partial void AddPokerTournamentRoutes()
        {
            AddPokerTour(4, 300);
            AddPokerTour(1, 7200);
            AddPokerTour(4, 300, true);
            AddPokerTour(2, -600).Status = 0;

            routes["PokerCurrentSessionUrl"] = r => PokerTours.Where(t => t.Status <= 0 && (PokerInt(r, "roomId") == 0 || t.RoomID == PokerInt(r, "roomId")))
                .Select(PokerSession).ToList();
            routes["PokerTourInfoUrl"] = r => new { TourInfo = PokerTourOf(r) == null ? null : PokerSession(PokerTourOf(r)) };
            routes["PokerTournamentVipDetailUrl"] = routes["PokerTourInfoUrl"];
            routes["PokerTopPlayerVipUrl"] = r => PokerRanking(PokerTourOf(r));
            routes["PokerTopPlayerUrl"] = r =>
            {
                var ranking = PokerRanking(PokerTourOf(r));
                int page = PokerInt(r, "Page"), size = PokerInt(r, "PageSize");
                return new { Page = page, PageSize = size, Total = ranking.Count, Data = ranking.Skip((page - 1) * size).Take(size).ToList() };
            };
            routes["PokerTourHistoryUrl"] = r => new
            {
                Data = PokerTours.Where(t => (PokerInt(r, "BetValue") == 0 || t.Fee == PokerInt(r, "BetValue"))
                                             && (PokerInt(r, "Status") < -1 || t.Status == PokerInt(r, "Status"))
                                             && (PokerInt(r, "Type") == 0 || t.Vip == (PokerInt(r, "Type") == 2)))
                    .Skip((PokerInt(r, "Page") - 1) * PokerInt(r, "PageSize")).Take(PokerInt(r, "PageSize")).Select(PokerSession).ToList()
            };
            routes["PokerAccountHistoryUrl"] = r =>
            {
                var mine = PokerTours.Where(t => r.Account != null && t.Entries.ContainsKey(r.Account)).ToList();
                return new
                {
                    TotalRow = mine.Count, CurrentPage = PokerInt(r, "page"), PageSize = PokerInt(r, "PageSize"),
                    Results = mine.Select(t => new
                    {
                        TournamentId = t.Id, RoomId = t.RoomID, BetValue = t.Fee, StartTime = t.Start, Entry = t.Entries.Values.Sum(), Status = t.Status,
                        PokerRanking(t).First(x => x.AccountID == r.Account.AccountID).Rank, PokerRanking(t).First(x => x.AccountID == r.Account.AccountID).PrizeValue
                    }).ToList()
                };
            };
            routes["PokerChartsUrl"] = r =>
            {
                var date = DateTime.ParseExact(r["date"], new[] { "M/d/yyyy", "MM/dd/yyyy" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                var type = PokerInt(r, "type");
                var tours = PokerTours.Where(t => t.Status == 1 && (type == 1 ? t.Start.Date == date : type == 2 ? t.Start.Date >= date && t.Start.Date < date.AddDays(7)
                    : type == 3 ? t.Start.Year == date.Year && t.Start.Month == date.Month : t.Start.Year == date.Year)).ToList();
                var charts = tours.SelectMany(t => PokerRanking(t).Select(x => new { x.AccountID, x.Nickname, t.Id, Score = t.Entries.Count - x.Rank + 1 }))
                    .GroupBy(x => x.AccountID).Select(g => new { AccountID = g.Key, g.First().Nickname, Score = g.Sum(x => x.Score), ToursData = string.Join(",", g.Select(x => x.Id)) })
                    .OrderByDescending(x => x.Score).Select((x, i) => new { Position = i + 1, x.Nickname, x.Score, x.ToursData, x.AccountID }).ToList();
                return new { Page = 1, PageSize = charts.Count, Total = charts.Count, Data = charts };
            };
            routes["PokerChartsDetailUrl"] = r =>
            {
                var ids = (r["TourData"] ?? string.Empty).Split(',').Where(x => x.Length > 0).Select(long.Parse).ToList();
                var data = PokerTours.Where(t => ids.Contains(t.Id)).Select(t => new { t, row = PokerRanking(t).First(x => x.AccountID == PokerInt(r, "AccountID")) })
                    .Select(x => new
                    {
                        TournamentID = x.t.Id, x.t.RoomID, BetValue = x.t.Fee, StartTime = x.t.Start, Score = x.t.Entries.Count - x.row.Rank + 1, x.row.Rank,
                        Players = x.t.Entries.Count, IsVIP = x.t.Vip
                    }).ToList();
                return new { Page = 1, PageSize = data.Count, Total = data.Count, Data = data };
            };
            routes["PokerJackpotUrl"] = r => new { JackPot = PokerTours.Sum(t => t.Fee * t.Entries.Values.Sum()) / 10 };
            routes["PokerTourProfileUrl"] = r =>
            {
                var account = accounts.Values.First(a => a.AccountID == PokerInt(r, "accountID"));
                var played = PokerTours.Where(t => t.Entries.ContainsKey(account)).ToList();
                return new
                {
                    account.AccountID, TotalTours = played.Count,
                    ChampionTours = played.Count(t => t.Status == 1 && PokerRanking(t)[0].AccountID == account.AccountID)
                };
            };

            AddHub(PokerHub, PokerCall);
        }

        object PokerCall(Connection c, string method, JToken[] args)
        {
            var account = AccountOf(c);
            PokerCalls.Add(method + " " + string.Join(" ", args.Select(a => a.ToString())));
            var tour = method == "SendMessage" ? null : PokerTours.FirstOrDefault(t => t.Id == (long)args[method == "Bet" ? 2 : 0]);
            switch (method)
            {
                case "PlayerRegister":
                    var code = PokerRegister(tour, account);
                    if (code != 0) c.Send(PokerHub, "ErrorMessage", new { c = code, p = new object[0] });
                    return code == 0;
                case "Bet":
                    var amount = PokerPut(tour, account, (long)args[0]);
                    c.Send(PokerHub, "FinishActions", account.AccountID, new { Action = (int)args[1], Amount = amount, BetInRound = pokerBets[account] }, (int)PokerTables[account].Sum(a => pokerBets[a]),
                        PokerPlayer(tour, account, 0, account));
                    if ((int)args[1] == 5)
                    {
                        // Folding out of the last hand ends this stand-in's tournament: the standings go to the table.
                        tour.Status = 1;
                        c.Send(PokerHub, "TourFinished", PokerRanking(tour));
                    }
                    return true;
                case "RegisterAuto":
                case "FlipCards":
                    if (method == "FlipCards") c.Send(PokerHub, "playerFlipCards", account.AccountID, PokerCards[account].Select(o => Card(o)).ToList());
                    return true;
                case "GetTournamentInfo":
                    return new
                    {
                        TourInfo = PokerSession(tour), TotalPlayer = tour.Entries.Count, tour.RemainTime, CurrentPlayer = tour.Stacks.Count(s => s.Value > 0),
                        CurrentLevel = new { LevelID = 1, SmallBlind = 50, BigBlind = 100, Ante = 0 }, NextLevel = new { LevelID = 2, SmallBlind = 100, BigBlind = 200, Ante = 10 }
                    };
            }
            return null;
        }

        /// <summary>The server's refusal code for a registration, or 0 once the fee is paid and the entry counted.</summary>
        int PokerRegister(PokerTour tour, Account account)
        {
            if (tour == null) return -314;
            if (tour.Status == 1) return -334;
            if (tour.Status == 2) return -335;
            if (tour.Status == 0 || tour.RemainTime == 0) return -228;
            tour.Entries.TryGetValue(account, out var entries);
            if (entries > 0 && !tour.Vip) return -339;
            if (entries >= 2) return -340;
            if (account.NormelorBalance < tour.Fee) return -51;
            account.NormelorBalance -= tour.Fee;
            tour.Entries[account] = entries + 1;
            tour.Stacks[account] = tour.Chips;
            return 0;
        }

        object PokerSession(PokerTour t)
        {
            return new
            {
                TournamentID = t.Id, t.RoomID, Entry = t.Entries.Values.Sum(), Players = t.Entries.Count, t.Status, Available = t.Status == -1 && t.RemainTime > 0,
                StartTime = t.Start, EndRegisterTime = t.Start, CloseTime = t.Start.AddHours(2), t.RemainTime, BetValue = t.Fee, t.Chips, IsVIP = t.Vip,
                PrizeValue = t.Fee, PrizeFund = t.Fee * t.Entries.Values.Sum()
            };
        }

        object PokerGameSession(PokerTour tour, Account account)
        {
            var seated = PokerTables[account];
            return new
            {
                GameSessionID = tour.Id * 1000 + 1, TournamentID = tour.Id, tour.RoomID, Phrase = 2, LevelId = 1, BigBlind = 100, Dealer = seated[0].AccountID,
                SmallBlindId = seated[0].AccountID, BigBlindId = seated[1].AccountID, GameRunning = true, RemainTime = 15, CommunityCards = new object[0],
                ListWinnerIDs = new long[0], Players = seated.Select((a, i) => PokerPlayer(tour, a, i, account)).ToList()
            };
        }

        /// <summary>A seat as the viewer sees it: its stack, and its cards face up only to itself.</summary>
        object PokerPlayer(PokerTour tour, Account account, int position, Account viewer)
        {
            return new
            {
                AccountId = account.AccountID, Account = new { account.AccountID, account.NickName, account.AvatarID }, PlayerStatus = 2, Position = position,
                Chips = tour.Stacks[account], Cards = PokerCards[account].Select(o => Card(account == viewer ? o : -1)).ToList(), AutoList = new object[0]
            };
        }

        /// <summary>A tournament's players by chips, best first, with their rank and share of the prize fund.</summary>
        List<PokerRankingRow> PokerRanking(PokerTour t)
        {
            if (t == null) return new List<PokerRankingRow>();
            return t.Entries.Keys.OrderByDescending(a => t.Stacks[a]).Select((a, i) => new PokerRankingRow
            {
                TournamentID = t.Id, Rank = i + 1, AccountID = a.AccountID, Nickname = a.NickName, Chips = t.Stacks[a], AvatarID = a.AvatarID, Entry = t.Entries[a],
                PrizeValue = i == 0 ? t.Fee * t.Entries.Values.Sum() : 0
            }).ToList();
        }

        PokerTour PokerTourOf(Request r) { return PokerTours.FirstOrDefault(t => t.Id == PokerInt(r, "TournamentID")); }

        static int PokerInt(Request r, string name) { return int.TryParse(r[name], out var v) ? v : 0; }

        public class PokerRankingRow
        {
            public long TournamentID;
            public int Rank;
            public long AccountID;
            public string Nickname;
            public long Chips;
            public long PrizeValue;
            public int AvatarID;
            public int Entry;
        }
    }
}
