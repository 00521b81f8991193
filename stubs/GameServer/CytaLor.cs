// Stand-in for the fish game CytaLor's servers: its web API (config, game data, gem balance, ranks, history,
// exchange) on the game server's listener, and its Photon logic server ("BanCaServer") in process. Gem is the
// game's own money per account; a room keeps its seats, fish and bullets; a fish dies when the hits on it reach
// its multiplier, paying the gun's price times the multiplier. A battle room stakes the room's bet: a short wait
// once a second player is in, then a short battle whose kills score points; the most points take what is left.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using ExitGames.Client.Photon;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class Server
    {
        public const string FishAppName = "BanCaServer";
        public static readonly int[] FishGunIds = { 1, 2, 3, 4, 5, 6, 7 };
        public static readonly long[] FishGunMoney = { 1, 2, 3, 5, 10, 20, 50 };
        public static readonly int[] FishRoomBase = { 10, 100, 1000 };
        public static readonly int[] FishMulti = { 2, 3, 4, 5, 6, 8, 10, 12, 15, 18, 20, 25, 30, 40, 50, 100 };
        public const int FishSpecialGun = 8;
        public static readonly int[] FishSeats = { 2, 3, 5, 7 };
        public static readonly int[] FishBattleBet = { 1000, 5000, 10000, 50000, 100000 };
        public const int FishBattleWaitSeconds = 1;
        public const int FishBattleSeconds = 2;

        readonly Dictionary<Account, long> gems = new Dictionary<Account, long>();
        readonly List<string[]> fishHistory = new List<string[]>();
        public FishServer Fish { get; private set; }

        /// <summary>An account's gem (the fish game's money); a new player starts with 10.000.</summary>
        public long GemOf(Account account)
        {
            lock (gate)
            {
                long gem;
                if (!gems.TryGetValue(account, out gem)) gems[account] = gem = 10000;
                return gem;
            }
        }


        internal void SetGem(Account account, long gem) { lock (gate) gems[account] = gem; }

        partial void AddCytaLorRoutes()
        {
            Fish = new FishServer(this);
            lock (PhotonPeer.Servers) PhotonPeer.Servers[FishAppName] = Fish;

            routes["FishConfigUrl"] = r => new Dictionary<string, object>
            {
                { "VERSION", int.Parse(r["Version"] ?? "0") },
                { "GET_GAME_DATA_URL", BaseUrl + "FishGameData" },
                { "GET_USER_INFOR", BaseUrl + "FishUserInfo" },
                { "GET_IP_SERVER", BaseUrl + "FishIpServer" },
                { "GET_LIST_JACKPOT", BaseUrl + "FishListJackpot" },
                { "GET_JACKPOT_HISTORY", BaseUrl + "FishJackpotTaken" },
                { "GET_JACKPOT_NORMAL_HISTORY", BaseUrl + "FishJackpotNormal" },
                { "GET_JACKPOT_BATTLE_HISTORY", BaseUrl + "FishRankBattle" },
                { "GET_TOP_WINNER", BaseUrl + "FishTopWinner" },
                { "GET_HISTORY", BaseUrl + "FishHistory" },
                { "GET_CASH_IN_URL", BaseUrl + "FishCashIn" },
                { "GET_CASH_OUT_URL", BaseUrl + "FishCashOut" },
                { "GET_DEAD_FISH_IN_DAY", BaseUrl + "FishDeadToday" },
                { "CHANGE_NORMELOR_TO_GEM", BaseUrl + "FishNormelorToGem" },
                { "CHANGE_GEM_TO_NORMELOR", BaseUrl + "FishGemToNormelor" },
                { "GET_SHOP_CAPTCHA", BaseUrl + "FishShopCaptcha" },
                { "VERIFY_SHOP_CAPTCHA", BaseUrl + "FishVerifyCaptcha" }
            };
            routes["FishGameData"] = r => new
            {
                gameParameter = new { BulletVelocity = 20f, NormalShootingVelocity = 200f, AutoShootingVelocity = 300f, NormelorToGemRatio = 1f, GemToNormelorRatio = 1f },
                fishMultiMoney = FishMulti,
                MaskFishMulti = 10,
                LockFunction = new { IsOpenVerifyCaptcha = true, IsOpenTreasure = true },
                ListPrizes = new object[0],
                FishPath = JsonConvert.SerializeObject(new
                {
                    path = new Dictionary<string, object> { { "1", new { id = 1, x = new[] { -700, 0, 700 }, y = new[] { 0, 100, 0 }, radius = new[] { 0f, 0f }, duration = new[] { 10f, 10f } } } },
                    listRoad = new Dictionary<string, object> { { "301", new { id = 301, listRoad = new[] { 1 } } } }
                })
            };
            routes["FishShopCaptcha"] = r =>
            {
                var key = NewToken();
                captchas[key] = random.Next(100, 1000).ToString();
                return new[] { key, Convert.ToBase64String(BlankPng(86, 40)) };
            };
            routes["FishUserInfo"] = r => Signed(r, a => new { error = 0, GemBalance = GemOf(a) });
            routes["FishIpServer"] = r => new { Ip = new Uri(BaseUrl).Authority };
            routes["FishListJackpot"] = r => Fish.Jackpots.Select((j, i) => new { GameRoomID = i + 1, JackpotFund = j }).ToList();
            routes["FishJackpotNormal"] = r => JsonConvert.SerializeObject(string.Join(";", Fish.JackpotsTaken.Select((t, i) => string.Join(",", i + 1, t.Room + 1, t.Seconds, t.NickName, t.Value, t.Time, 1))));
            routes["FishJackpotTaken"] = r => JsonConvert.SerializeObject(string.Join(",", Fish.JackpotsTaken.Select((t, i) => string.Join(",", i + 1, t.NickName, t.Time, t.Room, t.Value, 1))));
            routes["FishRankBattle"] = r => JsonConvert.SerializeObject(string.Empty);
            routes["FishTopWinner"] = r => Fish.Winnings.OrderByDescending(w => w.Value).Select((w, i) => new { rank = i + 1, NickName = w.Key.NickName, PrizeValue = w.Value }).ToList();
            routes["FishHistory"] = r => Signed(r, a => fishHistory.Where(h => h[0] == a.UserName).Select(h => new { Action_time = h[1], Game_type = h[2], Amount = h[3], Description = h[4] }).ToList());
            routes["FishCashIn"] = r => Signed(r, a => Exchanges(a, "gem"));
            routes["FishCashOut"] = r => Signed(r, a => Exchanges(a, "normelor"));
            routes["FishDeadToday"] = r => Signed(r, a => new { fishStore = Fish.KillsOf(a) });
            routes["FishVerifyCaptcha"] = r => Signed(r, a => new { ErrorCode = CaptchaMatches(r) ? 0 : -1, Description = "Mã xác nhận không đúng" });
            routes["FishNormelorToGem"] = r => Signed(r, a => Exchange(r, a, long.Parse(r["AmountNormelor"] ?? "0"), true));
            routes["FishGemToNormelor"] = r => Signed(r, a => Exchange(r, a, long.Parse(r["AmountGem"] ?? "0"), false));
        }

        object Signed(Request r, Func<Account, object> answer)
        {
            if (r.Account != null) return answer(r.Account);
            r.Status = 401;
            return string.Empty;
        }

        object Exchanges(Account account, string to)
        {
            return fishHistory.Where(h => h[0] == account.UserName && h[2] == "exchange-" + to)
                .Select(h => new { CreatedTime = h[1], Description = h[4], Amount = long.Parse(h[3]), Balance = long.Parse(h[5]) }).ToList();
        }

        /// <summary>Normelor to gem (or back) one for one, after the captcha; an amount above the balance is refused.</summary>
        object Exchange(Request r, Account account, long amount, bool toGem)
        {
            if (!CaptchaMatches(r)) return new { ErrorCode = -10, Balance = GemOf(account), BalanceNormelor = account.NormelorBalance };
            var ok = amount > 0 && (toGem ? account.NormelorBalance : GemOf(account)) >= amount;
            if (ok) ExchangeNow(account, amount, toGem);
            return new { ErrorCode = ok ? 0 : -2, Balance = GemOf(account), BalanceNormelor = account.NormelorBalance };
        }

        internal void ExchangeNow(Account account, long amount, bool toGem)
        {
            account.NormelorBalance += toGem ? -amount : amount;
            SetGem(account, GemOf(account) + (toGem ? amount : -amount));
            AddFishHistory(account, toGem ? "exchange-gem" : "exchange-normelor", amount, toGem ? "Normelor → Gem" : "Gem → Normelor", GemOf(account));
        }

        internal void AddFishHistory(Account account, string kind, long amount, string description, long balance)
        {
            lock (gate) fishHistory.Add(new[] { account.UserName, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture), kind, amount.ToString(), description, balance.ToString() });
        }

        internal Account AccountOfCookie(string cookie)
        {
            lock (gate)
            {
                Account account;
                sessions.TryGetValue(cookie ?? string.Empty, out account);
                return account;
            }
        }
    }

    /// <summary>The fish logic server: login, the rooms' lobby, normal and battle rooms, shots, hits, guns, leaving, ping, exchange.</summary>
    public class FishServer : IPhotonServer
    {
        public class Player
        {
            public PhotonPeer Peer;
            public Account Account;
            public Room Room;
            public int Seat;
            public int Gun = 1;
            public long BattleMoney;
            public long Points;
        }

        public class FishAlive
        {
            public int Id;
            public int Type;
            public int Hits;
        }

        public class Room
        {
            public long Id;
            public int Level;
            public int Battle;
            public bool Playing;
            public DateTime StartAt;
            public readonly List<Player> Players = new List<Player>();
            public readonly List<FishAlive> Fish = new List<FishAlive>();
        }

        public class Taken
        {
            public string NickName;
            public int Room;
            public long Value;
            public long Seconds;
            public string Time;
        }

        const string TimeFormat = "dd/MM/yyyy HH:mm:ss.ffff";
        readonly Server server;
        readonly object gate = new object();
        readonly Dictionary<PhotonPeer, Player> players = new Dictionary<PhotonPeer, Player>();
        readonly List<Room> rooms = new List<Room>();
        readonly Dictionary<Account, Dictionary<int, int>> kills = new Dictionary<Account, Dictionary<int, int>>();
        int nextFishId;
        long nextRoomId = 100;

        public readonly long[] Jackpots = { 100000, 1000000, 10000000 };
        public readonly List<Taken> JackpotsTaken = new List<Taken>();
        public readonly Dictionary<Account, long> Winnings = new Dictionary<Account, long>();
        public readonly List<Dictionary<byte, object>> Received = new List<Dictionary<byte, object>>();

        public FishServer(Server server) { this.server = server; }

        public Player PlayerOf(string userName) { lock (gate) return players.Values.FirstOrDefault(p => p.Account != null && p.Account.UserName == userName); }

        public Dictionary<int, int> KillsOf(Account account)
        {
            lock (gate)
            {
                Dictionary<int, int> k;
                return kills.TryGetValue(account, out k) ? new Dictionary<int, int>(k) : new Dictionary<int, int>();
            }
        }

        public bool Connect(PhotonPeer peer)
        {
            lock (gate) players[peer] = new Player { Peer = peer };
            return true;
        }

        public void Disconnect(PhotonPeer peer)
        {
            lock (gate)
            {
                Player player;
                if (players.TryGetValue(peer, out player)) Leave(player);
                players.Remove(peer);
            }
        }

        public void OnOperation(PhotonPeer peer, byte operationCode, Dictionary<byte, object> p)
        {
            lock (gate)
            {
                Received.Add(new Dictionary<byte, object>(p));
                Player player;
                if (operationCode != 100 || !players.TryGetValue(peer, out player)) return;
                int code = (int)p[200];
                if (code != 1 && code != 2 && code != 121 && player.Account == null) return;
                switch (code)
                {
                    case 1: Login(player, p); break;
                    case 2: Register(player, p); break;
                    case 121: Send(player, 121, 1, DateTime.Now.ToString(TimeFormat, CultureInfo.InvariantCulture), 2, p[1]); break;
                    case 0x16: Send(player, 0x26, 1, new[] { 1, 2, 3 }, 2, Jackpots.ToArray()); break;
                    case 3: if ((int)p[2] == 2) JoinBattle(player, (int)p[1]); else Join(player, (int)p[3]); break;
                    case 0x1C: Join(player, 1); break;
                    case 5: Shot(player, (string)p[1]); break;
                    case 8: Hit(player, (string)p[1]); break;
                    case 9: ChangeGun(player, (int)p[1]); break;
                    case 4: Leave(player); Send(player, 4, 1, server.GemOf(player.Account), 2, player.Account.NormelorBalance); break;
                    case 0x17: ExchangeInGame(player, (long)p[1], true); break;
                    case 0x18: ExchangeInGame(player, (long)p[1], false); break;
                }
            }
        }

        /// <summary>[1] user name, [2] the portal's session cookie: a live session of that user logs in.</summary>
        /// <summary>A sign-up with the portal session: the name is taken and the account is logged in, as a login answers.</summary>
        void Register(Player player, Dictionary<byte, object> p)
        {
            var account = server.AccountOfCookie(p[2] as string);
            if (account == null)
            {
                Send(player, 0x1E, 1, 1, 2, 0L);
                return;
            }
            Send(player, 2, 1, p[1]);
            Login(player, new Dictionary<byte, object> { { 1, account.UserName }, { 2, p[2] } });
        }

        void Login(Player player, Dictionary<byte, object> p)
        {
            var account = server.AccountOfCookie(p[2] as string);
            if (account == null || account.UserName != p[1] as string)
            {
                Send(player, 0x1E, 1, 1, 2, 0L);
                return;
            }
            player.Account = account;
            var setting = new Dictionary<string, object>
            {
                { "sitting_1_id", Server.FishSeats[0] }, { "sitting_2_id", Server.FishSeats[1] }, { "sitting_3_id", Server.FishSeats[2] }, { "sitting_4_id", Server.FishSeats[3] },
                { "gun_id_special", Server.FishSpecialGun }, { "gun_id_special_money", 0L }, { "bulletTime", 5 },
                { "baseMoneyArray", Server.FishRoomBase }, { "battleBetArray", Server.FishBattleBet }
            };
            for (int i = 0; i < Server.FishGunIds.Length; i++)
            {
                setting["gun_id_" + (i + 1)] = Server.FishGunIds[i];
                setting["gun_id_" + (i + 1) + "_money"] = Server.FishGunMoney[i];
            }
            Send(player, 1, 8, JsonConvert.SerializeObject(setting), 5, server.GemOf(player.Account));
        }

        /// <summary>A normal room of the level (1 to 3) with a free seat, or a new one; the others see the newcomer.</summary>
        void Join(Player player, int level)
        {
            Leave(player);
            var room = rooms.FirstOrDefault(r => r.Battle == 0 && r.Level == level && r.Players.Count < 4);
            if (room == null)
            {
                rooms.Add(room = new Room { Id = ++nextRoomId, Level = level });
                for (int i = 0; i < 3; i++) room.Fish.Add(NewFish(i % Server.FishMulti.Length + 1));
            }
            player.Room = room;
            player.Seat = Server.FishSeats.First(s => room.Players.All(o => o.Seat != s));
            player.Gun = 1;
            room.Players.Add(player);
            var roomJson = JsonConvert.SerializeObject(new { nameId = "room" + room.Id, roomId = room.Id, money = (long)Server.FishRoomBase[level - 1], isCanJoin = true, typeGame = 1, multiBaseMoney = Server.FishRoomBase[level - 1], roomStatus = 1 });
            Send(player, 3, 1, room.Players.Select(ActorJson).ToArray(), 2, room.Fish.Select(FishText).ToArray(), 3, roomJson, 4, Jackpots[level - 1], 5, room.Players.Select(o => 0f).ToArray());
            foreach (var other in room.Players.Where(o => o != player)) Send(other, 6, 1, ActorJson(player), 2, 0f);
        }

        long Stake(Room room) { return Server.FishBattleBet[room.Battle - 1]; }

        /// <summary>A waiting battle room of the type (1 to 5) with a free seat, or a new one; the stake leaves the gem. The second player starts the countdown.</summary>
        void JoinBattle(Player player, int type)
        {
            Leave(player);
            if (type < 1 || type > Server.FishBattleBet.Length || server.GemOf(player.Account) < Server.FishBattleBet[type - 1]) return;
            var room = rooms.FirstOrDefault(r => r.Battle == type && !r.Playing && r.Players.Count < 4);
            if (room == null)
            {
                rooms.Add(room = new Room { Id = ++nextRoomId, Level = 1, Battle = type });
            }
            player.Room = room;
            player.Seat = Server.FishSeats.First(s => room.Players.All(o => o.Seat != s));
            player.Gun = 1;
            player.BattleMoney = Stake(room);
            player.Points = 0;
            server.SetGem(player.Account, server.GemOf(player.Account) - Stake(room));
            room.Players.Add(player);
            if (room.Players.Count == 2)
            {
                var startAt = room.StartAt = DateTime.Now.AddSeconds(Server.FishBattleWaitSeconds);
                Task.Delay(Server.FishBattleWaitSeconds * 1000).ContinueWith(_ => { lock (gate) if (room.StartAt == startAt) StartBattle(room); });
            }
            Send(player, 0x0E, Waiting(room, 4, Stake(room), 7, room.Id.ToString()));
            foreach (var other in room.Players.Where(o => o != player)) Send(other, 0x0F, Waiting(room));
        }

        /// <summary>The waiting room's players: nicknames, gems, seconds to the start, vip levels, avatars.</summary>
        object[] Waiting(Room room, params object[] more)
        {
            var left = room.Players.Count < 2 ? 0 : (int)Math.Ceiling(Math.Max(0, (room.StartAt - DateTime.Now).TotalSeconds));
            return new object[] { 1, room.Players.Select(o => o.Account.NickName).ToArray(), 2, room.Players.Select(o => server.GemOf(o.Account)).ToArray(), 3, left,
                5, room.Players.Select(o => 0).ToArray(), 6, room.Players.Select(o => o.Account.AvatarID).ToArray() }.Concat(more).ToArray();
        }

        void StartBattle(Room room)
        {
            if (!rooms.Contains(room) || room.Playing || room.Players.Count < 2) return;
            room.Playing = true;
            for (int i = 0; i < 3; i++) room.Fish.Add(NewFish(i % Server.FishMulti.Length + 1));
            var roomJson = JsonConvert.SerializeObject(new { nameId = "battle" + room.Id, roomId = room.Id, money = Stake(room), isCanJoin = false, typeGame = 2, multiBaseMoney = 1, roomStatus = 2 });
            foreach (var p in room.Players)
                Send(p, 0x10, 1, room.Players.Select(ActorJson).ToArray(), 2, room.Fish.Select(FishText).ToArray(), 3, Server.FishBattleSeconds, 4, roomJson);
            Task.Delay(Server.FishBattleSeconds * 1000).ContinueWith(_ => { lock (gate) EndBattle(room); });
        }

        /// <summary>Most points first, equal points share a rank; the first rank shares what is left of everyone's battle money.</summary>
        void EndBattle(Room room)
        {
            if (!room.Playing || room.Players.Count == 0) return;
            room.Playing = false;
            var best = room.Players.Max(p => p.Points);
            var winners = room.Players.Where(p => p.Points == best).ToList();
            var pot = room.Players.Sum(p => p.BattleMoney);
            var board = room.Players.OrderByDescending(p => p.Points).Select(p =>
            {
                var prize = winners.Contains(p) ? pot / winners.Count : 0;
                server.SetGem(p.Account, server.GemOf(p.Account) + prize);
                return string.Join(",", p.Account.NickName, prize - Stake(room), p.Points, 1 + room.Players.Count(o => o.Points > p.Points));
            }).ToArray();
            foreach (var p in room.Players)
            {
                if (winners.Count > 1) Send(p, 0x12, 1, board, 2, server.GemOf(p.Account), 3, true);
                else Send(p, 0x12, 1, board, 2, server.GemOf(p.Account));
                p.BattleMoney = 0;
            }
        }

        FishAlive NewFish(int type) { return new FishAlive { Id = ++nextFishId, Type = type }; }

        string FishText(FishAlive f) { return string.Join(",", f.Id, f.Type, DateTime.Now.ToString(TimeFormat, CultureInfo.InvariantCulture), 301, 0, 1); }

        string ActorJson(Player p)
        {
            return JsonConvert.SerializeObject(new { actorName = p.Account.UserName, nickName = p.Account.NickName, money = server.GemOf(p.Account), battleMoney = p.BattleMoney, peerId = p.Account.AccountID, sittingId = p.Seat, currentGunID = p.Gun, status = 1, viewerType = 0 });
        }

        long Price(Player p) { return Server.FishGunMoney[p.Gun - 1] * (p.Room.Battle > 0 ? 1 : Server.FishRoomBase[p.Room.Level - 1]); }

        long MoneyOf(Player p) { return p.Room.Battle > 0 ? p.BattleMoney : server.GemOf(p.Account); }

        /// <summary>"seat,vx,vy,gun,bulletId,time": the price leaves the shooter's gem (battle money in a battle) and everyone in the room sees the shot.</summary>
        void Shot(Player player, string bullet)
        {
            if (player.Room == null || (player.Room.Battle > 0 && !player.Room.Playing)) return;
            var money = MoneyOf(player);
            if (money < Price(player))
            {
                Send(player, 0x29, 1, money);
                return;
            }
            if (player.Room.Battle > 0) player.BattleMoney -= Price(player);
            else
            {
                server.SetGem(player.Account, money - Price(player));
                Jackpots[player.Room.Level - 1] += Price(player) / 100;
            }
            foreach (var p in player.Room.Players) Send(p, 0x0A, 1, bullet, 2, MoneyOf(player), 4, 0.5f);
        }

        /// <summary>"fishId,gun,bulletId": one more hit; at the fish's multiplier in hits it dies and pays the gun's price times the multiplier (in a battle, to the battle money and the points).</summary>
        void Hit(Player player, string text)
        {
            var parts = text.Split(',');
            var fish = player.Room == null || (player.Room.Battle > 0 && !player.Room.Playing) ? null : player.Room.Fish.FirstOrDefault(f => f.Id == int.Parse(parts[0]));
            if (fish == null)
            {
                Send(player, 0x23, 1, int.Parse(parts[0]));
                return;
            }
            var multi = Server.FishMulti[fish.Type - 1];
            if (++fish.Hits < multi) return;
            var win = Price(player) * multi;
            player.Room.Fish.Remove(fish);
            if (player.Room.Battle > 0)
            {
                player.BattleMoney += win;
                player.Points += win;
            }
            else
            {
                server.SetGem(player.Account, server.GemOf(player.Account) + win);
                long total;
                Winnings.TryGetValue(player.Account, out total);
                Winnings[player.Account] = total + win;
                server.AddFishHistory(player.Account, "kill", win, "Fish " + fish.Type, server.GemOf(player.Account));
            }
            Dictionary<int, int> k;
            if (!kills.TryGetValue(player.Account, out k)) kills[player.Account] = k = new Dictionary<int, int>();
            int count;
            k.TryGetValue(fish.Type, out count);
            k[fish.Type] = count + 1;
            var next = NewFish(fish.Type);
            player.Room.Fish.Add(next);
            foreach (var p in player.Room.Players)
            {
                Send(p, 0x0B, 1, fish.Id, 2, (int)player.Account.AccountID, 3, MoneyOf(player), 4, parts[2], 5, (int)Price(player), 6, player.Points, 7, Jackpots[player.Room.Level - 1]);
                Send(p, 9, 1, new[] { FishText(next) });
            }
        }

        void ChangeGun(Player player, int gun)
        {
            if (player.Room == null || gun < 1 || gun > Server.FishGunIds.Length) return;
            player.Gun = gun;
            foreach (var p in player.Room.Players) Send(p, 0x0D, 1, gun, 2, player.Seat);
        }

        void Leave(Player player)
        {
            var room = player.Room;
            if (room == null) return;
            room.Players.Remove(player);
            player.Room = null;
            if (room.Battle > 0 && !room.Playing)
            {
                server.SetGem(player.Account, server.GemOf(player.Account) + player.BattleMoney);
                player.BattleMoney = 0;
                if (room.Players.Count < 2) room.StartAt = default(DateTime);
                foreach (var p in room.Players) Send(p, 0x11, Waiting(room));
            }
            else foreach (var p in room.Players) Send(p, 7, 1, ActorJson(player));
            if (room.Players.Count == 0) rooms.Remove(room);
        }

        void ExchangeInGame(Player player, long amount, bool toGem)
        {
            if (amount <= 0 || (toGem ? player.Account.NormelorBalance : server.GemOf(player.Account)) < amount) return;
            server.ExchangeNow(player.Account, amount, toGem);
            if (toGem) Send(player, 0x27, 1, server.GemOf(player.Account), 2, player.Account.NormelorBalance);
            else Send(player, 0x28, 1, player.Account.NormelorBalance, 2, server.GemOf(player.Account));
        }

        /// <summary>An operation-100 reply: [200] the code, then key/value pairs.</summary>
        static void Send(Player player, int code, params object[] keyValues)
        {
            var response = new OperationResponse { OperationCode = 100 };
            response.Parameters[200] = code;
            for (int i = 0; i + 1 < keyValues.Length; i += 2) response.Parameters[(byte)(int)keyValues[i]] = keyValues[i + 1];
            player.Peer.SendResponse(response);
        }
    }
}
