/*
 * Estimates the current server time from ping replies. While the in-game or waiting room screen is
 * active and the client is connected, Update sends a ping every DELTA_SYNC_TIME seconds.
 * SetReceivePingTime then stores the server timestamp plus half the round trip, along with the
 * local moment the reply arrived. GetCurrentTimeServer adds the local time elapsed since then, and
 * SetUpdateTime forces the next reply to be accepted.
 */
using System;
using UnityEngine;
using System.Globalization;

namespace CytaLor
{
    public class SyncTimeControl : MonoBehaviour
    {

        public static SyncTimeControl instance;

        private float pingTime;

        private double receivePingTime;
        private double beginReceivePingTime;

        private double lastUpdateTime;

        private bool isSetUpdateTime;

        private SyncTimeControl()
        {
        }

        private void Awake()
        {
            instance = this;
            pingTime = Config.GetInstance().DELTA_SYNC_TIME;
        }

        public void SetReceivePingTime(string sendClientTime, string receiveClientTime, string receiveServerTime)
        {
            // The server time must match this exact format, or ParseExact throws FormatException.
            DateTime serverTime = DateTime.ParseExact(receiveServerTime, "dd/MM/yyyy HH:mm:ss.ffff", CultureInfo.InvariantCulture);

            // The client times are parsed as floats using the current culture; their difference is
            // the round trip.
            float differentClient = float.Parse(receiveClientTime) - float.Parse(sendClientTime);

            // A reply is applied only when the round trip is at least 0.75 or an update was
            // requested, and the request flag is used up here.
            if (differentClient >= 0.75f || isSetUpdateTime)
            {
                isSetUpdateTime = false;
                receivePingTime = (serverTime - DateTime.MinValue).TotalMilliseconds + differentClient / 2;

                // Kiem tra neu so voi lan lay thoi gian cu vuot DELTA_SYNC_TIME thi se cap nhat thoi gian hien tai
                if ((receivePingTime - lastUpdateTime) >= Config.GetInstance().DELTA_SYNC_TIME)
                {
                    lastUpdateTime = receivePingTime;
                }

                beginReceivePingTime = (DateTime.Now - DateTime.MinValue).TotalMilliseconds;
            }
        }

        public void SetUpdateTime()
        {
            isSetUpdateTime = true;
        }

        public double GetCurrentTimeServer()
        {
            double currentTime = (DateTime.Now - DateTime.MinValue).TotalMilliseconds;
            // Example: lastUpdateTime 1000, beginReceivePingTime 5000 and local now 5300 give 1300
            // ms. Before any reply both stored values are 0, so the result is local milliseconds
            // since DateTime.MinValue.
            double delay = lastUpdateTime + currentTime - beginReceivePingTime;
            return delay;
        }

        public bool IsUpdateTime()
        {
            return lastUpdateTime != 0 ? true : false;
        }

        private void Update()
        {
            if (ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.IN_GAME_SCREEN || ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.WAITING_ROOM_SCREEN)
            {
                pingTime -= Time.deltaTime;

                if (pingTime <= 0 && PhotonServer.Instance.isConnect)
                {
                    PhotonServer.Instance.SendPing();
                    pingTime = Config.GetInstance().DELTA_SYNC_TIME;
                }
            }
        }



    }
}
