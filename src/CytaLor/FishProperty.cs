using System;
using System.Globalization;

namespace CytaLor
{
    /// <summary>
    /// A fish as the server sends it: id, type, create time (milliseconds once set), path ids, start
    /// point, speed, debug line and kind. Two properties of the same fish id are equal.
    /// </summary>
    public class FishProperty
    {
        public int fishId;
        public int fishTypeID;
        public string createTimeString;
        public double startTimeCreated;
        public int[] pathArray;
        public float timeMove;
        public float radius;
        public int isX;
        public FISH_KIND fishKind;

        public FishProperty(int fishId, int fishTypeID, string createTime, int[] pathArray, float timeMove, float radius, int isX, FISH_KIND fishKind)
            : this(fishId, fishTypeID, 0d, pathArray, timeMove, radius, isX, fishKind)
        {
            createTimeString = createTime;
        }

        public FishProperty(int fishId, int fishTypeID, double startTimeCreated, int[] pathArray, float timeMove, float radius, int isX, FISH_KIND fishKind)
        {
            this.fishId = fishId;
            this.fishTypeID = fishTypeID;
            this.startTimeCreated = startTimeCreated;
            this.pathArray = pathArray;
            this.timeMove = timeMove;
            this.radius = radius;
            this.isX = isX;
            this.fishKind = fishKind;
        }

        /// <summary>Turns the server's "dd/MM/yyyy HH:mm:ss.ffff" create time into milliseconds.</summary>
        public void SetCreateTime()
        {
            DateTime createDate = DateTime.ParseExact(createTimeString, "dd/MM/yyyy HH:mm:ss.ffff", CultureInfo.InvariantCulture);
            startTimeCreated = (createDate - DateTime.MinValue).TotalMilliseconds;
        }

        public override bool Equals(object obj)
        {
            FishProperty other = obj as FishProperty;
            return other != null && other.fishId == fishId;
        }

        public override int GetHashCode()
        {
            return fishId;
        }
    }
}
