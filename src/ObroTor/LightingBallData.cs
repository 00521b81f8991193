/*
 * Wraps the pooled lightning objects of an electric kill and keeps them placed on their fish.
 * SetUp takes a ball or line object from ObjectPoolManager, under InGameManager's lighting
 * container, and places it at once. Later calls to UpdateLighting move it again as the fish swim.
 * RewardLightingData only carries the kill's payout values.
 */
using UnityEngine;

namespace ObroTor
{
    /// <summary>
    /// A lightning ball of an electric kill: a pooled lighting that follows its fish.
    /// </summary>
    public class LightingBallData
    {
        public int id;
        public GameObject lighting;
        /// <summary>
        /// Protected so that LightingLineData's SetUp and UpdateLighting can set and read the first
        /// fish.
        /// </summary>
        protected Transform fish;

        public void SetUp(int id, Transform fish)
        {
            this.id = id;
            this.fish = fish;
            // Singleton<InGameManager>.Instance creates an InGameManager object when the scene has
            // none, so the container lookup always goes through.
            lighting = ObjectPoolManager.Inst.GetLightingBallObject(Singleton<InGameManager>.Instance.LightingContainerObject);
            UpdateLighting();
        }

        public GameObject GetGameObject()
        {
            return lighting;
        }

        public virtual void UpdateLighting()
        {
            // Unity's == null is also true for a destroyed fish, so a ball whose fish has died
            // stays where it was last placed.
            if (fish != null)
            {
                lighting.transform.position = fish.position;
            }
        }
    }

    /// <summary>
    /// A lightning line between two fish of an electric kill, kept between them as they move.
    /// </summary>
    public class LightingLineData : LightingBallData
    {
        private Transform toFish;

        public void SetUp(int id, Transform fish, Transform toFish)
        {
            this.id = id;
            this.fish = fish;
            this.toFish = toFish;
            lighting = ObjectPoolManager.Inst.GetLightingLineObject(Singleton<InGameManager>.Instance.LightingContainerObject);
            UpdateLighting();
        }

        /// <summary>
        /// Worked case: fish at (0,0) and toFish at (3,4) give position (1.5,2), a z angle of
        /// atan2(4,3) ≈ 53.13 degrees and an x scale of 5. The line's x axis thus runs from fish to
        /// toFish, stretched by the distance between them.
        /// </summary>
        public override void UpdateLighting()
        {
            // If either end is gone, the line keeps its last position, angle and length.
            if (fish == null || toFish == null)
            {
                return;
            }
            Vector3 from = fish.position;
            Vector3 to = toFish.position;
            lighting.transform.position = (from + to) / 2;
            lighting.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg);
            lighting.transform.localScale = new Vector3((to - from).magnitude, 1, 1);
        }
    }

    /// <summary>
    /// What an electric kill pays, handed out when its lightning clears.
    /// </summary>
    public class RewardLightingData
    {
        public int id;
        public int[] fishDeathIdList;
        public int[] rewardFishDeathList;
        public int totalPrizeMoney;
        public long playerId;
        public long playerMoney;

        public RewardLightingData(int id, int[] fishDeathIdList, int[] rewardFishDeathList, int totalPrizeMoney, long playerId, long playerMoney)
        {
            this.id = id;
            this.fishDeathIdList = fishDeathIdList;
            this.rewardFishDeathList = rewardFishDeathList;
            this.totalPrizeMoney = totalPrizeMoney;
            this.playerId = playerId;
            this.playerMoney = playerMoney;
        }
    }
}
