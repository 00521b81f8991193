/*
 * Wraps a BestHTTP SignalR connection and hub so game code can register handlers and make calls
 * without tracking the connection's life. Handlers live in _handlers from the first On and are
 * attached to each Hub that InitClient builds, so On may come before or after InitClient and Reset
 * does not lose them. Calls go through Send: before InitClient or after Reset they are refused
 * with false, while the connection opens they wait in _pending, and once connected they run
 * directly. Lifecycle events are forwarded to the listener passed to InitClient.
 */
using System;
using System.Collections.Generic;
using BestHTTP.Cookies;
using BestHTTP.SignalR;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.JsonEncoders;
using BestHTTP.SignalR.Messages;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace DraleTiaPlugin.Hubs
{
    /// <summary>
    /// A SignalR hub of the portal as a component: InitClient opens the connection with the session cookie and
    /// hands its events to the listener (the hub itself); On registers a typed handler for a server message
    /// (kept across reconnects, and taken even before the connection exists), Call invokes a server method.
    /// The server's "message" push goes to OnMessageServer. A call made while the connection opens is sent
    /// once it is connected.
    /// </summary>
    public class BaseHub : MonoBehaviour
    {
        public static IJsonEncoder DefaultEncoder = new DefaultJsonEncoder();

        private Connection _connection;
        private Hub _hub;
        /// <summary>
        /// Every handler registered through On, keyed by server method name; InitClient fills each
        /// new Hub from this store.
        /// </summary>
        private readonly Dictionary<string, OnMethodCallCallbackDelegate> _handlers = new Dictionary<string, OnMethodCallCallbackDelegate>();
        /// <summary>
        /// Calls made before the connection reached Connected; the hub's Call result of each is
        /// dropped when it runs later.
        /// </summary>
        private readonly List<Func<bool>> _pending = new List<Func<bool>>();
        /// <summary>
        /// Cleared only by DisableReconnect; it silences the listener's OnReconnecting and does not
        /// stop the connection from reconnecting.
        /// </summary>
        private bool _reconnect = true;

        public BaseHub(string hubName)
        {
            Name = hubName;
        }

        public string Name { get; private set; }
        public bool IsInit { get; set; }

        public ConnectionStates State
        {
            // Initial also covers the time before InitClient and after Reset, when no connection
            // exists.
            get { return _connection == null ? ConnectionStates.Initial : _connection.State; }
        }

        public virtual void Init() { }
        public virtual void InitDone() { }
        public virtual void OnConnected() { }
        /// <summary>
        /// A closed connection leaves IsInit false until InitClient runs again.
        /// </summary>
        public virtual void OnClosed() { IsInit = false; }
        public virtual void OnStateChanged(ConnectionStates oldState, ConnectionStates newState) { }
        public virtual void OnReconnecting() { }
        public virtual void OnReconnected() { }
        public virtual void OnMessageServer(MessageObj messageObj, int timeOut = 3) { }

        public void InitClient(string name, string url, Cookie cookie, BaseHub listener)
        {
            _hub = new Hub(name);
            _connection = new Connection(new Uri(url), _hub) { AuthenCookie = cookie };
            _connection.OnConnected += c =>
            {
                listener.OnConnected();
                listener.InitDone();
                // The queue is copied and cleared before running, so the loop never walks a list a
                // call could change and no call runs twice on a later connect.
                var pending = _pending.ToArray();
                _pending.Clear();
                foreach (var call in pending) call();
            };
            _connection.OnClosed += c => listener.OnClosed();
            _connection.OnStateChanged += (c, oldState, newState) => listener.OnStateChanged(oldState, newState);
            _connection.OnReconnecting += c => { if (_reconnect) listener.OnReconnecting(); };
            _connection.OnReconnected += c => listener.OnReconnected();
            // Only added when On("message", ...) has not already registered one, so a game's own
            // handler takes precedence; the default reads the timeout from the second argument if
            // present, e.g. [msg, 5] gives 5 and [msg] gives the default 3.
            if (!_handlers.ContainsKey("message"))
            {
                _handlers["message"] = (hub, call) =>
                {
                    var message = Arg<MessageObj>(call, 0);
                    if (call.Arguments.Length > 1) listener.OnMessageServer(message, Arg<int>(call, 1));
                    else listener.OnMessageServer(message);
                };
            }
            // Handlers go on the hub before Open, so no server push arrives unhandled.
            foreach (var handler in _handlers) _hub.On(handler.Key, handler.Value);
            IsInit = true;
            _connection.Open();
        }

        public void DisableReconnect()
        {
            _reconnect = false;
        }

        /// <summary>Closes the connection; the next Init connects anew.</summary>
        public void Reset()
        {
            // _handlers survive a Reset and are attached to the next connection; queued calls are
            // dropped rather than sent there.
            if (_connection != null) _connection.Close();
            _connection = null;
            _hub = null;
            _pending.Clear();
            IsInit = false;
        }

        public bool Call(string method, OnMethodResultDelegate onResult, params object[] args)
        {
            return Send(() => _hub.Call(method, onResult, args));
        }

        public bool Call(string method, OnMethodResultDelegate onResult, OnMethodFailedDelegate onError, params object[] args)
        {
            return Send(() => _hub.Call(method, onResult, onError, args));
        }

        /// <summary>A call while the connection opens waits for it; otherwise it goes at once.</summary>
        private bool Send(Func<bool> call)
        {
            // With no hub (before InitClient or after Reset) nothing is queued and the caller gets
            // false.
            if (_hub == null) return false;
            // Any state at or after Connected in the enum order calls at once and returns the
            // hub's own result; earlier states queue and report true.
            if (State >= ConnectionStates.Connected) return call();
            _pending.Add(call);
            return true;
        }

        public void Off(string method)
        {
            _handlers.Remove(method);
            // Removes the handler from both the store and the live hub, so the method stays off
            // after a reconnect too.
            if (_hub != null) _hub.Off(method);
        }

        private void Register(string method, OnMethodCallCallbackDelegate handler)
        {
            _handlers[method] = handler;
            // Before InitClient the handler is only stored; InitClient attaches it.
            if (_hub != null) _hub.On(method, handler);
        }

        public void On(string method, Action callback)
        {
            Register(method, (hub, call) => callback());
        }

        public void On<T1>(string method, Action<T1> callback)
        {
            Register(method, (hub, call) => callback(Arg<T1>(call, 0)));
        }

        public void On<T1, T2>(string method, Action<T1, T2> callback)
        {
            Register(method, (hub, call) => callback(Arg<T1>(call, 0), Arg<T2>(call, 1)));
        }

        public void On<T1, T2, T3>(string method, Action<T1, T2, T3> callback)
        {
            Register(method, (hub, call) => callback(Arg<T1>(call, 0), Arg<T2>(call, 1), Arg<T3>(call, 2)));
        }

        public void On<T1, T2, T3, T4>(string method, Action<T1, T2, T3, T4> callback)
        {
            Register(method, (hub, call) => callback(Arg<T1>(call, 0), Arg<T2>(call, 1), Arg<T3>(call, 2), Arg<T4>(call, 3)));
        }

        public void On<T1, T2, T3, T4, T5>(string method, Action<T1, T2, T3, T4, T5> callback)
        {
            Register(method, (hub, call) => callback(Arg<T1>(call, 0), Arg<T2>(call, 1), Arg<T3>(call, 2), Arg<T4>(call, 3), Arg<T5>(call, 4)));
        }

        private static T Arg<T>(MethodCallMessage call, int index)
        {
            // A missing or null argument gives default(T), so a handler with more parameters than
            // the server sent still runs, e.g. On<int,string> on a one-argument call gets null for
            // the string.
            if (index >= call.Arguments.Length || call.Arguments[index] == null) return default(T);
            // Arguments already parsed as JSON are converted directly; anything else is wrapped
            // first so ToObject can map it to T.
            var token = call.Arguments[index] as JToken ?? JToken.FromObject(call.Arguments[index]);
            return token.Type == JTokenType.Null ? default(T) : token.ToObject<T>();
        }
    }
}
