// Stand-in for the Lucky Wild mini slot's server: the "miniGameHub" at LuckyWildHubUrl, with its jackpots per
// money type and room, and its spins rolled on a 3x3 reel, charged and paid in Normelor (1) or Xu (2); and the
// web API's history (the player's spins) and rank (the jackpots won) of a money type.
using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP.SignalR;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>A Lucky Wild spin as the history and rank pages list it.</summary>
    public class LuckyWildPlay
    {
        public string UserName, NickName;
        public int MoneyType, Room, WildMultiplier;
        public long SpinID, Prize;
        public bool Jackpot;
        public DateTime Time;
    }

    public partial class Server
    {
        public const int LuckyWildNotEnoughMoney = -51, LuckyWildRefused = -99;
        /// <summary>The reels of the next Lucky Wild spins (9 items 1..7, row by row), used before random ones.</summary>
        public readonly Queue<int[]> NextLuckyWildReels = new Queue<int[]>();
        /// <summary>The multipliers of the next wilds that win (2..5), used before random ones.</summary>
        public readonly Queue<int> NextLuckyWildMultipliers = new Queue<int>();
        /// <summary>Each Lucky Wild spin as pushed to the client.</summary>
        public readonly List<JObject> LuckyWildSpins = new List<JObject>();
        public readonly Dictionary<string, long> LuckyWildJackpots = new Dictionary<string, long>();
        public readonly HashSet<string> LuckyWildHidden = new HashSet<string>();
        readonly List<LuckyWildPlay> luckyWildPlays = new List<LuckyWildPlay>();

        const int LuckyWildWild = 1, LuckyWildJackpotItem = 7;
        /// <summary>Each room's bet, as the client's statistic pages show it.</summary>
        static readonly long[] LuckyWildBets = { 0, 1000, 5000, 10000 };

        partial void AddLuckyWildRoutes()
        {
            hubs.TryGetValue("miniGameHub", out var otherMiniGameHub);
            AddHub("miniGameHub", (connection, method, args) =>
            {
                if (connection.Uri.AbsolutePath.Trim('/') != "LuckyWildHubUrl")
                {
                    if (otherMiniGameHub == null) throw new Exception("Unknown mini game hub " + connection.Uri);
                    return otherMiniGameHub(connection, method, args);
                }
                return LuckyWildCall(connection, method, args);
            });
            routes["GetHistoryLuckyWild"] = r => LuckyWildPlays(r, p => p.UserName == UserOf(r), p => p.SpinID).Select(p => new
            {
                p.SpinID, DateFormat = p.Time.ToString("dd/MM/yyyy HH:mm:ss"), RoomID = p.Room, PrizeValue = p.Prize, p.WildMultiplier
            }).ToList();
            routes["GetTopAccountLuckyWild"] = r => LuckyWildPlays(r, p => p.Jackpot, p => p.Prize).Select(p => new
            {
                DateFormat = p.Time.ToString("dd/MM/yyyy HH:mm:ss"), Nickname = p.NickName, RoomID = p.Room, PrizeValue = p.Prize, p.WildMultiplier
            }).ToList();
        }

        /// <summary>The spins of the request's money type ("betType") that match, highest first by the given key, at most "topCount".</summary>
        IEnumerable<LuckyWildPlay> LuckyWildPlays(Request r, Func<LuckyWildPlay, bool> match, Func<LuckyWildPlay, long> key)
        {
            int type = int.TryParse(r["betType"], out var t) ? t : 1, count = int.TryParse(r["topCount"], out var c) ? c : 100;
            return luckyWildPlays.Where(p => p.MoneyType == type && match(p)).OrderByDescending(key).Take(count);
        }

        /// <summary>A room's jackpot: 5.000 times the room's bet at first, growing by a hundredth of the bets.</summary>
        long LuckyWildJackpot(int moneyType, int room)
        {
            var key = moneyType + "/" + room;
            if (!LuckyWildJackpots.TryGetValue(key, out var fund)) LuckyWildJackpots[key] = fund = LuckyWildBets[room] * 5000;
            return fund;
        }

        object LuckyWildCall(Connection connection, string method, JToken[] args)
        {
            var account = AccountOf(connection);
            if (account == null) throw new Exception("Phiên đăng nhập đã hết hạn");
            switch (method)
            {
                case "LWGetJackpot":
                    int type = (int)args[0], room = (int)args[1];
                    if (type < 1 || type > 2 || room < 1 || room > 3) return null;
                    connection.Send("miniGameHub", "jackpotLW", new { JackpotFund = LuckyWildJackpot(type, room) });
                    return null;
                case "LWSpin":
                    LuckyWildHidden.Remove(account.UserName);
                    connection.Send("miniGameHub", "resultLWSpin", LuckyWildSpin(account, (int)args[0], (int)args[1]));
                    return null;
                case "LWHide":
                    LuckyWildHidden.Add(account.UserName);
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// One spin at the room's bet (1.000, 5.000, 10.000), paid from the money type's balance. The middle row is
        /// the pay line: three alike, a wild standing for any item, pay the bet x the item; each wild in a winning
        /// line multiplies the win by its own 2..5. Three natural 7s win the room's jackpot instead.
        /// </summary>
        JObject LuckyWildSpin(Account account, int moneyType, int room)
        {
            if (moneyType < 1 || moneyType > 2 || room < 1 || room > 3) return JObject.FromObject(new { ResponseStatus = LuckyWildRefused });
            long bet = LuckyWildBets[room];
            long balance = moneyType == 1 ? account.NormelorBalance : account.CoinBalance;
            if (balance < bet) return JObject.FromObject(new { ResponseStatus = LuckyWildNotEnoughMoney, Balance = balance });
            balance -= bet;
            var key = moneyType + "/" + room;
            LuckyWildJackpots[key] = LuckyWildJackpot(moneyType, room) + bet / 100;

            var reels = NextLuckyWildReels.Count > 0 ? NextLuckyWildReels.Dequeue() : Enumerable.Range(0, 9).Select(i => random.Next(1, 8)).ToArray();
            var line = reels.Skip(3).Take(3).ToArray();
            var items = line.Where(i => i != LuckyWildWild).Distinct().ToList();
            long prize = 0;
            bool jackpot = false;
            var wilds = new List<int>();
            if (line.All(i => i == LuckyWildJackpotItem))
            {
                prize = LuckyWildJackpots[key];
                LuckyWildJackpots[key] = bet * 5000;
                jackpot = true;
            }
            else if (items.Count <= 1)
            {
                prize = bet * (items.Count == 0 ? LuckyWildJackpotItem : items[0]);
                foreach (var wild in line.Where(i => i == LuckyWildWild))
                    wilds.Add(NextLuckyWildMultipliers.Count > 0 ? NextLuckyWildMultipliers.Dequeue() : random.Next(2, 6));
                prize *= wilds.Aggregate(1, (a, m) => a * m);
            }
            balance += prize;
            if (moneyType == 1) account.NormelorBalance = balance;
            else account.CoinBalance = balance;

            var spin = JObject.FromObject(new
            {
                ResponseStatus = 1, SpinID = LuckyWildSpins.Count + 1, SlotData = string.Join(",", reels), BetValue = bet, PrizeValue = prize,
                IsJackPot = jackpot ? 1 : 0, WildData = string.Join(",", wilds), WildMultiplier = wilds.Count > 0 ? wilds.Aggregate(1, (a, m) => a * m) : 0, Balance = balance
            });
            LuckyWildSpins.Add(spin);
            luckyWildPlays.Add(new LuckyWildPlay
            {
                UserName = account.UserName, NickName = account.NickName, MoneyType = moneyType, Room = room, SpinID = LuckyWildSpins.Count,
                Prize = prize, Jackpot = jackpot, WildMultiplier = (int)spin["WildMultiplier"], Time = DateTime.Now
            });
            return spin;
        }
    }
}
