// Replacement for BestHTTP's HTTP part (HTTPRequest, HTTPResponse, HTTPMethods, Cookies.Cookie, CookieJar):
// requests are sent through System.Net.Http, cookies are kept per host, and the finished callback runs on
// the Unity stand-in's frame loop, as BestHTTP calls it on Unity's main thread.
using System;
using System.Collections.Generic;
using System.Linq;

using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using BestHTTP.Cookies;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch }
    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false });
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public bool IsCookiesEnabled { get; set; } = true;
        public List<Cookie> Cookies { get; set; } = new List<Cookie>();
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        /// <summary>
        /// This stub never reads ConnectTimeout, while BestHTTP uses it to limit the connection
        /// phase.
        /// </summary>
        public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);
        public byte[] RawData { get; set; }
        public HTTPRequestStates State { get; private set; }
        public HTTPResponse Response { get; private set; }
        public Exception Exception { get; private set; }

        public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get, null) { }
        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback) { }
        public HTTPRequest(Uri uri, HTTPMethods method) : this(uri, method, null) { }
        public HTTPRequest(Uri uri, HTTPMethods method, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = method;
            Callback = callback;
        }

        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
        public void AddHeader(string name, string value) { headers[name] = value; }
        public void SetHeader(string name, string value) { headers[name] = value; }

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Processing;
            var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
            if (RawData != null) message.Content = new ByteArrayContent(RawData);
            else if (fields.Count > 0 || MethodType == HTTPMethods.Post) message.Content = new FormUrlEncodedContent(fields);
            foreach (var h in headers)
                if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && message.Content != null)
                    message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            if (IsCookiesEnabled)
            {
                var sent = CookieJar.Get(Uri).Where(c => Cookies.All(o => o.Name != c.Name)).Concat(Cookies).ToList();
                if (sent.Count > 0) message.Headers.Add("Cookie", string.Join("; ", sent.Select(c => c.Name + "=" + c.Value)));
            }
            var generation = UnityEngine.Host.Generation;
            Task.Run(async () =>
            {
                HTTPResponse response = null;
                try
                {
                    using (var cts = new System.Threading.CancellationTokenSource(Timeout))
                    {
                        var r = await client.SendAsync(message, cts.Token);
                        response = new HTTPResponse((int)r.StatusCode, r.ReasonPhrase, await r.Content.ReadAsByteArrayAsync());
                        if (r.Headers.TryGetValues("Set-Cookie", out var setCookies))
                            foreach (var header in setCookies)
                            {
                                var cookie = Cookie.Parse(header, Uri);
                                response.Cookies.Add(cookie);
                                if (IsCookiesEnabled) CookieJar.Set(Uri, cookie);
                            }
                    }
                }
                catch (Exception ex)
                {
                    // A timeout cancels the token and ends here, so the request finishes in Error,
                    // where BestHTTP reports TimedOut.
                    Exception = ex;
                }
                UnityEngine.Host.Post(() =>
                {
                    Response = response;
                    State = response != null ? HTTPRequestStates.Finished : HTTPRequestStates.Error;
                    Callback?.Invoke(this, response);
                }, generation);
            });
            return this;
        }

        /// <summary>
        /// Abort only sets the state. The send goes on, and its callback later runs and overwrites
        /// State, whereas BestHTTP cancels the request.
        /// </summary>
        public void Abort() { State = HTTPRequestStates.Aborted; }
    }

    public class HTTPResponse
    {
        public HTTPResponse(int statusCode, string message, byte[] data)
        {
            StatusCode = statusCode;
            Message = message;
            Data = data;
        }
        public int StatusCode { get; private set; }
        public string Message { get; private set; }
        public byte[] Data { get; private set; }
        public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }
        public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300 || StatusCode == 304; } }
        public List<Cookie> Cookies { get; } = new List<Cookie>();
    }
}

namespace BestHTTP.Cookies
{
    public class Cookie
    {
        public Cookie(string name, string value) : this(name, value, "/", string.Empty) { }
        public Cookie(string name, string value, string path) : this(name, value, path, string.Empty) { }
        public Cookie(string name, string value, string path, string domain)
        {
            Name = name;
            Value = value;
            Path = path;
            Domain = domain;
        }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Path { get; set; }
        public string Domain { get; set; }

        /// <summary>Reads one Set-Cookie header; the domain defaults to the host that sent it.</summary>
        internal static Cookie Parse(string header, Uri from)
        {
            var parts = header.Split(';').Select(p => p.Trim()).ToArray();
            var eq = parts[0].IndexOf('=');
            var cookie = new Cookie(parts[0].Substring(0, eq), parts[0].Substring(eq + 1), "/", from.Host);
            foreach (var p in parts.Skip(1))
            {
                var kv = p.Split(new[] { '=' }, 2);
                if (kv.Length < 2) continue;
                if (kv[0].Equals("path", StringComparison.OrdinalIgnoreCase)) cookie.Path = kv[1];
                if (kv[0].Equals("domain", StringComparison.OrdinalIgnoreCase)) cookie.Domain = kv[1];
            }
            return cookie;
        }

        public override string ToString() { return Name + "=" + Value; }
    }

    /// <summary>The cookies received, kept per host.</summary>
    public static class CookieJar
    {
        static readonly Dictionary<string, Dictionary<string, Cookie>> hosts = new Dictionary<string, Dictionary<string, Cookie>>();

        public static void Set(Uri uri, Cookie cookie)
        {
            lock (hosts)
            {
                if (!hosts.TryGetValue(uri.Host, out var jar)) hosts[uri.Host] = jar = new Dictionary<string, Cookie>();
                jar[cookie.Name] = cookie;
            }
        }

        public static List<Cookie> Get(Uri uri)
        {
            lock (hosts) return hosts.TryGetValue(uri.Host, out var jar) ? jar.Values.ToList() : new List<Cookie>();
        }

        public static void Clear()
        {
            lock (hosts) hosts.Clear();
        }
    }
}
