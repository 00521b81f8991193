/*
 * Builds one segment of a fish's route as a cubic Bézier curve between two targets and moves the
 * fish along it by time. Init picks the control points, either bent off the chord by a radius or
 * mirrored from the previous segment's second control point. It then samples the curve into
 * straight chords and gives each chord a share of the duration proportional to its length, so the
 * fish moves at a near constant speed. GetIndexTimeMove interpolates within a chord for a given
 * local time and turns and flips the fish, while FakePos does the same lookup without touching the
 * fish. CalculatorSpeed matches animation speed to the path's average speed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CytaLor
{
    public class PathProperty
    {

        public List<Vector2> listPosition;
        public List<float> listDistance;
        public List<float> listTimeMove;
        /// <summary>
        /// Animation speed per animator, with one entry for each fish.baseSpeed value.
        /// </summary>
        private float[] speed;
        private Fish fish;
        /// <summary>
        /// The second control point before actor-direction scaling, read by the next segment
        /// through GetP2.
        /// </summary>
        private Vector2 cacheP2;
        private float totalTime;
        private float totalDistance;
        public PathProperty(Fish fish)
        {
            listPosition = new List<Vector2>();
            listDistance = new List<float>();
            listTimeMove = new List<float>();
            speed = new float[fish.baseSpeed.Length];
            this.fish = fish;
        }
        public void Init(Vector2 startPoint, Vector2 endPoint, float radius, int numberOfPoint, float duration, bool isChangeP1, Vector2 beforeP2)
        {
            // Control points are stored out of order: index 3 holds P2 and index 2 holds the end
            // point, and the Bézier below reads them through i0 to i3.
            Vector2[] pos = new Vector2[4];
            pos[0] = startPoint;
            if (!isChangeP1)
            {
                pos[1] = GetP1ByRadiusCurve(startPoint, endPoint, radius);
            }
            else
            {
                // Later segments mirror the previous P2 through their start point, so the curve
                // leaves the joint along the line it arrived on.
                pos[1] = GetP1BySymmectricCenter(beforeP2, startPoint);
            }
            pos[3] = GetP2ByRadiusCurve(startPoint, endPoint, radius);
            cacheP2 = pos[3];
            pos[2] = endPoint;

            //Change position follow to scale
            for (int i = 0; i < pos.Length; i++)
            {
                // Every point is multiplied componentwise by the actor direction, which flips the
                // path for the player's view.
                pos[i] = Vector2.Scale(pos[i], MainPlayerInfo._instance.GetActorDirection());
            }

            Vector2 i0 = pos[0];

            // The inner control points are the midpoints between each end and its control point,
            // which halves how far the radius bends the curve.
            Vector2 i1 = (pos[1] + pos[0]) * 0.5f;

            Vector2 i2 = (pos[2] + pos[3]) * 0.5f;

            Vector2 i3 = (pos[2]);

            // numberOfPoint samples give numberOfPoint - 1 chords, with t running from 0 to 1
            // inclusive; 30 points give a step of 1/29, and at least two points are needed.
            float stepSize = 1.0f / (numberOfPoint - 1);


            for (int i = 0; i < numberOfPoint; i++)
            {
                float t = i * stepSize;

                float oneMinusT = 1.0f - t;

                // Cubic Bézier in Bernstein form.
                Vector2 point = oneMinusT * oneMinusT * oneMinusT * i0
                                        + 3 * oneMinusT * oneMinusT * t * i1
                                        + 3.0f * oneMinusT * t * t * i2
                                        + t * t * t * i3;
                listPosition.Add(point);
                if (i != 0)
                {
                    listDistance.Add(Vector2.Distance(listPosition[i - 1], listPosition[i]));
                }
            }
            totalDistance = 0;
            for (int i = 0; i < listDistance.Count; i++)
            {
                totalDistance += listDistance[i];
            }
            totalTime = 0;
            listTimeMove.Add(totalTime);
            for (int i = 0; i < listDistance.Count; i++)
            {
                // Each chord gets a share of duration proportional to its length; chords of 2, 3
                // and 5 with duration 4 give times 0, 0.8, 2 and 4.
                float time = duration * listDistance[i] / totalDistance;
                totalTime += time;
                listTimeMove.Add(totalTime);

            }
            CalculatorSpeed();
        }

        public void CalculatorSpeed()
        {
            for (int i = 0; i < speed.Length; i++)
            {
                // Average path speed divided by the fish's base speed, kept at least 0.5 and,
                // unless IsRedundacy is true, at most 2.5; for example, 600 units over 10 seconds
                // with base speed 40 gives 1.5.
                speed[i] = totalDistance / totalTime / fish.baseSpeed[i];
                if (speed[i] < 0.5f)
                {
                    speed[i] = 0.5f;
                }
                if (!fish.IsRedundacy())
                {
                    if (speed[i] > 2.5f)
                    {
                        speed[i] = 2.5f;
                    }
                }
                fish.animator[i].speed = speed[i];
            }
        }

        public Vector2 GetP1ByRadiusCurve(Vector2 P0, Vector2 P3, float radius)
        {
            // Goes one third along the chord from P0, then steps radius units along the chord
            // turned 90 degrees counter-clockwise, and a negative radius bends to the other side;
            // P0 (0,0), P3 (300,0) and radius 50 give (100,50).
            Vector2 vecBasedP2P0 = P3 - P0;
            Vector2 perpendicularP1P2 = new Vector2(-vecBasedP2P0.y, vecBasedP2P0.x);
            Vector2 A = P0 + Vector2.Distance(P3, P0) * vecBasedP2P0.normalized * (1 / 3.0f);
            Vector2 B = A + perpendicularP1P2.normalized * radius;
            return B;
        }

        public Vector2 GetP2ByRadiusCurve(Vector2 P0, Vector2 P3, float radius)
        {
            // Works as GetP1ByRadiusCurve but two thirds along the chord; the same example gives
            // (200,50).
            Vector2 vecMoveP0P3 = P3 - P0;
            Vector2 verticalVecMove = new Vector2(-vecMoveP0P3.y, vecMoveP0P3.x);
            Vector2 A = P0 + Vector2.Distance(P3, P0) * vecMoveP0P3.normalized * (2 / 3.0f);
            Vector2 B = A + verticalVecMove.normalized * radius;
            return B;
        }

        public Vector2 GetP1BySymmectricCenter(Vector2 point, Vector2 center)
        {
            // Point reflection through center, equal to 2 * center - point; (200,50) reflected
            // about (300,0) gives (400,-50).
            Vector2 reflectiveP = point - center;
            Vector2 symmetricalPoint = center - reflectiveP;
            return symmetricalPoint;
        }

        /// <summary>
        /// time is local to this segment. The chord found is the first whose end time exceeds it,
        /// and time is rebased to that chord's start. If time reaches the last sample, the last
        /// chord is used and the position is its end point.
        /// </summary>
        public Vector2 GetIndexTimeMove(float time)
        {
            int index = listTimeMove.Count - 1;
            for (int i = 1; i < listTimeMove.Count; i++)
            {
                if (time < listTimeMove[i])
                {
                    time -= listTimeMove[i - 1];
                    index = i;
                    break;
                }
            }
            if (time >= listTimeMove[index])
            {
                time = listTimeMove[index] - listTimeMove[index - 1];
            }

            // Linear interpolation inside the chord by the fraction of the chord's time that has
            // passed.
            Vector2 direction = listPosition[index] - listPosition[index - 1];
            Vector2 returnResult = listPosition[index - 1] + direction * time / (listTimeMove[index] - listTimeMove[index - 1]);
            // The fish's up axis faces along the chord, and when the resulting z angle is 180 or
            // more, an x scale of -1 mirrors the sprite.
            fish.transform.rotation = Quaternion.LookRotation(Vector3.forward, direction);

            Vector3 rot = fish.transform.localEulerAngles;
            if (rot.z >= 0 && fish.transform.localEulerAngles.z < 180)
            {
                fish.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                fish.transform.localScale = new Vector3(-1, 1, 1);
            }

            // Speeds are made non-negative and pushed to the animators on each call, except when
            // Config.isBuildBoot is set.
            for (int i = 0; i < speed.Length; i++)
            {
                if (speed[i] < 0)
                {
                    speed[i] *= -1;
                }
                if (!Config.isBuildBoot)
                {
                    fish.animator[i].speed = speed[i];
                }

            }

            return returnResult;
        }

        public Vector2 FakePos(float time)
        {
            // Uses the same chord lookup and interpolation as GetIndexTimeMove, without rotating,
            // flipping or changing animator speed.
            int index = listTimeMove.Count - 1;
            for (int i = 1; i < listTimeMove.Count; i++)
            {
                if (time < listTimeMove[i])
                {
                    time -= listTimeMove[i - 1];
                    index = i;
                    break;
                }
            }
            if (time >= listTimeMove[index])
            {
                time = listTimeMove[index] - listTimeMove[index - 1];
            }

            Vector2 direction = listPosition[index] - listPosition[index - 1];
            Vector2 returnResult = listPosition[index - 1] + direction * time / (listTimeMove[index] - listTimeMove[index - 1]);
            return returnResult;
        }

        public Vector2 GetP2()
        {
            return cacheP2;
        }
    }
}
