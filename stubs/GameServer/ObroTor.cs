// Stand-in for the fish game ObroTor's servers: the Fishing2 web API (config, game data, logic server address,
// history, top wins, top jackpots, jackpot value) and the logic server the Photon stand-in reaches under the
// application name "BaseLogic". Every message is operation 100 with its code in key 200. Rooms, fish, balances
// and history live in this stand-in; a fish dies on the hit that brings its hits to its multiplier.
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
        public const string ObroTorAppName = "BaseLogic";
        public static readonly long[] ObroTorGunMoney = { 10, 20, 50, 100, 200, 500, 1000, 2000, 5000 };
        public static readonly int[] ObroTorMultiplier = { 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15, 18, 20, 25, 30, 40, 50 };
        public static readonly long[] ObroTorDoubleAmount = { 100, 500, 1000 };
        public const int ObroTorTargetSeconds = 5;
        const int ObroTorFishPerRoom = 6;

        public ObroTorServer ObroTor { get; private set; }

        partial void AddObroTorRoutes()
        {
            ObroTor = new ObroTorServer(this);
            lock (PhotonPeer.Servers) PhotonPeer.Servers[ObroTorAppName] = ObroTor;
            routes["Serverfishing2Url"] = r => new
            {
                GetGameDataUrl = BaseUrl + "Fishing2GameData",
                GetServerLogicIp = BaseUrl + "Fishing2ServerIp",
                UpdateAvatarUrl = BaseUrl + "UpdateAvatarUrl",
                GetUserPlayHistory = BaseUrl + "Fishing2PlayHistory",
                GetUserCashIn = BaseUrl + "Fishing2CashIn",
                GetUserCashOut = BaseUrl + "Fishing2CashOut",
                GetTopRankingUrl = BaseUrl + "Fishing2TopJackpot",
                GetTopInterestRanking = BaseUrl + "Fishing2TopWin",
                GetJackpotValue = BaseUrl + "Fishing2JackpotValue"
            };
            routes["Fishing2GameData"] = r => ObroTorGameData();
            routes["Fishing2ServerIp"] = r => new { IpRaw = "127.0.0.1:5055" };
            routes["Fishing2JackpotValue"] = r => ObroTor.Fund.ToString();
            routes["Fishing2PlayHistory"] = r => ObroTorSignedIn(r, a => ObroTor.Plays.Where(p => p.Account == a).Select(p => p.Model).Reverse().ToArray());
            routes["Fishing2CashIn"] = r => ObroTorSignedIn(r, a => ObroTor.Cash.Where(c => c.Account == a && c.Model.Amount > 0).Select(c => c.Model).Reverse().ToArray());
            routes["Fishing2CashOut"] = r => ObroTorSignedIn(r, a => ObroTor.Cash.Where(c => c.Account == a && c.Model.Amount < 0).Select(c => c.Model).Reverse().ToArray());
            routes["Fishing2TopWin"] = r => ObroTor.Wins.GroupBy(w => w.Key).Select(g => new { g.Key.NickName, PrizeValue = g.Max(w => w.Value) })
                .OrderByDescending(w => w.PrizeValue).Take(50).ToArray();
            routes["Fishing2TopJackpot"] = r => string.Join(";", ObroTor.Jackpots.Select(j => "0,0,0," + j));
        }

        /// <summary>
        /// The answer for the caller: the client sends these requests without its cookie, so the caller is the
        /// player signed in to the logic server. With none, the 303 error body the client shows.
        /// </summary>
        object ObroTorSignedIn(Request r, Func<Account, object> answer)
        {
            var account = r.Account ?? ObroTor.LastSignedIn;
            if (account != null) return answer(account);
            r.Status = 303;
            return new { ErrorCode = -1, Description = "Phiên đăng nhập đã hết hạn" };
        }

        object ObroTorGameData()
        {
            var path = new Dictionary<string, object>();
            var roads = new Dictionary<string, object>();
            // Straight swims across the table at five heights; road 301 is the client's fallback.
            for (int i = 0; i < 5; i++)
            {
                int y = -240 + i * 120;
                path[(i + 1).ToString()] = new { id = i + 1, x = new[] { -800, 0, 800 }, y = new[] { y, y + 40, y }, radius = new[] { 0f, 0f }, duration = new[] { 100f, 100f } };
                roads[(301 + i).ToString()] = new { id = 301 + i, listRoad = new[] { i + 1 } };
            }
            return new
            {
                ListGunMoney = ObroTorGunMoney,
                FishPath = JsonConvert.SerializeObject(new { path, listRoad = roads }),
                FishMultiMoney = ObroTorMultiplier,
                GameParameter = new { ChangeGunDelayTime = 300, BulletVelocity = 1000f, NormalShootingVelocity = 200, AutoShootingVelocity = 300 },
                GameFeature = new { PlaygameStatus = 2, UserProfileStatus = 2, HistoryPlayStatus = 2, RankStatus = 2, HelpStatus = 2, LobbyShopStatus = 2, InGameShopStatus = 2 },
                ClientGameConfig = new { GemMinToShot = (int)ObroTorGunMoney[0], GemMinToExchangeToNormelor = 1000, NormelorMinToExchangeToGem = 1000, ListShopValueGemtorik = new[] { 1000, 5000 }, ListShopValueRiktoGem = new[] { 1000, 5000 }, TimeExistLobby = 600 },
                JackpotTakeRatePerGun = ObroTorGunMoney.Select(m => 1000).ToArray(),
                TargetObjectItemInfo = new[] { ObroTorTargetSeconds, ObroTorTargetSeconds },
                ListDoubleFishAmount = ObroTorDoubleAmount,
                TimeExistLobby = 600
            };
        }

        /// <summary>The fish logic server: players, rooms and fish.</summary>
        public class ObroTorServer : IPhotonServer
        {
            readonly Server server;
            readonly Dictionary<PhotonPeer, ObroTorPlayer> players = new Dictionary<PhotonPeer, ObroTorPlayer>();
            readonly List<ObroTorRoom> rooms = new List<ObroTorRoom>();
            public readonly List<(Account Account, ObroTorHistoryPlay Model)> Plays = new List<(Account, ObroTorHistoryPlay)>();
            public readonly List<(Account Account, ObroTorHistoryCash Model)> Cash = new List<(Account, ObroTorHistoryCash)>();
            public readonly List<KeyValuePair<Account, long>> Wins = new List<KeyValuePair<Account, long>>();
            public readonly List<string> Jackpots = new List<string>();
            public long Fund = 10000000;
            public Account LastSignedIn;
            int nextFishId;
            long nextRoomId;

            public ObroTorServer(Server server) { this.server = server; }

            public bool Connect(PhotonPeer peer) { lock (server.gate) players[peer] = new ObroTorPlayer { Peer = peer }; return true; }

            public void Disconnect(PhotonPeer peer)
            {
                lock (server.gate)
                {
                    if (players.TryGetValue(peer, out var p)) Leave(p);
                    players.Remove(peer);
                }
            }

            /// <summary>The room a user sits in, or null.</summary>
            public ObroTorRoom RoomOf(string userName) { lock (server.gate) return players.Values.FirstOrDefault(p => p.Account != null && p.Account.UserName == userName)?.Room; }

            public void OnOperation(PhotonPeer peer, byte operationCode, Dictionary<byte, object> request)
            {
                if (operationCode != 100) return;
                lock (server.gate)
                {
                    var p = players[peer];
                    int code = Convert.ToInt32(request[200]);
                    if (code != 1 && code != 121 && p.Account == null) return;
                    switch (code)
                    {
                        case 1: Login(p, request); break;
                        case 2: Join(p, Convert.ToInt32(request[1])); break;
                        case 3: Leave(p); break;
                        case 4: Shot(p, (string)request[1]); break;
                        case 6: Hit(p, (string)request[1]); break;
                        case 7: ChangeGun(p, Convert.ToInt32(request[1])); break;
                        case 9: UpdateInfo(p); break;
                        case 15: if (p.Room != null) Room(p.Room, 23, (1, (int)p.Account.AccountID), (2, (string)request[1])); break;
                        case 20: LockFish(p); break;
                        case 22: Send(p, 35, (1, ObroTorDoubleAmount), (2, ObroTorDoubleAmount.Select(a => p.DoublePot >= a).ToArray()), (3, p.Account.CoinBalance)); break;
                        case 23: Double(p, Convert.ToInt64(request[1])); break;
                        case 121: Send(p, 121, (2, (string)request[1]), (3, Now())); break;
                    }
                }
            }

            static string Now() { return DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.ffff", CultureInfo.InvariantCulture); }

            void Login(ObroTorPlayer p, Dictionary<byte, object> request)
            {
                Account account;
                server.sessions.TryGetValue(request[2] as string ?? string.Empty, out account);
                if (account == null || account.UserName != request[1] as string)
                {
                    Send(p, 4, (1, "Phiên đăng nhập không hợp lệ"), (2, 1));
                    return;
                }
                p.Account = account;
                LastSignedIn = account;
                var config = new Dictionary<string, object>();
                for (int i = 1; i <= 4; i++) config["sitting_" + i + "_id"] = i;
                for (int i = 1; i <= 9; i++)
                {
                    config["gun_id_" + i] = i;
                    config["gun_id_" + i + "_money"] = ObroTorGunMoney[i - 1];
                }
                config["fishMultiMoney"] = ObroTorMultiplier;
                var model = new { playerId = (int)account.AccountID, username = account.UserName, account.NickName, outGameBalance = account.NormelorBalance, playerInGameBalance = account.CoinBalance, currentLevel = account.VipMemberType, avatarId = account.AvatarID };
                Send(p, 1, (1, true), (2, JsonConvert.SerializeObject(model)), (3, JsonConvert.SerializeObject(config)));
            }

            void Join(ObroTorPlayer p, int roomType)
            {
                if (p.Room != null) return;
                var room = rooms.FirstOrDefault(r => r.Type == roomType && r.Seats.Any(s => s == null));
                if (room == null)
                {
                    room = new ObroTorRoom { Id = ++nextRoomId, Type = roomType };
                    rooms.Add(room);
                    for (int i = 0; i < ObroTorFishPerRoom; i++) NewFish(room, i);
                }
                int seat = Array.IndexOf(room.Seats, null);
                room.Seats[seat] = p;
                p.Room = room;
                p.Seat = seat + 1;
                p.Gun = 1;
                p.Items = 1;
                p.Won = 0;
                // Key 1 holds every seated player, the joiner too: a player missing from it is a viewer.
                var seated = room.Players.Select(o => JsonConvert.SerializeObject(o.Actor())).ToArray();
                var roomJson = JsonConvert.SerializeObject(new { roomId = room.Id, string_roomId = room.Id.ToString(), typeRoom = roomType });
                Send(p, 2, (1, seated), (2, room.Fish.Values.Select(f => f.Text).ToArray()), (3, roomJson), (4, Fund), (5, JsonConvert.SerializeObject(p.Actor())), (6, p.Items), (7, Fund));
                foreach (var o in room.Players.Where(o => o != p)) Send(o, 5, (1, JsonConvert.SerializeObject(p.Actor())));
                Cash.Add((p.Account, new ObroTorHistoryCash { CreatedTime = DateTime.Now, Amount = p.Account.CoinBalance, Balance = p.Account.CoinBalance, Description = "Vào phòng " + room.Id }));
            }

            void Leave(ObroTorPlayer p)
            {
                var room = p.Room;
                if (room == null) return;
                room.Seats[p.Seat - 1] = null;
                p.Room = null;
                foreach (var o in room.Players) Send(o, 6, (1, JsonConvert.SerializeObject(p.Actor())));
                if (!room.Players.Any()) rooms.Remove(room);
                Plays.Add((p.Account, new ObroTorHistoryPlay { Action_time = Now(), Room_id = room.Id.ToString(), Amount = p.Won.ToString(), Description = "Bắn cá" }));
                Cash.Add((p.Account, new ObroTorHistoryCash { CreatedTime = DateTime.Now, Amount = -p.Account.CoinBalance, Balance = p.Account.CoinBalance, Description = "Rời phòng " + room.Id }));
                if (players.ContainsKey(p.Peer) && p.Peer.Connected) Send(p, 3, (1, p.Account.CoinBalance), (2, p.Account.NormelorBalance));
            }

            /// <summary>"seat,vx,vy,gun,bulletId,time,targetFishId": the gun's cost is taken and the shot goes to the room.</summary>
            void Shot(ObroTorPlayer p, string bullet)
            {
                if (p.Room == null) return;
                var cost = ObroTorGunMoney[p.Gun - 1];
                if (p.Account.CoinBalance < cost)
                {
                    Send(p, 22);
                    return;
                }
                p.Account.CoinBalance -= cost;
                p.Won -= cost;
                Fund += cost / 100;
                Room(p.Room, 8, (1, bullet), (2, p.Account.CoinBalance));
            }

            /// <summary>"fishId,gun,bulletId": a fish dies on the hit that brings its hits to its multiplier, and pays multiplier × gun cost.</summary>
            void Hit(ObroTorPlayer p, string hit)
            {
                if (p.Room == null) return;
                var parts = hit.Split(',');
                int fishId = int.Parse(parts[0]);
                int gun = Math.Max(1, Math.Min(9, int.Parse(parts[1])));
                if (!p.Room.Fish.TryGetValue(fishId, out var fish))
                {
                    Send(p, 17, (1, fishId));
                    return;
                }
                var multiplier = ObroTorMultiplier[(fish.Type - 1) % ObroTorMultiplier.Length];
                if (++fish.Hits < multiplier) return;
                int money = (int)(multiplier * ObroTorGunMoney[gun - 1]);
                p.Account.CoinBalance += money;
                p.Won += money;
                p.DoublePot += money;
                p.Room.Fish.Remove(fishId);
                Wins.Add(new KeyValuePair<Account, long>(p.Account, money));
                float energy = Math.Min(1f, (float)p.DoublePot / ObroTorDoubleAmount[ObroTorDoubleAmount.Length - 1]);
                Room(p.Room, 9, (1, hit), (2, (int)p.Account.AccountID), (3, p.Account.CoinBalance), (4, money), (5, Fund), (6, energy), (7, Fund));
                if (p.DoublePot >= ObroTorDoubleAmount[0] && p.DoublePot - money < ObroTorDoubleAmount[0]) Send(p, 37);
                Room(p.Room, 7, (1, new[] { NewFish(p.Room, fishId) }));
            }

            string NewFish(ObroTorRoom room, int seed)
            {
                var fish = new ObroTorFish { Id = ++nextFishId, Type = 1 + seed % 5 };
                fish.Text = string.Join(",", fish.Id, fish.Type, Now(), 301 + seed % 5, 20, 1);
                room.Fish[fish.Id] = fish;
                return fish.Text;
            }

            /// <summary>Gun ids run 1 to 9.</summary>
            void ChangeGun(ObroTorPlayer p, int gun)
            {
                if (p.Room == null || gun < 1 || gun > 9) return;
                p.Gun = gun;
                Room(p.Room, 11, (1, (int)p.Account.AccountID), (2, gun), (3, Fund), (4, Fund));
            }

            void UpdateInfo(ObroTorPlayer p)
            {
                if (p.Room == null) return;
                Send(p, 12, (1, p.Room.Players.Select(o => JsonConvert.SerializeObject(o.Actor())).ToArray()), (2, p.Room.Fish.Values.Select(f => f.Text).ToArray()), (3, p.Items));
            }

            /// <summary>A lock-fish item starts the player's target turn, which ends after ObroTorTargetSeconds.</summary>
            void LockFish(ObroTorPlayer p)
            {
                if (p.Room == null || p.Items <= 0 || p.Targeting) return;
                p.Items--;
                p.Targeting = true;
                Send(p, 28, (1, 1), (2, p.Items));
                Room(p.Room, 29, (1, (int)p.Account.AccountID));
                var room = p.Room;
                Task.Delay(ObroTorTargetSeconds * 1000).ContinueWith(_ =>
                {
                    lock (server.gate)
                    {
                        p.Targeting = false;
                        if (p.Room == room) Room(room, 30, (1, (int)p.Account.AccountID));
                    }
                });
            }

            /// <summary>A bet of a reached amount of the x2 pot: the pot is spent, and every second bet wins twice the bet.</summary>
            void Double(ObroTorPlayer p, long bet)
            {
                if (!ObroTorDoubleAmount.Contains(bet) || p.DoublePot < bet) return;
                p.DoublePot = 0;
                bool win = ++p.Doubles % 2 == 1;
                if (win) p.Account.CoinBalance += bet * 2;
                Send(p, 36, (1, win ? 1 : 0), (2, bet), (3, p.Account.CoinBalance));
            }

            void Room(ObroTorRoom room, int code, params (byte, object)[] values) { foreach (var o in room.Players) Send(o, code, values); }

            void Send(ObroTorPlayer p, int code, params (byte, object)[] values)
            {
                var response = new OperationResponse { OperationCode = 100 };
                response[200] = code;
                foreach (var (key, value) in values) response[key] = value;
                p.Peer.SendResponse(response);
            }
        }

        public class ObroTorPlayer
        {
            public PhotonPeer Peer;
            public Account Account;
            public ObroTorRoom Room;
            public int Seat, Gun = 1, Items, Doubles;
            public long Won, DoublePot;
            public bool Targeting;

            public object Actor()
            {
                return new { money = Account.CoinBalance, peerId = Account.AccountID, sittingId = Seat, currentGunID = Gun, actorName = Account.UserName, nickName = Account.NickName, avatarID = Account.AvatarID };
            }
        }

        public class ObroTorRoom
        {
            public long Id;
            public int Type;
            public readonly ObroTorPlayer[] Seats = new ObroTorPlayer[4];
            public readonly Dictionary<int, ObroTorFish> Fish = new Dictionary<int, ObroTorFish>();
            public IEnumerable<ObroTorPlayer> Players { get { return Seats.Where(s => s != null); } }
        }

        public class ObroTorFish
        {
            public int Id, Type, Hits;
            public string Text;
        }

        public class ObroTorHistoryPlay
        {
            public string Action_time, Room_id, Amount, Description;
        }

        public class ObroTorHistoryCash
        {
            public DateTime CreatedTime;
            public long Amount, Balance;
            public string Description;
        }
    }
}
