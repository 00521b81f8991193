/*
 * Chains PathProperty segments through a list of target points, so that a fish follows the whole
 * route by elapsed time. The caller fills listTarget, listRadius and listDuration before HashInfo
 * builds one segment per pair of consecutive targets, with each later segment mirroring the
 * previous one's control point. UpdatePositionByTime then places the fish, and GetPositionByTime
 * returns the world position for a time without moving the fish.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class RoadProperty
    {
        public List<Vector2> listTarget;
        public List<float> listRadius;
        public List<float> listDuration;
        public List<PathProperty> listPathProperty;
        public float totalDuration;
        private Fish fish;
        /// <summary>
        /// Samples per segment, passed to PathProperty.Init.
        /// </summary>
        public int numberOfPoint = 30;

        public RoadProperty()
        {
            listPathProperty = new List<PathProperty>();
        }
        public void HashInfo(Fish fish)
        {
            this.fish = fish;
            totalDuration = 0;
            // N targets give N - 1 segments, and the segment from target i to target i + 1 uses
            // radius i and duration i.
            for (int i = 0; i < listTarget.Count - 1; i++)
            {
                bool isChangeP1 = i > 0 ? true : false;
                Vector2 beforeP2 = Vector2.zero;
                if (isChangeP1)
                {
                    beforeP2 = listPathProperty[i - 1].GetP2();
                }

                PathProperty pathProperty = new PathProperty(fish);
                pathProperty.Init(listTarget[i], listTarget[i + 1], listRadius[i], numberOfPoint, listDuration[i], isChangeP1, beforeP2);
                listPathProperty.Add(pathProperty);
                totalDuration += listDuration[i];
            }
        }
        public void UpdatePositionByTime(float time, int indexRoad, float startFishTime)
        {
            int index = 0;
            // Subtracts whole segment durations until the time falls inside one; durations 2, 3
            // and 4 with time 4 pick segment 1 with a local time of 2.
            for (int i = 0; i < listDuration.Count; i++)
            {
                if (time - listDuration[i] >= 0)
                {
                    time -= listDuration[i];
                }
                else
                {
                    index = i;
                    break;
                }
            }
            Vector2 pos = listPathProperty[index].GetIndexTimeMove(time);
            fish.transform.localPosition = pos;
        }

        public Vector2 GetPositionByTime(float time, int indexRoad, float startFishTime)
        {
            int index = 0;
            for (int i = 0; i < listDuration.Count; i++)
            {
                if (time - listDuration[i] >= 0)
                {
                    time -= listDuration[i];
                }
                else
                {
                    index = i;
                    break;
                }
            }
            Vector2 newPos = listPathProperty[index].FakePos(time);
            // The fish is moved to the computed local position only long enough to read its world
            // position, then put back.
            Vector2 oldPos = fish.transform.localPosition;
            fish.transform.localPosition = newPos;
            Vector3 rotationFish = fish.transform.position;
            fish.transform.localPosition = oldPos;
            return rotationFish;
        }

    }
}
