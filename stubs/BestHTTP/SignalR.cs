// In-process stand-in for BestHTTP.SignalR (Connection, ConnectionStates, Hubs.Hub, Messages): there is no
// socket; the peer is the game-server stand-in, set as Connection.Server. A client's Call reaches the server's
// Invoke, and the server's messages reach the hub's On handlers. Arguments and results cross as JSON, as on
// the wire, and every callback runs on the Unity stand-in's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BestHTTP.SignalR
{
    public enum ConnectionStates { Initial, Authenticating, Negotiating, Connecting, Connected, Reconnecting, Redirected, Closing, Closed }

    public delegate void OnConnectedDelegate(Connection connection);
    public delegate void OnClosedDelegate(Connection connection);
    public delegate void OnErrorDelegate(Connection connection, string error);
    public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);

    /// <summary>The server side of the in-process connection (the game-server stand-in implements it).</summary>
    public interface IHubServer
    {
        /// <summary>Answers a hub call: the result, or an exception whose message is the failure.</summary>
        object Invoke(Connection connection, string hub, string method, JToken[] args);
        void Connected(Connection connection);
        void Closed(Connection connection);
    }

    public class Connection
    {
        public static IHubServer Server;

        public Connection(Uri uri, params Hub[] hubs)
        {
            Uri = uri;
            Hubs = hubs;
            foreach (var hub in hubs) hub.Connection = this;
        }

        public Uri Uri { get; private set; }
        public Hub[] Hubs { get; private set; }
        public ConnectionStates State { get; private set; }
        public Cookies.Cookie AuthenCookie { get; set; }
        public Hub this[string hubName] { get { return Hubs.FirstOrDefault(h => string.Equals(h.Name, hubName, StringComparison.OrdinalIgnoreCase)); } }

        public event OnConnectedDelegate OnConnected;
        public event OnClosedDelegate OnClosed;
        public event OnErrorDelegate OnError;
        public event OnStateChanged OnStateChanged;
        public event OnConnectedDelegate OnReconnecting;
        public event OnConnectedDelegate OnReconnected;

        public void Open()
        {
            if (State == ConnectionStates.Connected || State == ConnectionStates.Connecting) return;
            SetState(ConnectionStates.Connecting);
            UnityEngine.Host.Post(() =>
            {
                if (Server == null)
                {
                    OnError?.Invoke(this, "No server at " + Uri);
                    SetState(ConnectionStates.Closed);
                    OnClosed?.Invoke(this);
                    return;
                }
                SetState(ConnectionStates.Connected);
                Server.Connected(this);
                OnConnected?.Invoke(this);
            });
        }

        public void Close()
        {
            if (State == ConnectionStates.Closed) return;
            SetState(ConnectionStates.Closed);
            if (Server != null) Server.Closed(this);
            OnClosed?.Invoke(this);
        }

        /// <summary>Called by the server stand-in: the connection drops and comes back.</summary>
        public void Reconnect()
        {
            SetState(ConnectionStates.Reconnecting);
            OnReconnecting?.Invoke(this);
            UnityEngine.Host.Post(() =>
            {
                SetState(ConnectionStates.Connected);
                OnReconnected?.Invoke(this);
            });
        }

        void SetState(ConnectionStates state)
        {
            var old = State;
            State = state;
            if (old != state) OnStateChanged?.Invoke(this, old, state);
        }

        /// <summary>Called by the server stand-in: a message for one hub of this connection.</summary>
        public void Send(string hub, string method, params object[] args)
        {
            var target = this[hub];
            if (target == null) return;
            var message = new MethodCallMessage(hub, method, args.Select(a => a == null ? JValue.CreateNull() : JToken.FromObject(a)).Cast<object>().ToArray());
            UnityEngine.Host.Post(() => target.OnMessage(message));
        }
    }
}

namespace BestHTTP.SignalR.Messages
{
    public class ClientMessage
    {
        public ClientMessage(Hub hub, string method, object[] args) { Hub = hub; Method = method; Args = args; }
        public Hub Hub { get; private set; }
        public string Method { get; private set; }
        public object[] Args { get; private set; }
    }

    public class ResultMessage
    {
        public object ReturnValue { get; internal set; }
    }

    public class FailureMessage
    {
        public string ErrorMessage { get; internal set; }
        /// <summary>
        /// Always true in this stub, unlike BestHTTP, where the server's failure message says
        /// whether the error came from the hub.
        /// </summary>
        public bool IsHubError { get { return true; } }
    }

    public class MethodCallMessage
    {
        public MethodCallMessage(string hub, string method, object[] arguments) { Hub = hub; Method = method; Arguments = arguments; }
        public string Hub { get; private set; }
        public string Method { get; private set; }
        public object[] Arguments { get; private set; }
    }
}

namespace BestHTTP.SignalR.Hubs
{
    public delegate void OnMethodCallCallbackDelegate(Hub hub, MethodCallMessage methodCall);
    public delegate void OnMethodResultDelegate(Hub hub, ClientMessage originalMessage, ResultMessage result);
    public delegate void OnMethodFailedDelegate(Hub hub, ClientMessage originalMessage, FailureMessage error);

    public class Hub
    {
        readonly Dictionary<string, OnMethodCallCallbackDelegate> handlers = new Dictionary<string, OnMethodCallCallbackDelegate>(StringComparer.OrdinalIgnoreCase);

        public Hub(string name) { Name = name; }
        public string Name { get; private set; }
        public Connection Connection { get; internal set; }
        public event OnMethodCallCallbackDelegate OnMethodCall;

        public void On(string method, OnMethodCallCallbackDelegate callback) { handlers[method] = callback; }
        public void Off(string method) { handlers.Remove(method); }

        public bool Call(string method, params object[] args) { return Call(method, null, null, args); }
        public bool Call(string method, OnMethodResultDelegate onResult, params object[] args) { return Call(method, onResult, null, args); }
        public bool Call(string method, OnMethodResultDelegate onResult, OnMethodFailedDelegate onError, params object[] args)
        {
            if (Connection == null || Connection.State != ConnectionStates.Connected || Connection.Server == null) return false;
            if (args == null) args = new object[] { null };
            var message = new ClientMessage(this, method, args);
            var wire = args.Select(a => a == null ? JValue.CreateNull() : JToken.Parse(JsonConvert.SerializeObject(a))).ToArray();
            object result = null;
            string error = null;
            try { result = Connection.Server.Invoke(Connection, Name, method, wire); }
            catch (Exception ex) { error = ex.Message; }
            UnityEngine.Host.Post(() =>
            {
                if (error != null) onError?.Invoke(this, message, new FailureMessage { ErrorMessage = error });
                else onResult?.Invoke(this, message, new ResultMessage { ReturnValue = result == null ? null : JToken.FromObject(result) });
            });
            return true;
        }

        internal void OnMessage(MethodCallMessage message)
        {
            OnMethodCall?.Invoke(this, message);
            if (handlers.TryGetValue(message.Method, out var handler)) handler(this, message);
        }
    }
}

namespace BestHTTP.SignalR.JsonEncoders
{
    public interface IJsonEncoder
    {
        string Encode(object obj);
    }

    public class DefaultJsonEncoder : IJsonEncoder
    {
        public string Encode(object obj) { return JsonConvert.SerializeObject(obj); }
    }
}
