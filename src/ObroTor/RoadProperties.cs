/*
 * Builds and drives a fish's whole road from one path id. Setup reads the path's points, radii and
 * durations, then creates one PathProperties segment for each pair of consecutive points, and each
 * later segment reuses the previous one's cached offset point. UpdatePosByTime finds the segment
 * that a time since the road's start falls in, then asks that segment for the position and the
 * animation speeds.
 */
using UnityEngine;
using System.Collections.Generic;
using PathElement = CytaLor.PathElement;

namespace ObroTor
{
	public class RoadProperties
	{
		public List<Vector2> targetPointList;
		public List<float> listRadius;
		public List<float> listDuration;
		public List<PathProperties> pathPropertiesList;
		public float totalDuration;
		private GameObject targetObject;
		/// <summary>
		/// Number of samples per segment; it must be at least 2 for PathProperties to space the
		/// curve.
		/// </summary>
		public int numberOfPoint = 30;
		public RoadProperties()
		{
			this.pathPropertiesList = new List<PathProperties>(); // create list
		}

		public void Setup(GameObject targetObject, int pathId, float duration, float radius, Vector2 vectorDireciton)
		{
			this.targetObject = targetObject; // assign
			// Reset here because SetupRoad adds every segment's duration to it.
			totalDuration = 0;
			CreateMemberInfo (pathId, duration, radius);
			SetupRoad (vectorDireciton);
		}

		private void SetupRoad(Vector2 vectorDireciton)
		{
			// N points give N-1 segments, which read listRadius[i] and listDuration[i] for i up to
			// N-2, so both lists need at least N-1 entries.
			for (var i = 0; i < targetPointList.Count - 1; i++) {
				bool isNextPath = i > 0;
				Vector2 lastEndPoint = Vector2.zero;
				if (isNextPath) {
					// Relies on index i - 1 being the segment built in the previous pass of this
					// loop.
					lastEndPoint = pathPropertiesList[i - 1].GetStartOldPath();
				}
				PathProperties pathProperties = new PathProperties (targetObject); // create
				pathProperties.Init (targetPointList [i], targetPointList [i + 1], listRadius[i], numberOfPoint, listDuration[i], isNextPath, lastEndPoint, vectorDireciton);
				pathPropertiesList.Add (pathProperties); // add
				totalDuration += listDuration [i];
			}

		}


        // update position and speed for fish by time
        public void UpdatePosByTime (float time, int indexRoad, float startFishTime, float[] baseSpeed, out Vector2 newPosition, out float[] speedAniFish)
		{

			newPosition = Vector2.zero;
			int indexOfPath = -1;
			// Subtracts durations until the time falls inside a segment; durations 2, 3, 4 and a
			// time of 6 give segment 2 at local time 1.
			for (var i = 0; i < listDuration.Count; i++) {
				if ((time - listDuration [i]) < 0) {
					indexOfPath = i;
					break;
				}
				time -= listDuration [i];
			}
			if (indexOfPath < 0) {
				// Times beyond the end of the road hold at the end of the last segment.
				indexOfPath = targetPointList.Count - 2;
				time = listDuration [indexOfPath];
			}

			// The local time matches the segment, because its cumulative times start at 0 and end
			// at its own duration.
			newPosition = pathPropertiesList[indexOfPath].GetPosByTime(time);
			speedAniFish = pathPropertiesList [indexOfPath].GetSpeedAnimationPath (baseSpeed);
		}


		private void CreateMemberInfo(int pathId, float duration, float radius)
		{
			this.targetPointList = new List<Vector2>(); // create a list
			listRadius = new List<float>();
			listDuration = new List<float>();


            // Uses the same id-to-key mirroring as PathData.Init; for example, id 60 reads key 27
            // in reverse with negated radii.
            int key = pathId;
            bool isRight = false;

            if (pathId < 200)
            {
                if (pathId > 43)
                {
                    isRight = true;
                    key = 87 - pathId;
                }
            }
            else if (pathId < 300)
            {
                if (pathId > 234)
                {
                    isRight = true;
                    key = 468 - pathId;
                }
            }
            else
            {
                if (pathId > 329 && pathId < 400)
                {
                    isRight = true;
                    key = 658 - pathId;
                }
            }
            PathElement pathElement = PathStore.Inst.pathConfig.path[key.ToString()];

            if (isRight == false)
            {
                for (var i = 0; i < pathElement.x.Count; i++)
                {
                    targetPointList.Add(new Vector2(pathElement.x[i], pathElement.y[i]));
                }

                for (var i = 0; i < pathElement.radius.Count; i++)
                {
                    // A stored radius of 100 with a radius argument of 1 gives 150; the reverse
                    // branch negates the result.
                    listRadius.Add(pathElement.radius[i] + (50 * radius));
                }

                for (var i = 0; i < pathElement.duration.Count; i++)
                {
                    // A stored 30 with a duration of 2 gives 6.
                    listDuration.Add(pathElement.duration[i]/10 * duration);
                }
            }
            else
            {
                for (var i = pathElement.x.Count - 1; i >= 0; i--)
                {
                    targetPointList.Add(new Vector2(pathElement.x[i], pathElement.y[i]));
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
