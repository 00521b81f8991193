/*
 * Tallies the player's shots per gun id, and hits and kills per fish type, for one room at a time.
 * GoToRoom and LeaveRoom both empty the three tallies, so figures never carry over from one room
 * into the next. The last instance to wake is the one reached through _instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CytaLor
{
    /// <summary>The player's play in the current room: shots by gun, hits and kills by fish type.</summary>
    public class DetectorControler : MonoBehaviour
    {
        public static DetectorControler _instance;

        public long roomId;
        public string roomName;
        public readonly Dictionary<int, int> shots = new Dictionary<int, int>();
        public readonly Dictionary<int, int> hits = new Dictionary<int, int>();
        public readonly Dictionary<int, int> kills = new Dictionary<int, int>();

        void Awake()
        {
            _instance = this;
        }

        public void GoToRoom(long roomId, string roomName)
        {
            // Clearing first means the new room starts from zero, even when GoToRoom is called
            // twice without a LeaveRoom between.
            LeaveRoom();
            this.roomId = roomId;
            this.roomName = roomName;
        }

        public void LeaveRoom()
        {
            roomId = 0;
            roomName = null;
            shots.Clear();
            hits.Clear();
            kills.Clear();
        }

        public void Shot(int gunId)
        {
            Count(shots, gunId);
        }

        public void Collision(int gunType, int fishType)
        {
            Count(hits, fishType);
        }

        public void Die(int fishType)
        {
            Count(kills, fishType);
        }

        static void Count(Dictionary<int, int> counts, int key)
        {
            // A key not yet present leaves count at 0, so the first call for a gun or fish type
            // stores 1, the second 2.
            int count;
            counts.TryGetValue(key, out count);
            counts[key] = count + 1;
        }
    }
}
