// Stand-in for the slot games' server: the "gameHub" of VQR, VQR New, Ocean, Olympia and Dancing (one hub name,
// told apart by the hub's address), their spins computed from the bet, the lines and the reels, the jackpots,
// free spins, tickets and bonus games, and the history and statistic pages of the web API.
using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP.SignalR;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>A player's place in one slot game: room, bet, lines and what the last spins left.</summary>
    public class SlotSeat
    {
        public string Game;
        public int Room = 1;
        public long Bet = 100;
        public int FreeSpins;
        public int TotalFreeSpins;
        public long FreeSpinPrize;
        public int Tickets;
        public int BonusMultiplier;
        public long BonusPrize;
        public int BonusTurn;
        public long[] BonusPicks = new long[0];
        public bool AutoSpin;
        public int[] Lines = new int[0];
    }

    /// <summary>One spin as the history and statistic pages list it.</summary>
    public class SlotSpin
    {
        public string Game;
        public string UserName;
        public long SpinID;
        public int Room;
        public long Bet;
        public int[] Lines;
        public long Prize;
        public long JackpotPrize;
        public string Slots;
        public string PrizeData;
        public string BonusData;
        public DateTime Time;
    }

    public partial class Server
    {
        /// <summary>The reels of the next spins (15 item ids, row by row), used before random ones.</summary>
        public readonly Queue<int[]> NextReels = new Queue<int[]>();
        /// <summary>Each slot hub call as "Game.Method(args)", in order.</summary>
        public readonly List<string> SlotCalls = new List<string>();
        public readonly List<SlotSpin> SlotSpins = new List<SlotSpin>();
        public readonly Dictionary<string, long> SlotJackpotFunds = new Dictionary<string, long>();
        readonly Dictionary<string, SlotSeat> slotSeats = new Dictionary<string, SlotSeat>();

        static readonly Dictionary<string, string> SlotHubs = new Dictionary<string, string>
        {
            { "VQRNewHubUrl", "VQRNew" }, { "VuongQuocNormelorHubUrl", "VQR" }, { "OceanHubUrl", "Ocean" },
            { "OceanOldHubUrl", "OceanOld" }, { "OlympiaHubUrl", "Olympia" }, { "DancingHubUrl", "Dancing" }
        };

        /// <summary>The 25 pay lines: the row (0 top, 1 middle, 2 bottom) of each of the 5 reels; VQR games use the first 20.</summary>
        static readonly int[][] PayLines =
        {
            new[] { 1, 1, 1, 1, 1 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 2, 2, 2, 2 }, new[] { 0, 1, 2, 1, 0 }, new[] { 2, 1, 0, 1, 2 },
            new[] { 0, 0, 1, 2, 2 }, new[] { 2, 2, 1, 0, 0 }, new[] { 1, 0, 0, 0, 1 }, new[] { 1, 2, 2, 2, 1 }, new[] { 0, 1, 1, 1, 0 },
            new[] { 2, 1, 1, 1, 2 }, new[] { 1, 0, 1, 2, 1 }, new[] { 1, 2, 1, 0, 1 }, new[] { 0, 1, 0, 1, 0 }, new[] { 2, 1, 2, 1, 2 },
            new[] { 1, 1, 0, 1, 1 }, new[] { 1, 1, 2, 1, 1 }, new[] { 0, 0, 2, 0, 0 }, new[] { 2, 2, 0, 2, 2 }, new[] { 0, 2, 0, 2, 0 },
            new[] { 2, 0, 2, 0, 2 }, new[] { 1, 0, 2, 0, 1 }, new[] { 1, 2, 0, 2, 1 }, new[] { 0, 2, 2, 2, 0 }, new[] { 2, 0, 0, 0, 2 }
        };

        const int JackpotItem = 7, FreeSpinItem = 6, BonusItem = 5;
        /// <summary>Olympia's bonus: four target picks, then the coin that multiplies their sum (BonusPrizeID 28: coins x3, x4, x5).</summary>
        const int OlympiaBonusPicks = 4, OlympiaCoins = 28;

        partial void AddSlotRoutes()
        {
            hubs.TryGetValue("gameHub", out var otherGameHub);
            AddHub("gameHub", (connection, method, args) =>
            {
                var game = SlotGameOf(connection);
                if (game == null)
                {
                    if (otherGameHub == null) throw new Exception("Unknown game hub " + connection.Uri);
                    return otherGameHub(connection, method, args);
                }
                return SlotCall(connection, game, method, args);
            });
            foreach (var game in new[] { "VQRNew", "VQR", "Ocean", "OceanOld" })
            {
                var name = game;
                routes[name + "_GetJackPotAll"] = r => Enumerable.Range(1, 3).Select(room => SlotJackpot(name, room)).ToList();
                routes[name + "_GetHistoryJacPot"] = r => Page(r, 7, SlotSpins.Where(s => s.Game == name && s.JackpotPrize > 0), s => new
                {
                    roomID = s.Room, spinID = s.SpinID, createdTime = s.Time, username = s.UserName, jackNum = s.PrizeData.Split(';').Count(p => p.Split(',')[1] == "4"),
                    prizeValue = s.Prize, prizeData = s.PrizeData, lineData = string.Join(",", s.Lines), slotData = s.Slots
                });
                routes[name + "_GetHistoryBigWin"] = r => Page(r, 7, SlotSpins.Where(s => s.Game == name && s.UserName == UserOf(r)), s => new
                {
                    createdDate = s.Time, roomID = s.Room, betValue = s.Bet * s.Lines.Length, result = new { payLines = s.Lines, winChips = s.Prize }, bonusGameData = s.BonusData
                });
            }
            foreach (var game in new[] { "OLP", "Dancing" })
            {
                var name = game == "OLP" ? "Olympia" : game;
                routes[game + "_GetAccountHistory"] = r => Page(r, 10, SlotSpins.Where(s => s.Game == name && s.UserName == UserOf(r)), s => new
                {
                    spinID = s.SpinID, createdDate = s.Time, betValue = s.Bet, totalLine = s.Lines.Length, prizeValue = s.Prize
                });
                Func<SlotSpin, object> win = s => new { createdTime = s.Time, username = s.UserName, betValue = s.Bet, prizeValue = s.Prize };
                routes[game + "_Statistic_Jackpot"] = r => Page(r, 10, SlotSpins.Where(s => s.Game == name && s.JackpotPrize > 0), win);
                routes[game + "_Statistic_KhoBau_Khac"] = r => Page(r, 10, SlotSpins.Where(s => s.Game == name && s.Prize >= s.Bet * 100), win);
                routes[game + "_Statistic_Freespin"] = routes[game + "_Statistic_KhoBau_Khac"];
                routes[game + "_Statistic_Crazy"] = routes[game + "_Statistic_KhoBau_Khac"];
                routes[game + "_Statistic_Khac"] = routes[game + "_Statistic_KhoBau_Khac"];
            }
        }

        static string UserOf(Request r)
        {
            if (r.Account == null) throw new Exception("Phiên đăng nhập đã hết hạn");
            return r.Account.UserName;
        }

        /// <summary>A page of a list, newest first: {totalPage, lst}; the page is the request's "page", from 1.</summary>
        static object Page<T>(Request r, int size, IEnumerable<SlotSpin> spins, Func<SlotSpin, T> row)
        {
            var all = spins.OrderByDescending(s => s.SpinID).ToList();
            int page = Math.Max(1, int.TryParse(r["page"], out var p) ? p : 1);
            return new { totalPage = (all.Count + size - 1) / size, lst = all.Skip((page - 1) * size).Take(size).Select(row).ToList() };
        }

        static string SlotGameOf(Connection connection)
        {
            return SlotHubs.TryGetValue(connection.Uri.AbsolutePath.Trim('/'), out var game) ? game : null;
        }

        bool IsVqrLike(string game) { return game != "Olympia" && game != "Dancing"; }

        public SlotSeat SeatOf(string userName, string game)
        {
            var key = userName + "/" + game;
            if (!slotSeats.TryGetValue(key, out var seat)) slotSeats[key] = seat = new SlotSeat { Game = game };
            return seat;
        }

        /// <summary>A room's jackpot; it starts at 5.000 times the room's bet and grows by a hundredth of the bets.</summary>
        long SlotJackpot(string game, int room)
        {
            var key = game + "/" + room;
            if (!SlotJackpotFunds.TryGetValue(key, out var fund)) SlotJackpotFunds[key] = fund = RoomBet(room) * 5000;
            return fund;
        }

        static long RoomBet(int room) { return (long)Math.Pow(10, room + 1); }
        static int RoomOfBet(long bet) { return bet >= 10000 ? 3 : bet >= 1000 ? 2 : 1; }

        object SlotCall(Connection connection, string game, string method, JToken[] args)
        {
            SlotCalls.Add(game + "." + method + "(" + string.Join(",", args.Select(a => a.ToString(Newtonsoft.Json.Formatting.None))) + ")");
            var account = AccountOf(connection);
            if (account == null) throw new Exception("Phiên đăng nhập đã hết hạn");
            var seat = SeatOf(account.UserName, game);
            var name = method.EndsWith("Multi") ? method.Substring(0, method.Length - 5) : method;
            switch (name)
            {
                case "PlayNow":
                    if (args.Length >= 2)
                    {
                        int room = (int)args[1];
                        if (room < 1 || room > 3) return false;
                        seat.Room = room;
                        seat.Bet = RoomBet(room);
                    }
                    connection.Send("gameHub", "joinGame", SlotPlayer(account, seat, null));
                    return true;
                case "LeaveGame":
                    return null;
                case "GetJackpot":
                    int jackpotRoom = IsVqrLike(game) ? seat.Room : RoomOfBet((long)args[1]);
                    if (IsVqrLike(game)) connection.Send("gameHub", "UpdateJackPot", SlotJackpot(game, jackpotRoom));
                    else connection.Send("gameHub", "updateJackpot", new { RoomID = jackpotRoom, Jackpot = SlotJackpot(game, jackpotRoom) });
                    return null;
                case "Spin":
                    if (game == "Dancing") return SlotSpinOnce(connection, account, seat, Enumerable.Range(1, (int)args[2]).ToArray(), (long)args[1], false);
                    if (game == "Olympia") return SlotSpinOnce(connection, account, seat, Enumerable.Range(1, (int)args[0]).ToArray(), (long)args[2], false);
                    var lines = ((string)args[0] ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(l => int.TryParse(l, out var n) ? n : 0).ToArray();
                    return SlotSpinOnce(connection, account, seat, lines, seat.Bet, false);
                case "SpinForTicket":
                case "SpinTicket":
                    return SlotSpinOnce(connection, account, seat, Enumerable.Range(1, 25).ToArray(), 100, true);
                case "GetListTicket":
                    return new[] { new { RoomID = 1, Balance = seat.Tickets } };
                case "PlayBonusGame":
                case "PlayBonusGameAll":
                case "PlayCrazyBonus":
                case "PlayCrazyBonusAll":
                    return SlotBonus(connection, account, seat, name.EndsWith("All"));
                case "GetAccumulateGame":
                    connection.Send("gameHub", "resultAccumulateGame", new { Items = SlotSpins.Count(s => s.Game == game && s.UserName == account.UserName) % 10, Revenue = 0, AccumulateRate = 1, TotalPrizeValue = 0 });
                    return null;
                case "RegisterAutoSpin":
                case "SetAutoSpin":
                    seat.AutoSpin = true;
                    return true;
                case "UnregisterAutoSpin":
                    seat.AutoSpin = false;
                    return true;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The message a game shows for 3 seconds: Dancing's is (text, id), the others' ({Id, Content, param},
        /// time), the time in milliseconds for Olympia and in seconds for the VQR games.
        /// </summary>
        void SlotMessage(Connection connection, string game, int id, string text, params long[] prms)
        {
            if (game == "Dancing") connection.Send("gameHub", "message", text, -id);
            else connection.Send("gameHub", "message", new { Id = id, Content = text, param = prms }, game == "Olympia" ? 3000 : 3);
        }

        /// <summary>
        /// One spin: the lines must be 1..20 (VQR games) or 1..25, and the balance must pay bet x lines
        /// (free spins and tickets cost nothing). A line wins when its first 3 or more items match: the bet
        /// x item x (1, 3 or 10); five 7s win the room's jackpot. Three 6s anywhere give 5 free spins,
        /// three 5s the bonus game.
        /// </summary>
        object SlotSpinOnce(Connection connection, Account account, SlotSeat seat, int[] lines, long bet, bool ticket)
        {
            var game = seat.Game;
            int maxLine = IsVqrLike(game) ? 20 : 25;
            if (lines.Length == 0 || lines.Any(l => l < 1 || l > maxLine))
            {
                SlotMessage(connection, game, 3, "Số dòng không hợp lệ");
                return null;
            }
            if (ticket && seat.Tickets <= 0)
            {
                SlotMessage(connection, game, 34, "Bạn không có vé quay miễn phí");
                return null;
            }
            bool free = !ticket && seat.FreeSpins > 0;
            long cost = free || ticket ? 0 : bet * lines.Length;
            if (account.NormelorBalance < cost)
            {
                SlotMessage(connection, game, 2, "Số dư không đủ", 0, cost);
                return null;
            }
            seat.Lines = lines;
            if (ticket) seat.Tickets--;
            if (free) seat.FreeSpins--;
            account.NormelorBalance -= cost;
            int room = IsVqrLike(game) ? seat.Room : RoomOfBet(bet);
            var jackpotKey = game + "/" + room;
            SlotJackpotFunds[jackpotKey] = SlotJackpot(game, room) + cost / 100;

            var reels = NextReels.Count > 0 ? NextReels.Dequeue() : Enumerable.Range(0, 15).Select(i => random.Next(1, 8)).ToArray();
            int jackpotId = game == "Dancing" ? 1 : 4;
            var prizeLines = new List<object>();
            var prizeData = new List<string>();
            long prize = 0, jackpotPrize = 0;
            foreach (var line in lines)
            {
                var cells = PayLines[line - 1].Select((row, col) => row * 5 + col).ToArray();
                int item = reels[cells[0]], count = cells.TakeWhile(c => reels[c] == item).Count();
                if (count < 3) continue;
                long value;
                int prizeId;
                if (item == JackpotItem && count == 5)
                {
                    value = SlotJackpot(game, room);
                    SlotJackpotFunds[jackpotKey] = RoomBet(room) * 5000;
                    jackpotPrize += value;
                    prizeId = jackpotId;
                }
                else
                {
                    value = bet * item * (count == 3 ? 1 : count == 4 ? 3 : 10);
                    prizeId = 10 + item;
                }
                prize += value;
                prizeLines.Add(new { LineID = line, PrizeID = prizeId, PrizeValue = value, Items = cells.Take(count).Select(c => new { Value = c + 1 }).ToList() });
                prizeData.Add(line + "," + (prizeId == jackpotId ? 4 : prizeId) + "," + value);
            }
            int freeWon = reels.Count(i => i == FreeSpinItem) >= 3 ? 5 : 0;
            int bonusItems = reels.Count(i => i == BonusItem);
            string goldMiner = string.Empty;
            if (bonusItems >= 3)
            {
                seat.BonusMultiplier = bonusItems;
                seat.BonusTurn = 0;
                var picks = Enumerable.Range(1, 10).Select(step => new[] { step, step == 4 ? 210 : step == 7 ? 200 : 211, 1, step == 4 ? 0 : (int)(bet * step) }).ToList();
                seat.BonusPrize = picks.Sum(p => (long)p[3]);
                if (game == "Olympia")
                {
                    seat.BonusMultiplier = Math.Min(bonusItems, 5);
                    seat.BonusPicks = Enumerable.Range(1, OlympiaBonusPicks).Select(step => bet * step).ToArray();
                    seat.BonusPrize = seat.BonusPicks.Sum() * seat.BonusMultiplier;
                }
                goldMiner = string.Join(";", picks.Select(p => string.Join(",", p)));
            }
            if (free) seat.FreeSpinPrize += prize;
            else if (freeWon > 0) { seat.TotalFreeSpins = 0; seat.FreeSpinPrize = 0; }
            if (freeWon > 0) { seat.FreeSpins += freeWon; seat.TotalFreeSpins += freeWon; }
            account.NormelorBalance += prize;

            var spinId = SlotSpins.Count + 1;
            SlotSpins.Add(new SlotSpin
            {
                Game = game, UserName = account.UserName, SpinID = spinId, Room = room, Bet = bet, Lines = lines, Prize = prize,
                JackpotPrize = jackpotPrize, Slots = string.Join(",", reels), PrizeData = string.Join(";", prizeData), BonusData = goldMiner, Time = DateTime.Now
            });
            var spin = new
            {
                SpinID = spinId, SlotsData = string.Join(",", reels), PrizeLines = prizeLines, PayLinePrizeValue = prize, TotalPrizeValue = prize,
                IsJackpot = jackpotPrize > 0, TotalFreeSpin = freeWon, StartBonus = bonusItems >= 3 ? bonusItems : 0, GoldMinerData = goldMiner,
                TotalBetValue = bet * lines.Length, TotalLine = lines.Length
            };
            connection.Send("gameHub", "resultSpin", SlotPlayer(account, seat, spin));
            return null;
        }

        object SlotPlayer(Account account, SlotSeat seat, object spin)
        {
            var player = new Dictionary<string, object>
            {
                { "Account", new { account.AccountID, account.UserName, account.NickName, account.NormelorBalance, account.CoinBalance } },
                { "SlotInfo", SlotInfo(seat) },
                { "AutoSpin", seat.AutoSpin },
                { "RoomID", seat.Room },
                { "BetValue", seat.Bet },
                { "Lines", string.Join(",", seat.Lines.Length > 0 ? seat.Lines : Enumerable.Range(1, 20).ToArray()) },
                { "TotalLine", seat.Lines.Length > 0 ? seat.Lines.Length : 25 }
            };
            if (spin != null) player["SpinData"] = spin;
            if (seat.Game == "Olympia" && seat.BonusMultiplier > 0) player["BonusGame"] = OlympiaBonusGame(seat);
            return player;
        }

        static object SlotInfo(SlotSeat seat)
        {
            return new
            {
                GameStatus = seat.BonusMultiplier > 0 ? 3 : 1, seat.FreeSpins, seat.TotalFreeSpins, CanPlayBonusGame = seat.BonusMultiplier > 0,
                TicketBalance = seat.Tickets, FreeSpinPrizeValue = 0, TotalFreeSpinPrizeValue = seat.FreeSpinPrize
            };
        }

        /// <summary>
        /// The bonus game won by the last spin: each pick pays one step (all of them at once for the "All"
        /// forms); when it ends its total is paid in and the game is closed. Olympia's ends with its coin pick.
        /// </summary>
        object SlotBonus(Connection connection, Account account, SlotSeat seat, bool all)
        {
            if (seat.BonusMultiplier == 0) return null;
            bool olympia = seat.Game == "Olympia";
            int turns = olympia ? OlympiaBonusPicks + 1 : 10;
            seat.BonusTurn = all ? turns : seat.BonusTurn + 1;
            bool done = seat.BonusTurn >= turns || seat.Game == "VQRNew" || seat.Game == "Dancing";
            long paid = seat.BonusPrize;
            object result = olympia ? OlympiaBonusGame(seat) : new
            {
                CurrentTurn = seat.BonusTurn, TotalTurn = 10, PrizeValue = (int)(paid / 10), AwardedPrizeValue = done ? paid : 0, BonusPrizeID = done ? 1 : 0
            };
            if (done)
            {
                account.NormelorBalance += paid;
                seat.BonusMultiplier = 0;
            }
            connection.Send("gameHub", "resultBonusGame", result);
            if (done) connection.Send("gameHub", "updateSlotAccountInfo", SlotInfo(seat));
            return null;
        }

        /// <summary>
        /// Olympia's bonus as the client reads it: one item per pick and a last one with the final win (the picks' sum
        /// times the multiplier), the turn, this turn's prize and what the picks made so far.
        /// </summary>
        static object OlympiaBonusGame(SlotSeat seat)
        {
            int turn = seat.BonusTurn, n = seat.BonusPicks.Length;
            var items = seat.BonusPicks.Select((v, i) => new { Id = i + 1, IsOpen = i < turn, PrizeValue = v, Multiplier = 1 }).ToList();
            items.Add(new { Id = n + 1, IsOpen = turn > n, PrizeValue = seat.BonusPrize, Multiplier = seat.BonusMultiplier });
            return new
            {
                BonusItemsData = items, CurrentTurn = turn, TotalTurn = n + 1, BonusPrizeID = OlympiaCoins, PrizeValue = turn >= 1 && turn <= n ? seat.BonusPicks[turn - 1] : 0,
                AwardedPrizeValue = turn > n ? seat.BonusPrize : seat.BonusPicks.Take(turn).Sum()
            };
        }
    }
}
