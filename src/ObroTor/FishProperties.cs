/*
 * Parses one comma-separated fish record into id, type, creation time, path and motion values, and
 * holds the fish's mutable status and timing. Creation and kill times are compared against
 * SyncTimeControl's server time in seconds, which IsCreate, CheckDie and GetTimeMovedOfFish all
 * rely on.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace ObroTor
{
    public class FishProperties {
        public int fishId;
        public int fishType;
        public string createTime;
        public int[] pathArray;
        public float timeMove;
        public float radius;
        public double startTimeCreated;
        public int isMaskFish;
        public double fishMovedTime;
        public FISH_STATUS currentFishStatus;
        public float timeAnimationDie;
        public double timeKillFish;
        public bool canMove = false;
        public float healthFish;
        public FishProperties (string fishInfo) {
            // Fields are read by position through FISH_INFO_INDEX, and the seventh field, health,
            // is optional.
            string[] arr = fishInfo.Split(',');
            int id = int.Parse (arr[(int) FISH_INFO_INDEX.FISH_ID]);
            int type = int.Parse (arr[(int) FISH_INFO_INDEX.FISH_TYPE]);
            string created = arr[(int) FISH_INFO_INDEX.CREATED_TIME];
            int roadId = int.Parse (arr[(int) FISH_INFO_INDEX.ROAD_ID]);
            float moveTime = float.Parse (arr[(int) FISH_INFO_INDEX.MOVE_TIME], CultureInfo.InvariantCulture);
            float radius = float.Parse (arr[(int) FISH_INFO_INDEX.RADIUS], CultureInfo.InvariantCulture);
            // Split never yields null elements, so only the length test decides whether health is
            // parsed.
            if(arr.Length > 6 && arr[6] != null)
            {
                healthFish = float.Parse(arr[6], CultureInfo.InvariantCulture);
            }
            FISH_REWARD_TYPE fishReward = FISH_REWARD_TYPE.FISH_NORMAL_REWARD;

            // The road id is resolved to a path array here and is not kept itself.
            int[] path = PathStore.Inst.GetPathByRoadId (roadId);
            this.fishId = id;
            this.fishType = type;
            this.createTime = created;
            this.pathArray = path;
            this.timeMove = moveTime;
            this.radius = radius;
            this.isMaskFish = (int) fishReward;
            SetCreateTime ();
            this.currentFishStatus = FISH_STATUS.PRE_CREATE;
        }

        void SetCreateTime () {
            // The string must match day/month/year hour:minute:second with four fraction digits,
            // or ParseExact throws.
            DateTime t2 = DateTime.ParseExact(createTime, "dd/MM/yyyy HH:mm:ss.ffff", CultureInfo.InvariantCulture);
            double ms = (t2 - DateTime.MinValue).TotalMilliseconds;

            // Converts the parsed time to seconds since DateTime.MinValue by scaling its
            // milliseconds.
            startTimeCreated = ms * 0.001f;
        }

        public float GetTimeMovedOfFish () {
            double currentTime = SyncTimeControl.Instance.GetCurrentTimeServer ();
            float newMovedTime = (float) (currentTime - startTimeCreated);
            // A negative elapsed time, meaning creation is still ahead, is clamped to 0.
            return newMovedTime < 0? 0: newMovedTime;
        }

        public void SetFishStatus (FISH_STATUS fishStatus) {
            currentFishStatus = fishStatus;
            // canMove mirrors the status and is true only while MOVE.
            if (fishStatus == FISH_STATUS.MOVE) {
                canMove = true;
            } else {
                canMove = false;
            }
        }

        public bool IsCreate {
            get {
                if (currentFishStatus == FISH_STATUS.MOVE) return false;
                if (currentFishStatus == FISH_STATUS.DEATH) return false;
                if (currentFishStatus == FISH_STATUS.PLAY_ANIMTION_DIE) return false;
                if (currentFishStatus == FISH_STATUS.SHOCK_WARE) return false;
                // Any eligible status reports ready once server time reaches the creation time.
                if (startTimeCreated <= SyncTimeControl.Instance.GetCurrentTimeServer ()) return true;
                return false;
            }
        }

        public bool CheckTimeAnimationDie (float time) {
            // The remaining time is reduced on each call, so repeated checks with the frame delta
            // act as a countdown.
            timeAnimationDie -= time;
            if (timeAnimationDie < 0)
                return true;
            return false;
        }

        public bool CheckDie {
            get {
                if (currentFishStatus == FISH_STATUS.MOVE) return false;
                if (currentFishStatus == FISH_STATUS.DEATH) return false;
                if (currentFishStatus == FISH_STATUS.PRE_CREATE) return false;
                if (currentFishStatus == FISH_STATUS.SHOCK_WARE) return false;
                // Any status left here, such as the die animation, redundancy or freeze, reports
                // death once the kill time has passed.
                if (timeKillFish <= SyncTimeControl.Instance.GetCurrentTimeServer ()) return true;
                return false;
            }
        }

    }
}
