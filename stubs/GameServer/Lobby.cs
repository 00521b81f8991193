// Stand-in for the game server's lobby API: jackpot lists, banks and bank top-up, avatar change, the chat hub, the
// client's settings (JsonConfigURL) and the game bundles' folder (its manifest and blank bundles).
using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP.SignalR;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Jackpot
    {
        public int GameID;
        public int RoomID;
        public long JackpotFund;
    }

    public partial class Server
    {
        /// <summary>The slot and fish jackpots, per game and room; each list request adds the bets made since.</summary>
        public readonly List<Jackpot> SlotJackpots = new List<Jackpot>();
        public readonly List<Jackpot> FishingJackpots = new List<Jackpot>();
        public readonly List<string[]> Banks = new List<string[]> { new[] { "Vietcombank", "VCB" }, new[] { "Techcombank", "TCB" }, new[] { "BIDV", "BIDV" } };
        public string LastPaymentUrl;
        /// <summary>The game bundles the content server holds; the manifest gives each a version.</summary>
        public readonly List<string> AssetBundles = new List<string> { "vqrtourcanvas", "olympiatourcanvas" };
        const int ChatVipPoints = 20;
        const int ChatHistory = 50;
        /// <summary>The hub's notice channel, joined at connect whatever screen is open: it has no chat history.</summary>
        const string NoticeChannel = "802972a5-8428-d8ba-2047-84221b7d2210";
        readonly Dictionary<string, List<object>> chatLines = new Dictionary<string, List<object>>();
        readonly Dictionary<string, HashSet<Connection>> chatMembers = new Dictionary<string, HashSet<Connection>>();

        void AddLobbyRoutes()
        {
            long[] roomBase = { 0, 50000, 500000, 5000000 };
            int[] slotGames = { 11, 12, 13, 14 };
            for (int room = 1; room <= 3; room++)
                for (int g = 0; g < slotGames.Length; g++)
                    SlotJackpots.Add(new Jackpot { GameID = slotGames[g], RoomID = room, JackpotFund = roomBase[room] * (1 + (g * room) % slotGames.Length) });
            FishingJackpots.Add(new Jackpot { GameID = 30, RoomID = 1, JackpotFund = 1000000 });

            routes["GetListJackpot"] = r => Grow(SlotJackpots);
            routes["GetListFishingJackpot"] = r => Grow(FishingJackpots);
            routes["GetListBank"] = r => Banks.Select(b => new { BankName = b[0], BankCode = b[1] }).ToList();
            routes["BankTopup"] = BankTopup;
            AddHub("chatHub", Chat);
            routes["JsonConfigURL"] = r => new { Status = 1, ServerMessage = string.Empty, UpdateURL = string.Empty, IapVersion = 1, InReview = 0 };
            routes["AssetBundleUrl"] = r =>
            {
                // The game bundles' folder: its manifest (named after the folder), and each bundle in it, blank.
                var name = r.Path.Split('/').Last();
                if (name == "GameAsset") return "AssetBundleManifest\n" + string.Join("\n", AssetBundles.Select(b => b + " " + Md5(b)));
                if (AssetBundles.Contains(name)) return string.Empty;
                r.Status = 404;
                return "Not found";
            };
            routes["UpdateAvatar"] = r =>
            {
                if (r.Account == null) { r.Status = 401; return "Phiên đăng nhập đã hết hạn"; }
                r.Account.AvatarID = int.Parse(r["AvatarId"]);
                return new { ResponseStatus = 1 };
            };
        }

        /// <summary>Each jackpot grows by a thousandth of its room's bets since the last look; the list comes largest first.</summary>
        List<Jackpot> Grow(List<Jackpot> jackpots)
        {
            foreach (var j in jackpots) j.JackpotFund += j.RoomID * 100;
            return jackpots.OrderByDescending(j => j.JackpotFund).ToList();
        }

        /// <summary>
        /// A bank top-up needs a known bank, a whole amount of at least 10.000 and the captcha; it answers the
        /// address where the player pays. A refusal is plain text, as the client shows it.
        /// </summary>
        object BankTopup(Request r)
        {
            if (r.Account == null) { r.Status = 401; return "Phiên đăng nhập đã hết hạn"; }
            if (!CaptchaMatches(r)) return "Mã xác nhận không đúng";
            if (Banks.All(b => b[1] != r["BankCode"])) return "Vui lòng chọn ngân hàng";
            long amount;
            if (!long.TryParse(r["amount"], out amount) || amount < 10000) return "Số tiền không hợp lệ";
            LastPaymentUrl = BaseUrl + "BankPayment?bank=" + r["BankCode"] + "&amount=" + amount + "&order=" + NewToken();
            return new { ResponseStatus = 1, Message = LastPaymentUrl };
        }

        /// <summary>
        /// The chat: a channel is joined by RegisterChat (a chat channel's last lines come back), refused with -200 when not
        /// logged in, -600 for no channel, -511 below the VIP points; a line sent goes to every member.
        /// </summary>
        object Chat(Connection c, string method, JToken[] args)
        {
            var account = AccountOf(c);
            var channel = (string)args[args.Length - 1] ?? string.Empty;
            switch (method)
            {
                case "RegisterChat":
                    if (account == null) return -200;
                    if (channel.Trim().Length == 0) return -600;
                    if (account.VipPoint < ChatVipPoints) return -511;
                    if (!chatMembers.ContainsKey(channel)) chatMembers[channel] = new HashSet<Connection>();
                    chatMembers[channel].Add(c);
                    if (channel != NoticeChannel) c.Send("chatHub", "listLastMessages", chatLines.TryGetValue(channel, out var lines) ? lines : new List<object>(), channel);
                    return 1;
                case "UnregisterChat":
                    if (chatMembers.ContainsKey(channel)) chatMembers[channel].Remove(c);
                    return null;
                case "SendMessage":
                    if (account == null || !chatMembers.TryGetValue(channel, out var members) || !members.Contains(c)) return false;
                    var line = new { i = channel, n = account.NickName, c = (string)args[0], v = account.VipMemberType, a = 0 };
                    if (!chatLines.ContainsKey(channel)) chatLines[channel] = new List<object>();
                    chatLines[channel].Add(line);
                    if (chatLines[channel].Count > ChatHistory) chatLines[channel].RemoveAt(0);
                    foreach (var member in members) member.Send("chatHub", "receiveMessage", new List<object> { line });
                    return true;
            }
            return null;
        }
    }
}
