/*
 * Estimates the current server time from a ping exchange. SendPing sends the client's
 * realtimeSinceStartup, and HandlePing takes the echoed send time and the server's timestamp from
 * the reply. SetReceivePingTime turns the server timestamp into seconds and adds half the round
 * trip. GetCurrentTimeServer adds the time elapsed since then.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using System.Globalization;

namespace ObroTor
{
    public class SyncTimeControl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the last SyncTimeControl to wake is the one that Instance points to.
        /// </summary>
        public static SyncTimeControl Instance { get; set; }
        private void Awake()
        {
            Instance = this;
        }

        #region BaCao
        private float pingTime;
        private double receivePingTime;
        private double realtimeStartUpWhenPing;
        public void SetReceivePingTime(string sendClientTime, string receiveClientTime, string receiveServerTime)
        {
            // The server time must match this exact pattern with four fractional digits, and the
            // invariant culture is used for parsing.
            DateTime serverTimeReceive = DateTime.ParseExact(receiveServerTime, "dd/MM/yyyy HH:mm:ss.ffff", CultureInfo.InvariantCulture);
            float pingClientTime =float.Parse( receiveClientTime) - float.Parse(sendClientTime);
            // Seconds since DateTime.MinValue plus half the round trip. Client times come from
            // realtimeSinceStartup in seconds, so a 0.2 s round trip adds 0.1.
            receivePingTime = (serverTimeReceive - DateTime.MinValue).TotalMilliseconds * 0.001f + pingClientTime / 2;

            // Records when the estimate was taken, so later reads can add the local time elapsed
            // since.
            realtimeStartUpWhenPing = Time.realtimeSinceStartup;
        }

        public double GetCurrentTimeServer()
        {
            double currentRealTime = Time.realtimeSinceStartup;

            // For example, if the ping was handled at realtime 100 s, a call at 103 s returns the
            // estimate plus 3 s.
            double timeResult = currentRealTime - realtimeStartUpWhenPing + receivePingTime;
            return timeResult;
        }
        #endregion


        #region Conditional

        void Update()
        {
        }

        public void ResetPingOffline()
        {
            // With both values zero, GetCurrentTimeServer simply returns the local
            // realtimeSinceStartup.
            realtimeStartUpWhenPing = 0;
            receivePingTime = 0;
        }
        #endregion

        public void SendPing()
        {
            Dictionary<byte, object> data = new Dictionary<byte, object>();
            data[(byte)ParameterCode.TIME] = Time.realtimeSinceStartup.ToString();

            SendRequest.MST_Client_Ping(data);

        }

        public void HandlePing(OperationResponse opearationResponse)
        {

            string sendClientTime = (string)opearationResponse[(byte)ParameterCode.CLIENT_SEND_TIME];
            string serverTime = (string)opearationResponse[(byte)ParameterCode.SERVER_TIME];
            // The receive time is taken as the reply is handled, so any delay before this call
            // adds to the measured round trip.
            string receiveClientTime = Time.realtimeSinceStartup.ToString();

            SetReceivePingTime(sendClientTime, receiveClientTime, serverTime);
        }
    }
}
