// Stand-in for the game server's jackpot-hour and slot-tournament web API (the client's Connector.Tournament): the card
// games' jackpot hours from the server's clock, and the Vqr/St tournaments' rooms, rankings, histories, notices,
// tickets and jackpots from the sessions the server holds. The tournament hubs add players and spins.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>One slot-tournament session: a game's room, in ten-player or multiplayer mode, open for a time.</summary>
    public class TourSession
    {
        public long GameSessionId;
        public int GameId;
        public bool Multi;
        public int RoomId;
        public DateTime StartTime;
        public DateTime EndTime;
        public bool Cancelled;
        public List<TourEntry> Entries = new List<TourEntry>();
    }

    /// <summary>One play of an account in a session (a rebuy is a new entry), with its score and spins.</summary>
    public class TourEntry
    {
        public Account Account;
        public int Retry;
        public long TotalScore;
        public bool Finished;
        public DateTime JoinTime;
        public List<object> Spins = new List<object>();
    }

    /// <summary>A tournament jackpot paid to an account.</summary>
    public class TourJackpotPaid
    {
        public string Nickname;
        public int GameId;
        public int Mode;
        public int RoomId;
        public long PrizeValue;
        public DateTime CreatedTime;
    }

    public partial class Server
    {
        /// <summary>The server's clock; the jackpot hours and the sessions' times are read from it.</summary>
        public Func<DateTime> Clock = () => DateTime.Now;
        /// <summary>The card games with a jackpot hour (their game ids), and the hours of the day it opens.</summary>
        public readonly List<int> JackpotHourGames = new List<int> { 1, 2, 4, 5, 6, 7, 8, 9, 10, 11, 13 };
        public readonly int[] JackpotHours = { 12, 20 };
        public TimeSpan JackpotHourLength = TimeSpan.FromHours(1);

        public readonly List<TourSession> TourSessions = new List<TourSession>();
        public readonly List<TourJackpotPaid> TourJackpotsPaid = new List<TourJackpotPaid>();
        /// <summary>Free tickets by account id, then room.</summary>
        public readonly Dictionary<long, Dictionary<int, int>> TourFreeTickets = new Dictionary<long, Dictionary<int, int>>();
        public readonly long[] TourRoomFees = { 0, 10000, 50000, 100000 };
        public readonly int[] TourPrizeRates = { 60, 20, 10, 0, 0 };
        public const long TourJackpotBase = 1000000;
        public TimeSpan TourMultiLength = TimeSpan.FromHours(1);
        long nextTourSessionId = 5000;

        partial void AddSlotTournamentRoutes()
        {
            AddTourHubs();
            routes["JackpotInfoUrl"] = r => new { Config = JackpotHourGames.Select(JackpotHour).ToList() };
            routes["TourJackpotUrl"] = r => TourJackpot(false);
            routes["TourJackpotMultiUrl"] = r => TourJackpot(true);
            routes["TourMultiRoomInfoUrl"] = r =>
            {
                int game = int.Parse(r["gameId"]), room = int.Parse(r["roomid"]);
                return Enumerable.Range(1, 3).Where(i => room == 0 || i == room).Select(i => CurrentTourSession(game, i)).Select(s => new
                {
                    s.GameSessionId, s.GameId, s.RoomId, Players = s.Entries.Select(e => e.Account).Distinct().Count(),
                    GameStatus = TourStatus(s), RemainTime = Math.Max(0, (long)(s.EndTime - Clock()).TotalSeconds), s.StartTime, s.EndTime
                }).ToList();
            };
            Func<Request, object> topPlayers = r => TourRanking(r, "gameSessionId").Select((e, i) => new
            {
                AccountId = e.Account.AccountID, Nickname = e.Account.NickName, AvatarId = e.Account.AvatarID, e.TotalScore,
                Position = i + 1, SpintCount = e.Spins.Count, e.JoinTime, IsFinish = e.Finished, e.Retry
            }).ToList();
            routes["TourGetTopPlayerVqrUrl"] = topPlayers;
            routes["TourGetTopPlayerStUrl"] = topPlayers;
            AddTourAccountHistory("TourAccountHistoryVqrUrl", false);
            AddTourAccountHistory("TourAccountHistoryVqrMultiUrl", true);
            AddTourAccountHistory("TourAccountHistoryStUrl", false);
            AddTourAccountHistory("TourAccountHistoryStMultiUrl", true);
            // The client asks without its cookie: the notices are everyone's prizes, newest first.
            routes["TourAccountNotifyUrl"] = r => TourSessions.Where(s => TourStatus(s) == 1).OrderByDescending(s => s.EndTime)
                .SelectMany(s => TourRanking(s).Select((e, i) => new { s, e, Position = i + 1 }))
                .Where(x => TourPrize(x.s, x.Position) > 0)
                .Select(x => new { NickName = x.e.Account.NickName, x.s.GameId, x.s.RoomId, x.Position, PrizeValue = TourPrize(x.s, x.Position), CreatedTime = x.s.EndTime })
                .ToList();
            routes["TourFreeTicketUrl"] = r => SignedIn(r, () => (TourFreeTickets.TryGetValue(r.Account.AccountID, out var tickets) ? tickets : new Dictionary<int, int>())
                .Select(t => new { RoomId = t.Key, Balance = t.Value }).ToList());
            routes["TourGetJackpotHistory"] = r => Page(r, TourJackpotsPaid.OrderByDescending(j => j.CreatedTime));
            routes["TourDetailSessionUrl"] = r =>
            {
                var session = TourSessionOf(r, "gameSessionID");
                return TourRanking(session).Select((e, i) => new { Position = i + 1, Nickname = e.Account.NickName, e.Retry, Score = e.TotalScore, PrizeValue = TourPrize(session, i + 1) }).ToList();
            };
            foreach (var view in new[] { "TourGameViewVqrUrl", "TourGameViewStUrl", "TourGameViewVqrMode10Url", "TourGameViewStMode10Url" })
                routes[view] = r => new { List = TourRanking(r, "gameSessionId").Select((e, i) => new { Position = i + 1, Nickname = e.Account.NickName, e.Retry, e.TotalScore }).ToList() };
            foreach (var history in new[] { "TourIngameHistoryVqr", "TourIngameHistoryVqrMulti", "TourIngameHistorySt", "TourIngameHistoryStMulti" })
                routes[history] = r => SignedIn(r, () => Page(r, TourSessionOf(r, "gameSessionID").Entries.Where(e => e.Account == r.Account).SelectMany(e => e.Spins).Reverse()));
        }

        /// <summary>A game's jackpot hour now: open (1) with the seconds left in it, or closed (0) with the seconds until the next.</summary>
        object JackpotHour(int game)
        {
            var now = Clock();
            var starts = new[] { -1, 0, 1 }.SelectMany(d => JackpotHours.Select(h => now.Date.AddDays(d).AddHours(h))).OrderBy(t => t).ToList();
            var open = starts.FirstOrDefault(t => t <= now && now < t + JackpotHourLength);
            if (open != default(DateTime))
                return new { GameTypeID = game, Status = 1, RemainTime = (long)(open + JackpotHourLength - now).TotalSeconds, WaitingTime = 0L };
            return new { GameTypeID = game, Status = 0, RemainTime = 0L, WaitingTime = (long)(starts.First(t => t > now) - now).TotalSeconds };
        }

        /// <summary>The tournament jackpot of a mode: its base and a hundredth of the fees paid in that mode.</summary>
        long TourJackpot(bool multi)
        {
            return TourJackpotBase + TourSessions.Where(s => s.Multi == multi).Sum(s => s.Entries.Count * TourRoomFees[s.RoomId]) / 100;
        }

        /// <summary>The running multiplayer session of a game's room; a new one opens when the last has ended.</summary>
        public TourSession CurrentTourSession(int game, int room)
        {
            var now = Clock();
            var session = TourSessions.FirstOrDefault(s => s.Multi && s.GameId == game && s.RoomId == room && !s.Cancelled && now < s.EndTime);
            if (session == null)
            {
                session = new TourSession { GameSessionId = ++nextTourSessionId, GameId = game, Multi = true, RoomId = room, StartTime = now, EndTime = now + TourMultiLength };
                TourSessions.Add(session);
            }
            return session;
        }

        /// <summary>0 while the session runs, 1 once ended, 2 if cancelled (the client's RoomStatus).</summary>
        int TourStatus(TourSession s) { return s.Cancelled ? 2 : Clock() < s.EndTime ? 0 : 1; }

        static List<TourEntry> TourRanking(TourSession s) { return s.Entries.OrderByDescending(e => e.TotalScore).ThenBy(e => e.JoinTime).ToList(); }

        TourSession TourSessionOf(Request r, string key)
        {
            var id = long.Parse(r[key]);
            return TourSessions.FirstOrDefault(s => s.GameSessionId == id) ?? new TourSession { GameSessionId = id };
        }

        List<TourEntry> TourRanking(Request r, string key) { return TourRanking(TourSessionOf(r, key)); }

        /// <summary>The prize of a place once the session has ended: the fees paid, split by the prize rates.</summary>
        long TourPrize(TourSession s, int position)
        {
            if (TourStatus(s) != 1 || position > TourPrizeRates.Length || s.Entries.Count <= 1) return 0;
            return s.Entries.Count * TourRoomFees[s.RoomId] * TourPrizeRates[position - 1] / 100;
        }

        /// <summary>
        /// A mode's history: the player's entries in both games, newest first. The Vqr and St routes answer the same rows,
        /// which the lobby pairs by index.
        /// </summary>
        void AddTourAccountHistory(string route, bool multi)
        {
            routes[route] = r => SignedIn(r, () => Page(r, TourSessions.Where(s => s.Multi == multi)
                .SelectMany(s => TourRanking(s).Select((e, i) => new { s, e, Position = i + 1 }))
                .Where(x => x.e.Account == r.Account)
                .OrderByDescending(x => x.e.JoinTime)
                .Select(x => new
                {
                    x.s.GameSessionId, x.s.GameId, Mode = multi ? 1 : 0, x.s.RoomId, x.e.Retry, x.Position, Players = x.s.Entries.Count,
                    PrizeValue = TourPrize(x.s, x.Position), RemainTime = Math.Max(0, (long)(x.s.EndTime - Clock()).TotalSeconds), x.e.JoinTime,
                    Status = TourStatus(x.s), PlayerStatus = x.s.Cancelled ? 2 : x.e.Finished || TourStatus(x.s) == 1 ? 0 : 1
                })));
        }

        /// <summary>Ten rows of a list, page 1 first, with the list's full count.</summary>
        static object Page<T>(Request r, IEnumerable<T> rows)
        {
            var list = rows.ToList();
            var page = Math.Max(1, int.Parse(r["page"] ?? "1"));
            return new { Total = list.Count, Results = list.Skip((page - 1) * 10).Take(10).ToList() };
        }

        static object SignedIn(Request r, Func<object> answer)
        {
            if (r.Account != null) return answer();
            r.Status = 401;
            return string.Empty;
        }
    }
}
