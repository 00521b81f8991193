/*
 * Builds the point, radius and duration lists for one path id from the shared path table, and
 * mirrors some ids onto stored entries. Ids 44 to 199, 235 to 299 and 330 to 399 read a partner
 * key and walk its entries in reverse, negating each radius so the bends turn the other way. It
 * repeats the lookup that RoadProperties.CreateMemberInfo performs.
 */
using UnityEngine;
using System.Collections.Generic;
using PathElement = CytaLor.PathElement;

namespace ObroTor
{
	class PathData
	{
		public int id = 0;
		float duration = 0f;
		float radius = 0f;
		public List<Vector2> listTarget;
        public List<float> listRadius;
        public List<float> listDuration;

		/// <summary>
		/// The constructor fills the lists at once through Init, so PathStore.Inst must already
		/// hold a loaded path config.
		/// </summary>
		public PathData(int id, float duration, float radius)
		{
			this.id = id;
			this.duration = duration;
			this.radius = radius;
			Init();
		}

		public void Init(){

			listTarget = new List<Vector2>();
			listRadius = new List<float>();
			listDuration = new List<float>();


            // Mapping examples: id 50 gives key 37, id 240 gives 228 and id 340 gives 318. Ids
            // such as 10, 210, 310 or 450 are used unchanged.
            int key = id;
            bool isRight = false;

            if (id < 200)
            {
                if (id > 43)
                {
                    isRight = true;
                    key = 87 - id;
                }
            }
            else if (id < 300)
            {
                if (id > 234)
                {
                    isRight = true;
                    key = 468 - id;
                }
            }
            else
            {
                if (id > 329 && id < 400)
                {
                    isRight = true;
                    key = 658 - id;
                }
            }
            PathElement pathElement = PathStore.Inst.pathConfig.path[key.ToString()];
           
            if (isRight == false)
            {
                for (var i = 0; i < pathElement.x.Count; i++)
                {
                    listTarget.Add(new Vector2(pathElement.x[i], pathElement.y[i]));
                }

                for (var i = 0; i < pathElement.radius.Count; i++)
                {
                    // The radius argument is added in steps of 50; for example, a stored 100 with
                    // radius 2 gives 200.
                    listRadius.Add(pathElement.radius[i] + (50 * radius));
                }

                for (var i = 0; i < pathElement.duration.Count; i++)
                {
                    // Each stored duration is divided by 10 and then scaled by the duration
                    // argument, so a stored 20 with duration 1.5 gives 3.
                    listDuration.Add(pathElement.duration[i]/10 * duration);
                }
            }
            else
            {
                for (var i = pathElement.x.Count - 1; i >= 0; i--)
                {
                    listTarget.Add(new Vector2(pathElement.x[i], pathElement.y[i]));
                }

                for (var i = pathElement.radius.Count - 1; i >= 0; i--)
                {
                    listRadius.Add((pathElement.radius[i] + (50 * radius)) * -1);
                }

                for (var i = pathElement.duration.Count - 1; i >= 0; i--)
                {
                    listDuration.Add(pathElement.duration[i] / 10 * duration);
                }
            }
		}

	}


}
