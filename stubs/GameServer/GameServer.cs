// Stand-in for the portal's game server: an HTTP listener on 127.0.0.1 at a free port for the web API, and
// the in-process peer of the SignalR stand-in for the hubs. It answers from what the client sends; it is not
// the real server. The client finds it through GAME_SERVER_URL (DomainConfig puts each slot's name after it).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using BestHTTP.SignalR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Keeps all of its state in memory behind one lock, which every route and hub handler runs
    /// under: accounts keyed by user name without regard to case, session cookies, and pending
    /// captcha and OTP codes. Start adds three accounts, then Listen frees a port by briefly
    /// binding port 0, registers the routes and starts a background loop that passes each request
    /// to the thread pool. Handle merges query and form-encoded body fields, finds the account from
    /// the cookie and picks a route by the path's first segment. It sends a string result as text
    /// and anything else as JSON, and a handler's exception becomes a 500 with its message.
    /// </summary>
    public class Account
    {
        public long AccountID;
        public string UserName;
        public string NickName;
        public long NormelorBalance;
        public long CoinBalance;
        public int AvatarID;
        public int VipMemberType;
        [JsonIgnore] public long VipPoint;
        public object Profile { get { return new { TotalVipPoint = VipPoint }; } }
        [JsonIgnore] public string Password;
        [JsonIgnore] public bool UsesOtp;
        [JsonIgnore] public int FailedLogins;
    }

    public partial class Server : IHubServer
    {
        public const string CookieName = ".localhost";
        const int FailuresBeforeCaptcha = 3;

        readonly HttpListener listener = new HttpListener();
        readonly object gate = new object();
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Account> sessions = new Dictionary<string, Account>();
        readonly Dictionary<string, string> captchas = new Dictionary<string, string>();
        readonly Dictionary<string, KeyValuePair<Account, string>> otps = new Dictionary<string, KeyValuePair<Account, string>>();
        readonly Dictionary<string, Func<Request, object>> routes = new Dictionary<string, Func<Request, object>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Func<Connection, string, JToken[], object>> hubs = new Dictionary<string, Func<Connection, string, JToken[], object>>(StringComparer.OrdinalIgnoreCase);
        readonly Random random = new Random();
        long nextAccountId = 1000;

        public string BaseUrl { get; private set; }

        /// <summary>Starts the server on a free loopback port with its demo accounts, and makes it the hubs' peer.</summary>
        public static Server Start()
        {
            var server = new Server();
            server.AddAccount("player1", "123456", 50000, 2000).VipPoint = 100;
            server.AddAccount("player2", "abc123", 1200, 0);
            server.AddAccount("otpuser", "123456", 300, 0).UsesOtp = true;
            server.Listen();
            Connection.Server = server;
            return server;
        }

        public Account AddAccount(string userName, string password, long normelor, long coin)
        {
            lock (gate)
            {
                var account = new Account { AccountID = ++nextAccountId, UserName = userName, NickName = userName, Password = password, NormelorBalance = normelor, CoinBalance = coin };
                accounts[userName] = account;
                return account;
            }
        }

        /// <summary>The text of a captcha image (a person reads it off the image; the image here is blank).</summary>
        public string CaptchaText(string key) { lock (gate) return captchas.TryGetValue(key ?? string.Empty, out var text) ? text : null; }

        /// <summary>The code last sent (by SMS, in the real service) to an account that logs in with an OTP.</summary>
        public string SentOtp(string userName) { lock (gate) return otps.Values.Where(o => o.Key.UserName == userName).Select(o => o.Value).LastOrDefault(); }

        public int SentAvatar(string userName) { lock (gate) return accounts[userName].AvatarID; }

        public Account AccountNamed(string userName) { lock (gate) return accounts[userName]; }

        void Listen()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            AddAccountRoutes();
            AddLobbyRoutes();
            AddCardGameRoutes();
            AddPokerTournamentRoutes();
            AddSlotRoutes();
            AddSlotTournamentRoutes();
            AddMiniGameRoutes();
            AddCytaLorRoutes();
            AddObroTorRoutes();
            AddLuckyWildRoutes();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            if (Connection.Server == this) Connection.Server = null;
            listener.Stop();
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try { Handle(context); }
                    catch (Exception) { } // the listener was stopped while answering
                });
            }
        }

        public class Request
        {
            public string Path;
            public Dictionary<string, string> Form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public Account Account;
            public string SetCookie;
            public int Status = 200;
            public string this[string name] { get { return Form.TryGetValue(name, out var v) ? v : null; } }
        }

        void Handle(HttpListenerContext context)
        {
            var request = new Request { Path = context.Request.Url.AbsolutePath.Trim('/') };
            foreach (var pair in context.Request.QueryString.AllKeys.Where(k => k != null)) request.Form[pair] = context.Request.QueryString[pair];
            if (context.Request.HasEntityBody)
            {
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    foreach (var field in reader.ReadToEnd().Split('&').Where(f => f.Length > 0))
                    {
                        var kv = field.Split(new[] { '=' }, 2);
                        request.Form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : string.Empty;
                    }
                }
            }
            var cookie = context.Request.Cookies[CookieName];
            lock (gate) if (cookie != null) sessions.TryGetValue(cookie.Value, out request.Account);

            object body;
            var route = request.Path.Split('/')[0];
            if (!routes.TryGetValue(route, out var handler))
            {
                request.Status = 404;
                body = "Not found";
            }
            else
            {
                try { lock (gate) body = handler(request); }
                catch (Exception ex) { request.Status = 500; body = ex.Message; }
            }
            var text = body as string ?? JsonConvert.SerializeObject(body);
            var bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = request.Status;
            if (request.SetCookie != null) context.Response.Headers.Add("Set-Cookie", CookieName + "=" + request.SetCookie + "; path=/");
            // Each answer closes its connection, so no kept-alive connection is dropped under a later request.
            context.Response.KeepAlive = false;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        string NewToken() { return Guid.NewGuid().ToString("N"); }

        string NewSession(Request request, Account account)
        {
            var id = NewToken();
            sessions[id] = account;
            request.SetCookie = id;
            return id;
        }

        /// <summary>A captcha: its key and a blank PNG image, as the client's ["key", "base64"] pair.</summary>
        object NewCaptcha()
        {
            var key = NewToken();
            captchas[key] = random.Next(1000, 10000).ToString();
            return new[] { key, Convert.ToBase64String(BlankPng(86, 40)) };
        }

        bool CaptchaMatches(Request request)
        {
            var key = request["verify"] ?? string.Empty;
            var ok = captchas.TryGetValue(key, out var text) && text == request["captcha"];
            captchas.Remove(key);
            return ok;
        }

        static string Md5(string text)
        {
            using (var md5 = MD5.Create()) return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        void AddAccountRoutes()
        {
            routes["GetCaptchaUrl"] = r => NewCaptcha();
            routes["GetAccountCaptcha"] = r => NewCaptcha();
            routes["GetCaptChaTieu"] = r => NewCaptcha();
            routes["LoginUrl"] = Login;
            routes["CheckOTP"] = CheckOtp;
            routes["RegisterUrl"] = Register;
            routes["GetAccountInfoUrl"] = r =>
            {
                if (r.Account != null) return r.Account;
                r.Status = 401;
                return string.Empty;
            };
            routes["LogoutUrl"] = r =>
            {
                foreach (var s in sessions.Where(s => s.Value == r.Account).Select(s => s.Key).ToList()) sessions.Remove(s);
                return string.Empty;
            };
        }

        /// <summary>
        /// A wrong password counts against the account; from the third, the account must also answer a captcha.
        /// An account with OTP gets a token and the code goes out; the others get the session cookie.
        /// </summary>
        object Login(Request r)
        {
            accounts.TryGetValue(r["username"] ?? string.Empty, out var account);
            if (account != null && account.FailedLogins >= FailuresBeforeCaptcha && !CaptchaMatches(r))
                return new { AccountID = 0, CaptchaRequired = true, Message = "Vui lòng nhập mã xác nhận" };
            if (account == null || account.Password != r["password"] || Md5(account.Password) != r["passwordMD5"])
            {
                if (account != null) account.FailedLogins++;
                return new { AccountID = 0, CaptchaRequired = account != null && account.FailedLogins >= FailuresBeforeCaptcha, Message = "Tài khoản hoặc mật khẩu không đúng" };
            }
            account.FailedLogins = 0;
            if (account.UsesOtp)
            {
                var token = NewToken();
                otps[token] = new KeyValuePair<Account, string>(account, random.Next(100000, 1000000).ToString());
                return new { account.AccountID, account.UserName, IsOtp = 1, OtpToken = token };
            }
            NewSession(r, account);
            return account;
        }

        object CheckOtp(Request r)
        {
            if (!otps.TryGetValue(r["otpToken"] ?? string.Empty, out var pending) || pending.Value != r["otp"])
                return new { AccountID = 0, Message = "Mã OTP không đúng" };
            otps.Remove(r["otpToken"]);
            NewSession(r, pending.Key);
            return pending.Key;
        }

        /// <summary>A refused sign-up answers plain text, as the client shows it.</summary>
        object Register(Request r)
        {
            if (!CaptchaMatches(r)) return "Mã xác nhận không đúng";
            var name = r["username"] ?? string.Empty;
            if (name.Length < 4 || (r["password"] ?? string.Empty).Length < 6) return "Tài khoản hoặc mật khẩu không hợp lệ";
            if (accounts.ContainsKey(name)) return "Tài khoản đã tồn tại";
            var account = AddAccount(name, r["password"], 0, 0);
            NewSession(r, account);
            return account;
        }

        /// <summary>A blank (white) PNG of the given size: the captcha's placeholder image.</summary>
        static byte[] BlankPng(int width, int height)
        {
            var raw = new byte[(width * 3 + 1) * height];
            for (int i = 0; i < raw.Length; i++) raw[i] = (byte)(i % (width * 3 + 1) == 0 ? 0 : 255);
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4];
            WriteInt(len, 0, data.Length);
            s.Write(len, 0, 4);
            var typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(typed, 0, typed.Length);
            uint crc = 0xffffffff;
            foreach (var b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            var c = new byte[4];
            WriteInt(c, 0, (int)~crc);
            s.Write(c, 0, 4);
        }

        // Each area's routes and hubs, in its own file (stubs/GameServer/<Area>.cs).
        partial void AddCardGameRoutes();
        partial void AddPokerTournamentRoutes();
        partial void AddSlotRoutes();
        partial void AddSlotTournamentRoutes();
        partial void AddMiniGameRoutes();
        partial void AddCytaLorRoutes();
        partial void AddObroTorRoutes();
        partial void AddLuckyWildRoutes();

        /// <summary>The open hub connections; a hub pushes to one with connection.Send(hub, method, args).</summary>
        public readonly List<Connection> Connections = new List<Connection>();

        // The hubs' peer: each area's hub registers its methods here.
        public void AddHub(string name, Func<Connection, string, JToken[], object> handler) { hubs[name] = handler; }

        public object Invoke(Connection connection, string hub, string method, JToken[] args)
        {
            if (!hubs.TryGetValue(hub, out var handler)) throw new Exception("Unknown hub " + hub);
            lock (gate) return handler(connection, method, args);
        }

        public void Connected(Connection connection) { lock (gate) Connections.Add(connection); }
        public void Closed(Connection connection) { lock (gate) Connections.Remove(connection); }

        /// <summary>The account whose session cookie a hub connection carries.</summary>
        public Account AccountOf(Connection connection)
        {
            lock (gate)
            {
                Account account = null;
                if (connection.AuthenCookie != null) sessions.TryGetValue(connection.AuthenCookie.Value ?? string.Empty, out account);
                return account;
            }
        }
    }
}
