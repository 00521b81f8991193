/*
 * Holds the live fish, matched by fishId and created from parsed FishProperties. KillFish and
 * RemoveALlFish take fish out of the list and Dispose them at once, while the redundancy methods
 * only call SetFishRedundancy and leave them in the list. Special fish are picked by fishType: 102
 * double, 1000 and above jackpot. GetFishObjectInGame chooses an auto-aim target and remembers it
 * in fishAuto between calls.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace ObroTor
{
    public class FishCollection : List<Fish>
    {
        private BancaGameLogic bancaGameLogic;
        /// <summary>
        /// Last auto-aim choice; it is returned again while it can move, is not type 102 and stays
        /// inside the canvas bounds.
        /// </summary>
        private Fish fishAuto;

        public FishCollection(BancaGameLogic bancaGameLogic)
        {
            this.bancaGameLogic = bancaGameLogic;
        }

        public bool CreateFish(FishProperties fishProperties)
        {
            // A fishId already in the list is rejected with false and nothing is added.
            if (CheckFishExists(fishProperties.fishId) == true)
            {
                return false;
            }

            Add(new Fish(fishProperties, bancaGameLogic));      
            return true;
        }

        public void KillFish(int fishId)
        {
            // Unknown ids are ignored; the fish leaves the list before it is disposed.
            if (CheckFishExists(fishId))
            {
                Fish fishRemove = GetFishById(fishId);
                Remove(GetFishById(fishId));
                fishRemove.Dispose();
                fishRemove = null;
            }
        }

        public bool CreateFishByFishPropertiesArray(FishProperties[] fishPropertiesArray)
        {
            bool created = true;
            for (int i = 0; i < fishPropertiesArray.Length; i++)
            {
                // A duplicate makes the result false, and the remaining entries are still created.
                if (CreateFish(fishPropertiesArray[i]) == false)
                {
                    created = false;
                }
            }

            return created;
        }

        public Fish GetFishById(int fishId)
        {
            return this.FirstOrDefault(f => f.fishProperties.fishId == fishId);
        }

        public Transform GetFishObjectInGame()
        {
            Transform result = null;
            Transform fishObjectInGame = null;

            if (this.Count > 0)
            {
                if (fishAuto != null && fishAuto.fishProperties != null
                                     && fishAuto.fishProperties.canMove == true && fishAuto.fishProperties.fishType != 102) //2x head fish
                {
                    fishObjectInGame = fishAuto.GetTransform();
                    // Bounds form a canvas centred on the origin: with width 1920 and height 1080,
                    // x must lie in [-960, 960] and y in [-540, 540].
                    if (fishObjectInGame.localPosition.x >= -Constant.instance.canvasWidth / 2 &&
                        fishObjectInGame.localPosition.x <= Constant.instance.canvasWidth / 2 &&
                        fishObjectInGame.localPosition.y >= -Constant.instance.canvasHeight / 2 &&
                        fishObjectInGame.localPosition.y <= Constant.instance.canvasHeight / 2)
                    {
                        return fishObjectInGame;
                    }
                }

                // Scanning from the end tries the most recently added fish first; fish that cannot
                // move and type 102 are skipped.
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    if (this[i].fishProperties.canMove == false || this[i].fishProperties.fishType == 102)
                        continue;
                    fishObjectInGame = this[i].GetTransform();
                    if (fishObjectInGame.localPosition.x >= -Constant.instance.canvasWidth / 2 &&
                                  fishObjectInGame.localPosition.x <= Constant.instance.canvasWidth / 2 &&
                             fishObjectInGame.localPosition.y >= -Constant.instance.canvasHeight / 2 &&
                      fishObjectInGame.localPosition.y <= Constant.instance.canvasHeight / 2)
                    {
                        fishAuto = this[i];
                        result = fishObjectInGame;
                        break;
                    }
                }
            }

            // Null when the list is empty or no fish qualifies.
            return result;
        }

        public bool CheckFishExists(int fishId)
        {
            return this.Exists(f => f.fishProperties.fishId == fishId);
        }

        public void RemoveALlFish()
        {
            // Runs backwards so that removing the current fish does not shift the ones still to be
            // visited.
            for (int i = this.Count - 1; i >= 0; i--)
            {
                this[i].Dispose();
                Remove(this[i]);
            }
        }

        public void RemoveListFishRedundancy()
        {
            for (int i = 0; i < this.Count; i++)
            {
                this[i].SetFishRedundancy();
            }
        }

        public void RemoveFishReduncy(int fishId)
        {
            Fish fish = GetFishById(fishId);
            // The fish must be in the list, since the result of the lookup is used directly.
            fish.SetFishRedundancy();
        }

        public void ClearJackpot()
        {
            for (int i = this.Count - 1; i >= 0; i--)
            {
                // Any type 1000 or above counts as a jackpot here, whereas HandleCreateJackpot
                // removes only type exactly 1000.
                if (this[i].fishProperties.fishType >= 1000)
                {
                    RemoveFishReduncy(this[i].fishProperties.fishId);
                }
            }
        }

        public void ClearDoubleFish()
        {
            for (int i = this.Count - 1; i >= 0; i--)
            {
                if (this[i].fishProperties.fishType == 102)
                {
                    RemoveFishReduncy(this[i].fishProperties.fishId);
                }
            }
        }

        public Fish FindDoubleFish()
        {
            return this.FirstOrDefault(f => f.fishProperties.fishType == 102);
        }

        public Fish FindJackpotFish()
        {
            return this.FirstOrDefault(f => f.fishProperties.fishType >= 1000);
        }

    }
}
