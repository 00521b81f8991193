using UnityEngine;

namespace ObroTor
{
    /// <summary>
    /// Turns table positions for the local player's seat: a player at one of the top seats
    /// (3, 4) sees the table turned half round, so that their own seat is at the bottom.
    /// </summary>
    public static class SlicePosition
    {
        public static Vector2 GetPositionSliceBySittingId(int mainActorSittingId, Vector2 position)
        {
            return IsTurned(mainActorSittingId) ? -position : position;
        }

        public static Vector3 GetPositionSliceBySittingId(int mainActorSittingId, Vector3 position)
        {
            return IsTurned(mainActorSittingId) ? new Vector3(-position.x, -position.y, position.z) : position;
        }

        private static bool IsTurned(int mainActorSittingId)
        {
            return mainActorSittingId == CONFIG.SITTING_ID_3 || mainActorSittingId == CONFIG.SITTING_ID_4;
        }
    }
}
