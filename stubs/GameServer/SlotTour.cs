// Stand-in for the slot tournaments' game server: the "gameHub" of the St and Vqr tournaments, told
// apart from the slot games by the hub's address (TourStHubUrl, TourStMultiHubUrl, TourVqrHubUrl,
// TourVqrMultiHubUrl). Joining a room pays its fee (or a free ticket) for a stake of points, spins play the
// points on every line, and the session's ranking, time and end are pushed to its players.
using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP.SignalR;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>An account's current play in a tournament: its entry, points and the round it is in.</summary>
    public class TourPlayer
    {
        public int Game;
        public TourSession Session;
        public TourEntry Entry;
        public long Balance;
        public int FreeSpin;
        public int FreeSpinCount;
        public int BonusStep;
        public List<long> BonusPrizes = new List<long>();
        public long X2Start;
        public long X2Prize;
        public int X2Step;
        public object LastSpin;
    }

    public partial class Server
    {
        /// <summary>Each tournament hub call as "Game.Method(args)", in order.</summary>
        public readonly List<string> TourCalls = new List<string>();
        public readonly Dictionary<long, TourPlayer> TourPlayers = new Dictionary<long, TourPlayer>();
        public int TourSessionSize = 10;
        public int TourMaxEntries = 6;
        const int TourLines = 20, TourBonusSteps = 4;

        static readonly Dictionary<string, Tuple<int, bool>> TourHubs = new Dictionary<string, Tuple<int, bool>>
        {
            { "TourVqrHubUrl", Tuple.Create(1, false) }, { "TourVqrMultiHubUrl", Tuple.Create(1, true) },
            { "TourStHubUrl", Tuple.Create(2, false) }, { "TourStMultiHubUrl", Tuple.Create(2, true) }
        };

        void AddTourHubs()
        {
            hubs.TryGetValue("gameHub", out var otherGameHub);
            AddHub("gameHub", (connection, method, args) =>
            {
                if (!TourHubs.TryGetValue(connection.Uri.AbsolutePath.Trim('/'), out var hub))
                {
                    if (otherGameHub == null) throw new Exception("Unknown game hub " + connection.Uri);
                    return otherGameHub(connection, method, args);
                }
                TourCalls.Add((hub.Item1 == 2 ? "St." : "Vqr.") + method + "(" + string.Join(",", args.Select(a => a.ToString())) + ")");
                return TourCall(connection, hub.Item1, hub.Item2, method, args);
            });
        }

        /// <summary>The stake of a room: fifty spins of its total bet (line bet 100, 1.000 or 10.000 on 20 lines).</summary>
        static long TourStake(int room) { return TourBet(room) * TourLines * 50; }

        static long TourBet(int room) { return (long)Math.Pow(10, room + 1); }

        object TourCall(Connection connection, int game, bool multi, string method, JToken[] args)
        {
            var account = AccountOf(connection);
            if (account == null) return new { Code = -1, Msg = "Chưa đăng nhập" };
            TourPlayers.TryGetValue(account.AccountID, out var player);
            switch (method)
            {
                case "JoinRoom":
                    return TourJoinRoom(connection, account, game, multi, (int)args[0]);
                case "Spin":
                    if (player == null || player.Entry.Finished) return new { Code = -1003, Msg = "Bạn không ở trong phòng" };
                    if (TourStatus(player.Session) != 0 || player.FreeSpin == 0 && player.Balance < TourBet(player.Session.RoomId) * TourLines)
                        return new { Code = -1004, Msg = "Hết điểm" };
                    return new { Code = 1, Msg = "", ResultSpin = TourSpin(player) };
                case "PlayBonus":
                case "PlayBonusAll":
                    // A pick asks for the round's next step.
                    if (player == null || player.BonusStep == 0 || method == "PlayBonus" && (int)args[0] != player.BonusStep)
                        return new { Code = -1000, Msg = "Không có lượt thưởng" };
                    var steps = method == "PlayBonusAll" ? TourBonusSteps - player.BonusStep + 1 : 1;
                    for (int i = 0; i < steps; i++) TourBonusStep(player);
                    return new { Code = 1, Msg = "", ResultBonus = TourGame(player) };
                case "PlayX2":
                    if (player == null || player.X2Start == 0) return new { Code = -1, Msg = "Không có lượt X2" };
                    // A pick wins while the step is odd: the stake doubles; an even step loses it all.
                    player.X2Step++;
                    var stake = player.X2Step == 1 ? player.X2Start : player.X2Prize;
                    player.X2Prize = player.X2Step % 2 == 1 ? stake * 2 : 0;
                    if (player.X2Prize == 0 || player.X2Step == 3) TourEndX2(player);
                    return new { Code = 1, Msg = "", ResultX2Game = TourGame(player) };
                case "StopX2":
                    if (player != null) TourEndX2(player);
                    return new { Code = 1, Msg = "" };
                case "FinishTour":
                case "LeaveRoom":
                    if (player != null)
                    {
                        player.Entry.Finished = true;
                        TourPlayers.Remove(account.AccountID);
                        TourPushRanking(player.Session);
                    }
                    return new { Code = 1, Msg = "" };
                default:
                    // PlayNow, RegLeaveRoom and ViewRoom: the client acts on no answer.
                    return null;
            }
        }

        object TourJoinRoom(Connection connection, Account account, int game, bool multi, int room)
        {
            if (room < 1 || room > 3) return new { Code = -1, Msg = "Phòng không tồn tại" };
            TourPlayers.TryGetValue(account.AccountID, out var player);
            if (player == null || player.Entry.Finished || player.Game != game || player.Session.RoomId != room)
            {
                var session = multi ? CurrentTourSession(game, room) : OpenTourSession(game, room);
                var entries = session.Entries.Count(e => e.Account == account);
                if (entries >= TourMaxEntries || (session.EndTime - Clock()).TotalSeconds <= 0)
                    return new { Code = -9999, Msg = "Hết lượt" };
                TourFreeTickets.TryGetValue(account.AccountID, out var tickets);
                var ticket = tickets != null && tickets.TryGetValue(room, out var count) && count > 0;
                if (!ticket && account.NormelorBalance < TourRoomFees[room]) return new { Code = -51, Msg = "Không đủ tiền" };
                if (ticket) tickets[room]--;
                else account.NormelorBalance -= TourRoomFees[room];
                var entry = new TourEntry { Account = account, Retry = entries, JoinTime = Clock() };
                session.Entries.Add(entry);
                player = new TourPlayer { Game = game, Session = session, Entry = entry, Balance = TourStake(room) };
                TourPlayers[account.AccountID] = player;
            }
            connection.Send("gameHub", "joinGameSuccess", TourGame(player));
            connection.Send("gameHub", "joinRoomSuccess", new
            {
                RoomId = room, TimeRemain = TourRemain(player.Session), IsFull = false, IsFinished = false,
                SessionData = new { SessionId = player.Session.GameSessionId, BetValue = TourRoomFees[room], TopPlayers = TourTopUsers(player.Session), MaxPlayer = TourSessionSize, TotalPlayer = player.Session.Entries.Count, RoomId = room },
                PlayerData = new { AccountId = account.AccountID, Nickname = account.NickName, player.Balance, player.Entry.TotalScore, NormelorBalance = account.NormelorBalance }
            });
            TourPushRanking(player.Session);
            return new { Code = 1, Msg = "" };
        }

        /// <summary>A ten-player session of a room with a seat left, or a new one.</summary>
        TourSession OpenTourSession(int game, int room)
        {
            var session = TourSessions.FirstOrDefault(s => !s.Multi && s.GameId == game && s.RoomId == room && TourStatus(s) == 0 && s.Entries.Count < TourSessionSize);
            if (session == null)
            {
                session = new TourSession { GameSessionId = ++nextTourSessionId, GameId = game, RoomId = room, StartTime = Clock(), EndTime = Clock() + TourMultiLength };
                TourSessions.Add(session);
            }
            return session;
        }

        long TourRemain(TourSession s) { return Math.Max(0, (long)(s.EndTime - Clock()).TotalSeconds); }

        List<object> TourTopUsers(TourSession s)
        {
            return TourRanking(s).Select((e, i) => (object)new
            {
                AccountId = e.Account.AccountID, Nickname = e.Account.NickName, AvatarId = e.Account.AvatarID, e.TotalScore,
                Position = i + 1, SpintCount = e.Spins.Count, e.JoinTime, IsFinish = e.Finished, e.Retry
            }).ToList();
        }

        /// <summary>Pushes the ranking and the time left to the session's connected players.</summary>
        public void TourPushRanking(TourSession s)
        {
            var top = TourTopUsers(s);
            foreach (var connection in Connections.ToList())
            {
                var account = AccountOf(connection);
                if (account == null || !TourPlayers.TryGetValue(account.AccountID, out var p) || p.Session != s) continue;
                if (!TourHubs.ContainsKey(connection.Uri.AbsolutePath.Trim('/'))) continue;
                connection.Send("gameHub", "dataTopUser", top);
                connection.Send("gameHub", "timeRemaining", TourRemain(s));
            }
        }

        /// <summary>
        /// One spin on the 20 lines: the line pays bet x item x (1, 3 or 10) for 3, 4 or 5 alike from the left;
        /// three 6s give 5 free spins, three 5s the bonus game, a paid spin the double-up of its prize (St).
        /// </summary>
        object TourSpin(TourPlayer player)
        {
            var room = player.Session.RoomId;
            long bet = TourBet(room);
            bool free = player.FreeSpin > player.FreeSpinCount;
            if (free) player.FreeSpinCount++;
            else player.Balance -= bet * TourLines;
            var reels = NextReels.Count > 0 ? NextReels.Dequeue() : Enumerable.Range(0, 15).Select(i => random.Next(1, 8)).ToArray();
            var prizes = new List<string>();
            var positions = new List<string>();
            long prize = 0;
            for (int line = 1; line <= TourLines; line++)
            {
                var cells = PayLines[line - 1].Select((row, col) => row * 5 + col).ToArray();
                int item = reels[cells[0]], count = cells.TakeWhile(c => reels[c] == item).Count();
                if (count < 3) continue;
                long value = bet * item * (count == 3 ? 1 : count == 4 ? 3 : 10);
                prize += value;
                prizes.Add(line + "," + (10 + item) + "," + value);
                positions.Add(string.Join(",", cells.Take(count).Select(c => c + 1)));
            }
            if (player.FreeSpin > 0 && player.FreeSpinCount >= player.FreeSpin) player.FreeSpin = player.FreeSpinCount = 0;
            bool wonFree = reels.Count(i => i == FreeSpinItem) >= 3;
            if (wonFree) player.FreeSpin += 5;
            if (reels.Count(i => i == BonusItem) >= 3)
            {
                player.BonusStep = 1;
                // Two targets pay bet x step x 5, the third misses (0) and the coin game's prize is their sum times its multiplier.
                var hits = new[] { bet * 5, bet * 10 };
                player.BonusPrizes = hits.Concat(new[] { 0L, hits.Sum() * TourBonusMultiplier(room) }).ToList();
            }
            player.Balance += prize;
            player.Entry.TotalScore += prize;
            player.X2Start = player.Game == 2 && !free && prize > 0 && player.BonusStep == 0 ? prize : 0;
            player.X2Step = 0;
            player.X2Prize = 0;
            player.LastSpin = new
            {
                Slots = string.Join(",", reels), PrizesData = string.Join(";", prizes), PositionData = string.Join(";", positions), PrizeValue = prize,
                GameStatus = player.X2Start > 0 ? 5 : player.BonusStep > 0 ? 3 : player.FreeSpin > 0 ? 2 : 1, GameType = player.Game,
                // IsFreeSpin: this spin won free spins (the client then starts their round).
                IsFreeSpin = wonFree, FreeSpin = player.FreeSpin, FreeSpinCount = player.FreeSpinCount,
                IsBonus = player.BonusStep > 0, BonusStep = player.BonusStep, ItemBonus = 28 + room - 1,
                BonusGameData = player.BonusStep > 0 ? string.Join(";", player.BonusPrizes) : string.Empty,
                IsWinJackpot = false, JackpotValue = 0L, CreatedTime = Clock()
            };
            player.Entry.Spins.Add(player.LastSpin);
            var game = TourGame(player);
            TourPushRanking(player.Session);
            return game;
        }

        void TourBonusStep(TourPlayer player)
        {
            var won = player.BonusPrizes[player.BonusStep - 1];
            // The coin's prize is the round's total, of which the targets have paid their part.
            if (player.BonusStep == TourBonusSteps) won -= player.BonusPrizes.Take(TourBonusSteps - 1).Sum();
            player.Balance += won;
            player.Entry.TotalScore += won;
            player.BonusStep = player.BonusStep == TourBonusSteps ? 0 : player.BonusStep + 1;
        }

        /// <summary>The coin game's multiplier: the least of the room's three (its ItemBonus 28, 29 or 30 offers x3-x5, x2-x4 or x1-x3).</summary>
        static int TourBonusMultiplier(int room) { return 4 - room; }

        void TourEndX2(TourPlayer player)
        {
            // The double-up's result replaces the spin's prize in the score.
            var change = player.X2Prize - player.X2Start;
            if (player.X2Step == 0) change = 0;
            player.Balance += change;
            player.Entry.TotalScore += change;
            player.X2Start = 0;
        }

        /// <summary>The player's state as the client reads it (joinGameSuccess and the results).</summary>
        object TourGame(TourPlayer p)
        {
            var a = p.Entry.Account;
            var spin = p.LastSpin == null ? null : JObject.FromObject(p.LastSpin);
            if (spin != null)
            {
                // The client reads BonusStep as the steps played so far and BonusData as their prizes.
                var played = p.BonusStep > 0 ? p.BonusStep - 1 : p.BonusPrizes.Count;
                spin["BonusStep"] = played;
                spin["IsBonus"] = p.BonusStep > 0;
                spin["BonusData"] = new JArray(p.BonusPrizes.Take(played).Select((v, i) => new JObject { ["Step"] = i + 1, ["Multiplier"] = i == TourBonusSteps - 1 ? TourBonusMultiplier(p.Session.RoomId) : 1, ["BonusPrize"] = v, ["FinishStep"] = true }));
                spin["X2Game"] = JObject.FromObject(new { StartBetValue = p.X2Start, PrizeValue = p.X2Prize, CurrentStep = p.X2Step, NextBetValue = p.X2Prize * 2, IsStop = p.X2Start == 0 });
            }
            return new
            {
                AccountId = a.AccountID, Nickname = a.NickName, AvatarId = a.AvatarID, SessionId = p.Session.GameSessionId, RoomId = p.Session.RoomId,
                Status = p.Entry.Finished || TourStatus(p.Session) != 0 ? 3 : 1, p.Balance, p.Entry.TotalScore, SpinCount = p.Entry.Spins.Count, TotalLine = TourLines,
                Account = new { AccountId = a.AccountID, a.UserName, a.NickName, AvatarId = a.AvatarID, Balance = a.NormelorBalance },
                PlayerStatus = new[] { new { GameStatus = p.FreeSpin > 0 ? 2 : p.BonusStep > 0 ? 3 : 1, p.FreeSpin } },
                SpinData = spin
            };
        }
    }
}
