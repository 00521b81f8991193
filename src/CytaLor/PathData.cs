/*
 * Builds a path's target points, corner radii and segment durations from PathStore config by id,
 * and reads some id ranges from a stored path in reverse. Every radius gets 50 × radius added, and
 * every stored duration becomes value / 10 × duration.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CytaLor
{
    public class PathData 
    {
        public int id;
        public List<Vector2> listTarget;
        public List<float> listRadius;
        public List<float> listDuration;
        private float duration;
        private float radius;

        public PathData(int id, float duration, float radius)
        {
            this.id = id;
            this.duration = duration;
            this.radius = radius;
            Init();
        }

        public void Init()
        {
            listTarget = new List<Vector2>();
            listRadius = new List<float>();
            listDuration = new List<float>();

            // Ids 44–199 map to 87 − id, 235–299 to 468 − id, and 330–399 to 658 − id, and are
            // read in reverse; for example, 50 becomes 37. Other ids are looked up as they are.
            int tempId = id;
            bool isReverse = false;
            if(id < 200)
            {
                if(id > 43)
                {
                    isReverse = true;
                    tempId = 87 - id;
                }
            }
            else if(id < 300)
            {
                if(id > 234)
                {
                    isReverse = true;
                    tempId = 468 - id;
                }
            }
            else
            if(id > 329 && id < 400)
            {
                isReverse = true;
                tempId = 658 - id;
            }

            PathElement path = PathStore.GetInstance().pathCfg.path[tempId.ToString()];
            if (!isReverse)
            {
                for (int i = 0; i < path.x.Count; i++)
                {
                    listTarget.Add(new Vector2(path.x[i], path.y[i]));
                }

                for (int i = 0; i < path.radius.Count; i++)
                {
                    // For example, a stored radius of 100 with radius 0.4 gives 120.
                    listRadius.Add(path.radius[i] + 50 * radius);
                }

                for (int i = 0; i < path.duration.Count; i++)
                {
                    // For example, a stored value of 30 with duration 2 gives 6.
                    listDuration.Add((float)path.duration[i] / 10 * duration);
                }
            }
            else
            {
                for (int i = path.x.Count - 1; i >= 0; i--) 
                {
                    listTarget.Add(new Vector2(path.x[i], path.y[i]));
                }

                for (int i = path.radius.Count - 1; i >= 0 ; i--)
                {
                    // Radii read in reverse are negated, so the reversed path carries the opposite
                    // sign.
                    listRadius.Add((path.radius[i] + 50 * radius) * -1);
                }

                for (int i = path.duration.Count - 1; i >= 0; i--)
                {
                    listDuration.Add((float)path.duration[i] / 10 * duration);
                }   
            }
        }
    }
}
