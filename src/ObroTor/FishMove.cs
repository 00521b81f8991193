/*
 * Positions a fish object along its road segments from elapsed time rather than accumulated
 * velocity, so the position for any moment can be computed, including a future one for
 * GuessPositionFish. Setup seeds the elapsed time from server time, builds the road list and loads
 * base animation speeds. Update then advances time at normal speed while moving and at a scaled
 * speed during redundancy. It leaves time frozen in every other status.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObroTor
{
    public class FishMove : MonoBehaviour {
        List<RoadProperties> roadPropertiesList;
        float totalMoveDurationTime;
        int currentRoadIndex = 0;
        float currentMoveTime = 0;
        FishProperties fishProperties;
        Fish fish;
        float totalDuration;
        float realTimeWhenStartMove;
        FISH_MOVE_TYPE moveType;
        float[] baseSpeed;
        public FishMove () { }

        private void Start () {

        }
        public void Setup (Fish fish, FishProperties fishProperties) {
            this.fish = fish;
            this.fishProperties = fishProperties;
            // Starting from the server-derived moved time lets a fish created late join its path
            // partway through instead of at its start.
            currentMoveTime = fishProperties.GetTimeMovedOfFish ();
            realTimeWhenStartMove = Time.realtimeSinceStartup;
            SetupRoadList ();
            baseSpeed = AppUtils.BaseSpeedAnimationFish (fishProperties.fishType);

        }
        void SetupRoadList () {
            totalDuration = 0;
            Vector2 direction = fish.GetDirection ();
            // The list is cleared and reused across pool cycles rather than reallocated.
            if (roadPropertiesList == null) {
                roadPropertiesList = new List<RoadProperties> ();
            } else
                roadPropertiesList.Clear ();
            for (int i = 0; i < fishProperties.pathArray.Length; i++) {
                RoadProperties roadProperties = new RoadProperties ();
                roadProperties.Setup (gameObject, fishProperties.pathArray[i], fishProperties.timeMove, fishProperties.radius, direction);
                roadPropertiesList.Add (roadProperties);
                totalDuration += roadProperties.totalDuration;
                // A single-segment path is added twice, which doubles totalDuration, so the
                // segment plays through twice per loop.
                if (fishProperties.pathArray.Length == 1) {
                    //line,curve
                    roadPropertiesList.Add (roadProperties);
                    totalDuration += roadProperties.totalDuration;
                }
            }
        }
        Vector2 UpdatePositionByTime (float currentTime) {
            int roadIndex = 0;
            float originTime = currentTime;
            // Time wraps around the whole path; for example, with two 5 s roads and 12 s elapsed,
            // 2 s remains and falls in road 0.
            currentTime %= totalDuration;
            int i;
            for (i = 0; i < roadPropertiesList.Count; i++) {
                if (currentTime - roadPropertiesList[i].totalDuration >= 0) {
                    currentTime -= roadPropertiesList[i].totalDuration;
                } else {
                    roadIndex = i;
                    break;
                }
            }
            // tam thoi fix viec bi de tru trong giai doan redundancy
            if (fishProperties.currentFishStatus == FISH_STATUS.REDUDANCY && currentRoadIndex != roadIndex) {
                fish.Remove ();
            }

            currentRoadIndex = roadIndex;
            Vector2 pos;
            float[] arrTemp = new float[baseSpeed.Length];

            // The road returns both the position and per-clip animation speeds derived with
            // baseSpeed, and the speeds are pushed to the fish UI on every update.
            roadPropertiesList[roadIndex].UpdatePosByTime (currentTime, roadIndex, originTime, baseSpeed, out pos, out arrTemp);
            SetSpeedAnimationByMove (arrTemp);
            return pos;
        }

        void HandleFishMove (float deltaTime) {
            currentMoveTime += deltaTime;
            gameObject.transform.localPosition = UpdatePositionByTime (currentMoveTime);
        }

        public Vector2 GuessPositionFish (float deltaTime) {
            float guessMoveTime = currentMoveTime + deltaTime;
            return UpdatePositionByTime (guessMoveTime);
        }

        public void SetSpeedAnimationByMove (float[] speed) {
            fish.ChangeSpeedAnimationFish (speed);
        }

        /// <summary>
        /// In the die status, the die speeds are loaded and the position is recomputed with zero
        /// delta, so the new speeds reach the animation immediately. Every other status restores
        /// the normal speeds.
        /// </summary>
        public void CheckSpeedAnimationByStatus () {
            if (fishProperties.currentFishStatus == FISH_STATUS.PLAY_ANIMTION_DIE) {
                baseSpeed = AppUtils.BaseSpeedAnimationFishDie (fishProperties.fishType);
                HandleFishMove (0f);
            } else if (fishProperties.currentFishStatus == FISH_STATUS.MOVE) {
                baseSpeed = AppUtils.BaseSpeedAnimationFish (fishProperties.fishType);
            } else {
                baseSpeed = AppUtils.BaseSpeedAnimationFish (fishProperties.fishType);
            }

        }
        void Update () {
            if (fishProperties == null) return;
            if (fishProperties.currentFishStatus == FISH_STATUS.NONE) return;
            if (fishProperties.currentFishStatus == FISH_STATUS.PRE_CREATE) return;
            if (fishProperties.currentFishStatus == FISH_STATUS.DEATH) return;
            // Only MOVE and REDUDANCY advance time, and redundancy multiplies the frame delta by
            // the CONFIG factor.
            if (fishProperties.currentFishStatus == FISH_STATUS.MOVE) {
                HandleFishMove (Time.deltaTime);
            }
            if (fishProperties.currentFishStatus == FISH_STATUS.FREEZE) return;
            if (fishProperties.currentFishStatus == FISH_STATUS.SHOCK_WARE) return;
            if (fishProperties.currentFishStatus == FISH_STATUS.PLAY_ANIMTION_DIE) return;
            if (fishProperties.currentFishStatus == FISH_STATUS.REDUDANCY) {
                HandleFishMove (Time.deltaTime * CONFIG.SPEED_REDUDANCY);
            }

        }
    }
}
