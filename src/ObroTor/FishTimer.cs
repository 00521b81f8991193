/*
 * Polls the shared fish collection every half second on a coroutine, creating fish whose time has
 * come and killing those whose die animation has expired. SetFishCollection starts the loop and
 * must be called first. ClearFishTimer drops the collection and stops the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ObroTor
{

    /// <summary>
    /// Kiểm tra danh sách fish 
    /// Hiện thời đnag là 0.5s check 1 lần
    /// </summary>
    public class FishTimer : Singleton<FishTimer> {
        FishCollection fishCollection;
        public FishTimer () { }

        public void SetFishCollection (FishCollection fishCollection) {
            this.fishCollection = fishCollection;
            // Each call starts another coroutine, so calling it twice runs two polling loops.
            StartCoroutine (CheckStatusFish ());
        }
        IEnumerator CheckStatusFish () {
            while (true) {
                yield return new WaitForSeconds (0.5f);
                HandleCheckListFish ();
            }
        }
        void HandleCheckListFish () {
            // Iterating backward keeps the loop from skipping entries if killing a fish shrinks
            // the collection.
            for (int i = fishCollection.Count - 1; i >= 0; i--) {
                if (fishCollection[i].fishProperties.currentFishStatus == FISH_STATUS.PRE_CREATE) {
                    fishCollection[i].CheckCreateFish ();
                }
                if (fishCollection[i].fishProperties.currentFishStatus == FISH_STATUS.PLAY_ANIMTION_DIE) {
                    if (fishCollection[i].CheckTimeKillFish ()) {
                        fishCollection.KillFish (fishCollection[i].fishProperties.fishId);
                    }
                }
            }
        }

        public void ClearFishTimer () {
            fishCollection = null;
            this.StopAllCoroutines ();
        }

        public void RemoveFish (int fishId) {
            for (int i = fishCollection.Count - 1; i >= 0; i--) {
                if (fishCollection[i].fishProperties.fishId == fishId) {
                    // Removes only the first match found from the end.
                    fishCollection.RemoveAt (i);
                    return;
                }
            }
        }
    }
}
