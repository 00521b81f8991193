/*
 * Moves a fish along one curved segment of its road. Init turns the start and end points and a
 * bend radius into a cubic Bezier curve, samples it into numberOfPoint points, and gives each step
 * a share of the segment duration in proportion to its length. GetPosByTime interpolates linearly
 * between samples for a time within the segment and turns the owning object to face along the
 * path. GetSpeedAnimationPath derives animation speeds from the segment's average speed. Init must
 * run before either of them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ObroTor
{
	public class PathProperties
	{
		// list point of path
        public List<Vector2> pointList;
		// list distance between each point
        public List<float> distanceList;
		// list of time to move
        public List<float> timeMoveList;

 		private Vector2 cachePoint;
		private float totalTime;
		private float totalDictance;
		private GameObject OwnerObject;
        private int fishType;
		Vector2[] controlPoint;
		/// <summary>
		/// Reads fishType from the owner's FishUI component, so the object must carry one with
		/// fishProperties set.
		/// </summary>
		public PathProperties(GameObject OwnerObject)
		{
			this.OwnerObject = OwnerObject; // assign

            this.fishType = OwnerObject.GetComponent<FishUI>().fishProperties.fishType; // assign

            this.pointList = new List<Vector2>(); // create
            this.distanceList = new List<float>(); // create
            this.timeMoveList = new List<float>(); // create

		}

		public void Init(Vector2 startPoint, Vector2 endPoint, float radius,
			int numberOfPoint, float duration, bool isNextPath, Vector2 lastEndPoint, Vector2 vectorDireciton)
		{
			// Control point order is [0] start, [1] start-side bend point, [2] end and [3] radius
			// offset point. GetDistanceList depends on this order.
			controlPoint = new Vector2[4];
			controlPoint [0] = startPoint;
			if (!isNextPath) {
				controlPoint [1] = GetPoint1ByRadis (startPoint, endPoint, radius); 
			} else {
				controlPoint [1] = GetPoint1BySymmectricCenter(lastEndPoint, startPoint);
			}
			controlPoint [3] = GetPoint2ByRadis (startPoint, endPoint, radius);
			// Cached before the direction scaling below, so the next segment mirrors it in
			// unscaled space, where its own start point also lies.
			cachePoint = controlPoint [3];
			controlPoint [2] = endPoint;
			for (var i = 0; i < controlPoint.Length; i++) {
				// The scale is applied component by component; for example, (-1, 1) mirrors the
				// whole segment across the y axis.
				controlPoint [i] = Vector2.Scale (controlPoint [i], vectorDireciton);
			}
			// Besides returning the step lengths, this call fills pointList, which GetPosByTime
			// reads.
			distanceList = GetDistanceList (controlPoint, numberOfPoint);
			totalDictance = GetSumDistance (distanceList);
			timeMoveList = GetTimeMoveList (distanceList, totalDictance, duration);

		}

		private List<float> GetDistanceList(Vector2[] controlPoint, int numberOfPoint)
		{
			List<float> distanceList = new List<float> ();
			Vector2 p0 = controlPoint [0];
			// The inner handles are midpoints, so the curve is pulled only half as far toward the
			// offset points; a start of (0,0) with [1] at (0,100) gives a handle at (0,50).
			Vector2 p1 = (controlPoint [1] + controlPoint [0]) * 0.5f;
			Vector2 p2 = (controlPoint [2] + controlPoint [3]) * 0.5f;
			Vector2 p3 = controlPoint [2];
			// numberOfPoint must be at least 2. With the 30 that RoadProperties uses, t steps by
			// 1/29 and the method produces 29 step lengths.
			float spacing = 1f / (numberOfPoint - 1);
			for (var i = 0; i < numberOfPoint; i++) {
				float t = i * spacing; 
				float u = 1f - t;
				Vector2 pointForT = u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3; // calculate point
				// Appends to the existing list, so pointList holds exactly one entry per sample
				// only if it was empty beforehand.
				pointList.Add (pointForT);
				if (i != 0) {
					distanceList.Add (Vector2.Distance (pointList [i - 1], pointList [i])); // add distance
				}
			}
			return distanceList;
		}

		public void GetPointListToString()
		{
			for (var i = 0; i < pointList.Count; i++) {
				AppUtils.DebugLog (
					"X: " + pointList [i].x +
					" - " +
					"Y: " + pointList [i].y
				);
			}
		}

		private float GetSumDistance(List<float> distanceList)
		{
			float sum = 0f;
			for (var i = 0; i < distanceList.Count; i++) {
				sum += distanceList [i];
			}
			return sum;
		}


		private List<float> GetTimeMoveList(List<float> distanceList, float totalDistance, float duration)
		{
			List<float> timeMoveList = new List<float> (); // create
			// totalTime starts at 0 and accumulates in the field, so the list is cumulative and
			// its last entry equals duration up to rounding; lengths 1 and 3 with duration 8 give
			// 0, 2, 8. totalDistance must be nonzero.
			timeMoveList.Add (totalTime);
			
			for (var i = 0; i < distanceList.Count; i++) {
				float eachTimeMove = duration * distanceList [i] / totalDistance;
				totalTime += eachTimeMove;
				timeMoveList.Add (totalTime);
			}

			return timeMoveList;
		}

		private Vector2 GetPoint1ByRadis(Vector2 startVector, Vector2 endVector, float radius)
		{
			Vector2 directionVector = endVector - startVector;
			// Turning the direction 90 degrees counter-clockwise gives the side offset; a negative
			// radius places the point on the opposite side.
			Vector2 normalVector = new Vector2(-directionVector.y, directionVector.x);

			Vector2 point1 = startVector + normalVector.normalized * radius;
			return point1;
		
		}

		private Vector2 GetPoint2ByRadis(Vector2 startVector, Vector2 endVector, float radius)
		{
			Vector2 directionVector = endVector - startVector;
			Vector2 normalVector = new Vector2(-directionVector.y, directionVector.x);

			Vector2 point2 = startVector + normalVector.normalized * radius;
			return point2;

		}

		private Vector2 GetPoint1BySymmectricCenter(Vector2 point, Vector2 center)
		{
			// Reflects point through center: point (1, 1) about center (3, 2) gives (5, 3).
			Vector2 returnPoint = center + (center - point);

			return returnPoint;

		}
        // get start point of old path
        public Vector2 GetStartOldPath()
		{
			return cachePoint;
		}


        // get position of character on road path by time
        public Vector2 GetPosByTime(float currentTime)
		{
			int indexOfTimeStep = 1;
			// Times past the end are clamped, so the position holds at the last sample.
			currentTime = Mathf.Min (currentTime, timeMoveList [timeMoveList.Count - 1]);
			for (var i = 1; i < timeMoveList.Count; i++) {
				// Finds the first cumulative time greater than currentTime, then makes currentTime
				// local to that step. For times 0, 2, 8 and a time of 5, this picks step 2 with
				// local time 3, halfway between samples 1 and 2.
				if (currentTime < timeMoveList [i] || i == timeMoveList.Count - 1) {
					currentTime -= timeMoveList [i - 1];
					indexOfTimeStep = i;
					break;
				}
			}

			Vector2 directionVector = pointList [indexOfTimeStep] - pointList [indexOfTimeStep - 1];
			Vector2 newPoint = pointList [indexOfTimeStep - 1] + directionVector * currentTime / (timeMoveList[indexOfTimeStep] - timeMoveList[indexOfTimeStep - 1]); 

           
			// Points the object's up axis along the step direction.
			OwnerObject.transform.rotation = Quaternion.LookRotation (Vector3.forward, directionVector);
			Vector3 eulerAngles = OwnerObject.transform.localEulerAngles;
			// When the resulting z angle is 180 degrees or more, the object is mirrored on x.
			// Types 12 and 17 then have their rotation replaced by a fixed -90 or 90 degrees.
			if (eulerAngles.z < 0 || OwnerObject.transform.localEulerAngles.z >= 180) 
            {
                OwnerObject.transform.localScale = new Vector3(-1f, 1f, 1f);
                if (fishType == 12 || fishType == 17) // con nhen, con muc
                {
					OwnerObject.transform.localEulerAngles = new Vector3(0, 0, -90);

                }
			}
            else 
            {
                OwnerObject.transform.localScale = new Vector3(1f, 1f, 1f); 
                if (fishType == 12 || fishType == 17) // con nhen, con muc
                {
					OwnerObject.transform.localEulerAngles = new Vector3(0, 0, 90);
                }
			}
			return newPoint;
		}


        // convert speedAnimationPath to value
		public float[] GetSpeedAnimationPath(float[] speed){
			float[] speedAnimationPath = new float[speed.Length];
			for (var i = 0; i < speed.Length; i++) {

				// Divides the segment's average speed by each base speed, with a floor of 0.5. For
				// 600 units over 4 seconds, a base of 100 gives 1.5, and a base of 400 gives
				// 0.375, which is raised to 0.5.
				speedAnimationPath[i] =  totalDictance/totalTime/speed[i];
				if (speedAnimationPath [i] < 0.5f) {
					speedAnimationPath [i] = 0.5f;
				}
			}
			return speedAnimationPath;
		}

	}
}
