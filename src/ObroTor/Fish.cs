/*
 * Wraps one fish's server data and its pooled on-screen object, moving it through a status
 * lifecycle held in FishProperties: pre-create, move, die animation, redundancy, shock and death.
 * The object, a FishUI plus a FishMove that drives it along its path, is fetched from the pool
 * only once CheckCreateFish finds the creation time has arrived, so most methods tolerate a null
 * fishUI. Killing goes through the owning game logic's fish collection, and Dispose hands the
 * object back to the pool.
 */
using System;
using UnityEngine;

namespace ObroTor
{
    public class Fish : IDisposable {
        FishUI fishUI;
        BancaGameLogic banCaGameLogic;
        public FishProperties fishProperties;
        GameObject parentObject;
        FishMove fishMove;
        const float TIME_TO_ANIMATION_DIE = 1;
        public Fish (FishProperties fishProperties, BancaGameLogic banCaGameLogic) {
            this.fishProperties = fishProperties;
            this.banCaGameLogic = banCaGameLogic;
            // Starting in PRE_CREATE keeps FishMove idle and lets IsCreate report readiness later.
            this.parentObject = banCaGameLogic.GetFishContainer ();
            this.fishProperties.SetFishStatus (FISH_STATUS.PRE_CREATE);
        }
        public bool IsStart {
            get {
                return fishUI != null;
            }
        }

        /// <summary>
        /// A pooled object that already has a FishMove reuses it, and one is added only when
        /// missing. The status becomes MOVE last, so the mover is set up before its Update starts
        /// advancing.
        /// </summary>
        public void CreateFish () {
            this.fishUI = CreateFishUI ();
            this.fishUI.Setup (this);
            fishMove = this.fishUI.gameObject.GetComponent<FishMove> ();
            if (fishMove == null) {
                fishMove = this.fishUI.gameObject.AddComponent<FishMove> ();
            }
            fishMove.Setup (this, fishProperties);
            fishProperties.SetFishStatus (FISH_STATUS.MOVE);
        }

        public FishUI CreateFishUI () {
            int fishType = this.fishProperties.fishType;
            GameObject fishObject = null;
            // Types of 1000 and above come from the jackpot pool, and lower types come from the
            // normal pool.
            if (fishType < 1000) {
                fishObject = ObjectPoolManager.Inst.GetFishObjectByType (fishType, this.parentObject);
            } else {
                fishObject = ObjectPoolManager.Inst.GetFishJackpotByType (fishType, this.parentObject);
            }
            fishObject.transform.localScale = Vector3.one;
            return fishObject.GetComponent<FishUI> ();
        }

        public void CheckCreateFish () {
            if (fishProperties.IsCreate) {
                CreateFish ();
            }
        }

        public bool CheckTimeKillFish () {
            return fishProperties.CheckDie;
        }

        public void SetFishDie () {
            ChangeStatusAnimationDie ();
        }

        public void SetFishRedundancy () {
            ChangeStatusRedudancy ();
        }

        public void SetFishSockWare () {
            ChangeStatusSockWare ();
        }

        void ChangeStatusAnimationDie () {
            fishProperties.SetFishStatus (FISH_STATUS.PLAY_ANIMTION_DIE);
            // Schedules the kill one second of server time ahead, and FishTimer removes the fish
            // once CheckDie sees that time pass. A fish that never got an object is removed at
            // once.
            fishProperties.timeKillFish = SyncTimeControl.Instance.GetCurrentTimeServer () + TIME_TO_ANIMATION_DIE;
            if (fishUI != null) {
                fishUI.SetAnimationDie ();
            } else
                Remove ();
        }
        void ChangeStatusRedudancy () {
            fishProperties.SetFishStatus (FISH_STATUS.REDUDANCY);
        }
        void ChangeStatusSockWare () {
            if (fishUI != null) {
                // The collider is turned off before the status change, so the shocked fish no
                // longer takes collisions.
                fishUI.TurnOffCollider ();
            }
            fishProperties.SetFishStatus (FISH_STATUS.SHOCK_WARE);
        }
        public void ShowCoin (Vector3 target) {
            if (fishUI == null)
                return;
            // Normal fish spawn a row of coins whose count and scale depend on type, while jackpot
            // types use the thirty-coin burst.
            if (fishProperties.fishType < 1000) {
                int val = NumberCoinByFishType ();
                int scale = ScaleCoinByFishType ();
                new Coin (fishUI.gameObject.transform.position, target, val, scale);
            } else {
                new Coin (fishUI.gameObject.transform.position, target);
            }
            BSingleton<AudioManager>.Instance.PlayMoneySound();
        }

        public void ShowBoom () {
            GameObject boomObject = ObjectPoolManager.Inst.GetBoomEffectNormalObject (Singleton<InGameManager>.Instance.BulletContainerObject);
            boomObject.transform.localScale = Vector3.one;
            boomObject.transform.localPosition = fishUI.transform.localPosition;
            boomObject.GetComponent<BoomUI> ().Show ();
            boomObject = null;
        }

        public void ShowBoomBigFish () {
            GameObject boomObject = null;
            // Only types 15, 16 and 17 have a big-fish explosion; any other type returns without
            // showing anything.
            if (fishProperties.fishType == 15 || fishProperties.fishType == 16) {
                boomObject = ObjectPoolManager.Inst.GetBoomEffect15Object (Singleton<InGameManager>.Instance.BulletContainerObject);
            } else if (fishProperties.fishType == 17)
                boomObject = ObjectPoolManager.Inst.GetBoomEffect17Object (Singleton<InGameManager>.Instance.BulletContainerObject);
            if (boomObject == null) {
                return;
            }
            boomObject.transform.localScale = Vector3.one;
            boomObject.transform.localPosition = fishUI.transform.localPosition;
            boomObject.GetComponent<BoomUI> ().Show ();
            boomObject = null;
        }

        /// <summary>
        /// Types up to 17 give scale 1 and higher types give 2, which makes Coin pick the silver
        /// sprites.
        /// </summary>
        int ScaleCoinByFishType () {
            if (fishProperties.fishType <= 17) {
                return 1;
            }
            return 2;
        }

        /// <summary>
        /// Types up to 9 give 5 coins, types 10 to 17 give 10 and higher types give 6; for example,
        /// type 12 gives 10.
        /// </summary>
        int NumberCoinByFishType () {
            int val;
            if (fishProperties.fishType <= 9) {
                val = 5;
            } else if (fishProperties.fishType <= 14) {
                val = 10;
            } else if (fishProperties.fishType <= 17) {
                val = 10;
            } else {
                val = 6;
            }
            return val;
        }
        public void Remove () {
            banCaGameLogic.fishCollection.KillFish (fishProperties.fishId);
        }

        public void Dispose () {
            // The status is set to DEATH before the properties reference is dropped, so a FishMove
            // still holding the same properties object stops moving.
            fishProperties.SetFishStatus (FISH_STATUS.DEATH);
            banCaGameLogic = null;
            fishProperties = null;
            parentObject = null;
            fishMove = null;
            if (fishUI != null) {
                fishUI.ClearFishUI ();
                ObjectPoolManager.Inst.RemoveFish (fishUI.gameObject);
            }
            fishUI = null;
        }

        public Vector2 GetDirection () {
            return SlicePosition.GetPositionSliceBySittingId (banCaGameLogic.GetMainActorSittingId (), Vector2.one);
        }

        public Vector3 GetLocalPosition () {
            // Unlike GetTransform, this assumes the fish object exists.
            return fishUI.transform.localPosition;
        }

        public Transform GetTransform () {
            if (fishUI != null)
                return fishUI.transform;
            return null;
        }

        public void ChangeSpeedAnimationFish (float[] speed) {
            if (fishUI != null) {
                fishUI.SetSpeedAnimation (speed);
            }
        }
    }

}
