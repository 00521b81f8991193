/*
 * Carries one hit report of fish id, gun type and bullet id, written as comma-separated text with
 * isMaskFish appended; fishId 7, gunType 2, bulletId "b1" gives "7,2,b1,3". The string constructor
 * reads only the first three fields, so isMaskFish keeps its default of 3.
 */
using UnityEngine;

namespace ObroTor
{
    public class FishCollissionData 
    {
        public int fishId;

        public int gunType;

        public string bulletId;

        public int isMaskFish = 3;
        
        public FishCollissionData()
        {
        }

        public FishCollissionData(int fishId, int gunType, string bulletId)
        {
            this.fishId = fishId;
            this.gunType = gunType;
            this.bulletId = bulletId;
            isMaskFish = 3;
        }

        public FishCollissionData(string info)
        {
            string[] infoSplit = info.Split(',');
            fishId = int.Parse(infoSplit[0]);
            gunType = int.Parse(infoSplit[1]);
            bulletId = infoSplit[2];
        }

        public string GetInfoStringJson()
        {
            string s = fishId.ToString() + "," + gunType.ToString() + "," + bulletId + "," + isMaskFish;
            return s;
        }
    }
}
