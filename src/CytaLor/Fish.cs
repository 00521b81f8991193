/*
 * Runs one pooled fish on screen. Init copies the server's fish data, builds one RoadProperty per
 * path id and adds up their durations. Each frame, Update chooses what to do from fishState. The
 * fish's position comes from server time minus its creation time, wrapped over totalDuration and
 * handed to the road that time falls in. Bullets that touch the fish are recorded, and SetKillFish
 * stores the killing bullet. The fish is then removed through GameLogic, or it fades out in
 * PlayAnimationDie and goes back to ObjectPool. ChangeFishState only raises the state, so Init
 * resets it through BornState before the object is reused.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class Fish : MonoBehaviour
    {        
        /// <summary>
        /// Tint shown by ChangeFishImageCollision for 0.3 seconds before ResetFishImageCollision
        /// puts back the normal colour.
        /// </summary>
        private Color fishCollisionColor = new Color (1,0.6f,0.6f,1);
        public int fishId;
        public int fishType;
        /// <summary>
        /// Uses the same unit as GameLogic.curTimeServer; Move divides the difference between the
        /// two by 1000 to get the elapsed path time.
        /// </summary>
        public double startTimeCreated;
        public FishProperty property;
        /// <summary>
        /// Holds only the PathData built last in SetWay; every path is also copied into its own
        /// RoadProperty.
        /// </summary>
        public PathData path;
        public RectTransform rectTransform;
        public Rigidbody2D rigid2d;
        [HideInInspector]
        public int fishValue;
        public Image[] fishImage;
        /// <summary>
        /// Set to moveSpeed by Init and to dieSpeed by PlayAnimationDie, which then has every path
        /// property recalculate its speed.
        /// </summary>
        public float[] baseSpeed;
        public float[] moveSpeed;
        public float[] dieSpeed;
        public Animator[] animator;
        public Vector2[] sizeMove;
        public List<RoadProperty> listRoadProperty;
        /// <summary>
        /// Sum of the durations of all roads, rebuilt by SetWay after ResetInfo zeroes it; path
        /// time is taken modulo this value so the route loops.
        /// </summary>
        public float totalDuration;

        /// <summary>
        /// Shared by the timeout countdown and the die fade; each one zeroes it when it starts or
        /// finishes.
        /// </summary>
        private float countTime;
        private bool isCountTimeOut;
        private bool isCountTimePlayAnimationDie;
        private bool isRemoveRedundancy;
        /// <summary>
        /// Follows the last normal elapsed time, then runs on as a faster local clock once
        /// redundancy removal starts.
        /// </summary>
        private double timeStartRemoveRedundancy;
        /// <summary>
        /// Road and loop recorded during normal movement; in redundancy mode, leaving either one
        /// recycles the fish.
        /// </summary>
        private int curRoadIndex;
        private int curLoopIndex;

        public FISH_STATE fishState;
        /// <summary>
        /// Created in Start; ResetInfo checks for null because Init can call it before Start has
        /// run.
        /// </summary>
        private List<string> listBulletId;
        /// <summary>
        /// Empty after ResetInfo, which CheckFishBeKilled reads as "not yet killed".
        /// </summary>
        private string killBulletId;
        private int userId;
        private long money;
        private bool isSpecialTurn; // đường bay đặc biệt (đi 1 vòng mất cá)

        public bool canMove;
        public FISH_REWARD_TYPE rewardType;

		private void Start ()
        {
            listBulletId = new List<string>();
        }

        /// <summary>
        /// ANIMATION_DIE only fades the fish, TIME_OUT moves it and counts down, and REDUNDANCY and
        /// NORMAL only move it; any other state does nothing this frame.
        /// </summary>
        private void Update()
        {
            if(fishState == FISH_STATE.ANIMATION_DIE)
            {
                CheckAndPlayAnimationDie();
            }
            else if(fishState == FISH_STATE.TIME_OUT)
            {
                Move();
                CheckFishTimeOut();
            }
            else if (fishState == FISH_STATE.REDUNDANCY)
            {
                Move();
            }
            else if (fishState == FISH_STATE.NORMAL)
            {
                Move();
            }
		}

        /// <summary>
        /// A state that is equal or lower is ignored, so the order of the FISH_STATE values decides
        /// which changes are possible.
        /// </summary>
        private void ChangeFishState(FISH_STATE newState)
        {
            if(newState > fishState)
            {
                this.fishState = newState;
            }
        }

        /// <summary>
        /// Sets the state directly, skipping the only-upward rule, so a recycled fish in DIE can
        /// start again as NORMAL.
        /// </summary>
        private void BornState()
        {
            fishState = FISH_STATE.NORMAL;
        }

        /// <summary>
        /// Counts only after SetKillFish has armed the timer. Once FISH_TIME_OUT seconds pass, it
        /// creates a snare at the fish and asks GameLogic to remove it.
        /// </summary>
        private void CheckFishTimeOut()
        {
            if(isCountTimeOut)
            {
                countTime += Time.deltaTime;
                if(countTime >= Config.GetInstance().FISH_TIME_OUT)
                {
                    GameLogic.instance.CreateSnare(this.rectTransform);
                    RemoveFish();
                    countTime = 0;
                    isCountTimeOut = false;
                }
            }
        }

        /// <summary>
        /// Each frame subtracts deltaTime from the first image's alpha and copies that colour to
        /// every image, so starting from alpha 1 the fish is fully transparent after about one
        /// second. The object is recycled when TIME_PLAY_FISH_ANIMATION_DIE is reached.
        /// </summary>
        private void CheckAndPlayAnimationDie()
        {
            if (isCountTimePlayAnimationDie)
            {
                countTime += Time.deltaTime;
                
                // Every image takes on the first image's colour, so a different tint on the other
                // images is overwritten.
                var tempColor = fishImage[0].color;
                tempColor.a = tempColor.a - Time.deltaTime;
                for (int i = 0; i < fishImage.Length; i++)
                {
                    fishImage[i].color = tempColor;
                }
                if (countTime >= Config.GetInstance().TIME_PLAY_FISH_ANIMATION_DIE)
                {
                    countTime = 0;
                    isCountTimePlayAnimationDie = false;
                    ReturnObjectToPool();
                }
            }
        }

        /// <summary>
        /// Order matters here. ResetInfo empties listRoadProperty and zeroes totalDuration before
        /// SetWay adds new roads. SetupProperty must come before SetWay because SetWay reads
        /// property.pathArray.
        /// </summary>
        public void Init(FishProperty fishProperty)
        {
            BornState();
            // Puts the normal speeds back, since an earlier PlayAnimationDie on this pooled object
            // switched them to dieSpeed.
            baseSpeed = moveSpeed;
            this.fishId = fishProperty.fishId;
            this.fishType = fishProperty.fishTypeID;
            this.startTimeCreated = fishProperty.startTimeCreated;
            InitObjectFromPool();
            ResetInfo();
            SetupProperty(fishProperty);
            SetWay();
            gameObject.SetActive(true);
            rectTransform.localScale = new Vector3(1,1,1);
            for (int i = 0; i < fishImage.Length; i++)
            {
                // Fish with isX == 1 are drawn black only when debug display is on.
                if (property != null && property.isX == 1 && Config.isShowDebug)
                {
                    fishImage[i].color = Color.black;
                }
                else
                {
                    fishImage[i].color = Color.white;
                }
            }
            TurnOnCollider();
            // Movement is switched on last, after the roads and timings are ready.
            canMove = true;
        }

        /// <summary>
        /// Keeps a new FishProperty built from the argument's fields instead of holding on to the
        /// caller's instance.
        /// </summary>
        public void SetupProperty (FishProperty property)
        {
            this.property = null;
            this.property = new FishProperty (property.fishId, property.fishTypeID, property.startTimeCreated, property.pathArray, property.timeMove, property.radius, property.isX, property.fishKind);
        }

        /// <summary>
        /// Stops movement and the timeout, starts the fade countdown, switches to die speeds and
        /// recalculates every path's speed. The coin effect uses the userId parameter, not the
        /// field. FISH_MASK_REWARD fish get their own coin effect and sound.
        /// </summary>
        public void PlayAnimationDie(int userId)
        {
            canMove = false;
            isCountTimeOut = false;
            isCountTimePlayAnimationDie = true;
            ChangeFishState(FISH_STATE.ANIMATION_DIE);
            countTime = 0;
            baseSpeed = dieSpeed;
            for (int j = 0; j < listRoadProperty.Count; j++)
            {
                for (int i = 0; i < listRoadProperty[j].listPathProperty.Count; i++)
                {
                    listRoadProperty[j].listPathProperty[i].CalculatorSpeed();
                }
            }
            rectTransform.localScale = new Vector3(1,1,1);
            if(rewardType != FISH_REWARD_TYPE.FISH_MASK_REWARD)
            {
                InGameUI.instance.effectManager.ShowCoinEffect(fishType, userId, transform.position);
            }
            else
            {
                InGameUI.instance.effectManager.ShowCoinEffectFishX(fishType, userId, transform.position);
                AudioManager.getInst().PlayKillFishXAudio();
            }
        }

        /// <summary>
        /// Moves the fish through the rigidbody, then keeps its local z at 0.
        /// </summary>
        public void SetPosition(Vector3 position)
        {
            rigid2d.MovePosition(position);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
        }     

        /// <summary>
        /// Sizes each image from sizeMove scaled to the screen width, parks the object far
        /// off-screen until its first position update, and enables the component so Update runs.
        /// </summary>
        public void InitObjectFromPool ()
        {    
            TurnOnCollider();
            for (int i = 0; i < fishImage.Length; i++)
            {
                fishImage[i].rectTransform.sizeDelta = Converter.ScaleFollowWidth(sizeMove[i].x, sizeMove[i].y);
            }
            transform.localPosition = Vector3.one * -9999;
            enabled = true;
        }
        
        /// <summary>
        /// Marks the fish DIE, parks it off-screen, disables Update and hands it back to
        /// ObjectPool. ResetInfo runs after Recycle and clears the bullet and road lists.
        /// </summary>
        public void ReturnObjectToPool()
        {
            ChangeFishState(FISH_STATE.DIE);
            transform.localPosition = Vector3.one * -9999;
            enabled = false;
            ObjectPool.Recycle(gameObject);
            ResetInfo();
        }

        /// <summary>
        /// Leaves fishState untouched, so a recycled fish stays in DIE until Init calls BornState.
        /// </summary>
        public void ResetInfo()
        {
            if(listBulletId != null) listBulletId.Clear();
            if(listRoadProperty != null) listRoadProperty.Clear();
            countTime = 0;
            isCountTimeOut = false;
            isCountTimePlayAnimationDie = false;
            isRemoveRedundancy = false;
            timeStartRemoveRedundancy = 0;
            totalDuration = 0;
            killBulletId = string.Empty;
            userId = -1;
            canMove = false;
            isSpecialTurn = false;
            rewardType = FISH_REWARD_TYPE.NONE;
        }

        /// <summary>
        /// Builds one PathData and RoadProperty per id in pathArray and adds up their durations;
        /// for example, paths of 8 s and 12 s give totalDuration 20. Any id above 1000 marks the
        /// route as a special turn.
        /// </summary>
        private void SetWay()
        {
            if(listRoadProperty == null)
            {
                listRoadProperty = new List<RoadProperty>();
            }
            for (int i = 0; i < property.pathArray.Length; i++)
            {
                path = new PathData(property.pathArray[i], property.timeMove, property.radius);
                var road = new RoadProperty();
                listRoadProperty.Add(road);
                road.listTarget = path.listTarget;
                road.listDuration = path.listDuration;
                road.listRadius = path.listRadius;
                // Called only after the target, duration and radius lists have been assigned.
                road.HashInfo(this);
                totalDuration += road.totalDuration;

                if(path.id > 1000)
                {
                    isSpecialTurn = true;
                }
            }
        }

        /// <summary>
        /// A normal fish follows server time. A redundant fish runs on a local clock that moves 5
        /// times faster than real time, or 15 times for fishType above 100; at 45 fps, that is
        /// about 0.11 s of path time per frame for the 5× case.
        /// </summary>
        public void Move()
        {
            if (canMove)
            {
                if (!isRemoveRedundancy)
                {
                    // The times are cast to long before subtracting, and the difference is divided
                    // by 1000.
                    UpdatePositionByTime(((long)GameLogic.instance.curTimeServer - (long)startTimeCreated) / 1000f);
                }
                else
                {
                    float tempSpeedHide = 5;
                    if (fishType > 100)
                    {
                        tempSpeedHide = 15;
                    }
                    timeStartRemoveRedundancy += Time.deltaTime * tempSpeedHide;
                    UpdatePositionByTime((float)timeStartRemoveRedundancy);
                }
            }
        }

        /// <summary>
        /// Example with roads of 8 and 12 seconds and timeCheck 33: 33 % 20 = 13, then 13 − 8 = 5
        /// goes on to road 1, and 5 &lt; 12 stops there. Road 1 is placed at local time 5, and the
        /// loop index is (int)(33 / 20) = 1.
        /// </summary>
        public void UpdatePositionByTime(float timeCheck)
        {
            // A special turn does not loop; once one full pass has elapsed, the fish is removed.
            if(isSpecialTurn && timeCheck >= totalDuration)
            {
                RemoveFish();
                return;
            }
            int curIndex = 0;
            float realTime = timeCheck;
            if (!isRemoveRedundancy)
            {
                // Keeps the redundancy clock at the last real time, so the faster movement starts
                // from where the fish is now.
                timeStartRemoveRedundancy = timeCheck;
            }
            timeCheck %= totalDuration;
            // If rounding lets the loop finish without a break, curIndex stays 0.
            for (int i = 0; i < listRoadProperty.Count; i++)
            {
                if(timeCheck - listRoadProperty[i].totalDuration >= 0)
                {
                    timeCheck -= listRoadProperty[i].totalDuration;
                }
                else
                {
                    curIndex = i;
                    break;
                }
            }
            if (!isRemoveRedundancy)
            {
                listRoadProperty[curIndex].UpdatePositionByTime(timeCheck, curIndex, realTime);
                curRoadIndex = curIndex;
                curLoopIndex = (int)(realTime / totalDuration);
            }
            else
            {
                // In redundancy mode, the fish runs on until it leaves the road or loop it was on,
                // and is then recycled directly without calling GameLogic.RemoveFish.
                if(curRoadIndex != curIndex || (int)(realTime / totalDuration) != curLoopIndex)
                {
                    ReturnObjectToPool();
                }
                else
                {
                    listRoadProperty[curIndex].UpdatePositionByTime(timeCheck, curIndex, realTime);
                }
                
            }
        }

        /// <summary>
        /// Uses the same road lookup as UpdatePositionByTime, but changes no state and ignores
        /// special turns and redundancy.
        /// </summary>
        public Vector3 GetPositionByTime(float timeCheck)
        {
            int curIndex = 0;
            float realTime = timeCheck;
            timeCheck %= totalDuration;
            for (int i = 0; i < listRoadProperty.Count; i++)
            {
                if (timeCheck - listRoadProperty[i].totalDuration >= 0)
                {
                    timeCheck -= listRoadProperty[i].totalDuration;
                }
                else
                {
                    curIndex = i;
                    break;
                }
            }
            return listRoadProperty[curIndex].GetPositionByTime(timeCheck, curIndex, realTime);
        }

        /// <summary>
        /// If this is the killing bullet, the fish is removed at once. Otherwise the bullet id is
        /// stored once, so CheckFishBeKilledConstainBullet can match a later kill message.
        /// </summary>
        public void ColisionBullet (string bulletId)
        {
            if(bulletId.Equals(killBulletId))
            {
                RemoveFish();
                return;   
            }
            if (!listBulletId.Contains(bulletId))
            {
                listBulletId.Add(bulletId);
            }
        }

        /// <summary>
        /// Stores who killed the fish and the reward. With isSetCountTime it also arms the
        /// countdown that CheckFishTimeOut uses and moves the state to TIME_OUT.
        /// </summary>
        public void SetKillFish(string killBulletId, int userId, long money, FISH_REWARD_TYPE rewardType, bool isSetCountTime = true)
        {
            this.killBulletId = killBulletId;
            this.userId = userId;
            this.money = money;
            this.rewardType = rewardType;

            if(isSetCountTime)
            {
                this.isCountTimeOut = true;                
                ChangeFishState(FISH_STATE.TIME_OUT);
            }
        }

        /// <summary>
        /// Passes the fish id, the killer's user id and the money to GameLogic, which performs the
        /// removal.
        /// </summary>
        private void RemoveFish ()
        {
            GameLogic.instance.RemoveFish (property.fishId, userId, money);
        }

        public bool CheckFishBeKilledConstainBullet(string killBulletId)
        {
            return this.listBulletId.Contains(killBulletId);
        }

        /// <summary>
        /// True once SetKillFish has stored a non-empty bullet id.
        /// </summary>
        public bool CheckFishBeKilled()
        {
            return !this.killBulletId.Equals(string.Empty);
        }

        public bool CheckFishBeKilledByBullet(string bulletId)
        {
            return this.killBulletId.Equals(bulletId);
        }

        public string GetKilledBulletId()
        {
            return this.killBulletId;
        }

        /// <summary>
        /// Switches Move to the fast local clock, which recycles the fish once it leaves its
        /// current road or loop.
        /// </summary>
        public void RemoveFishRedundancy()
        {
            isRemoveRedundancy = true;
            ChangeFishState(FISH_STATE.REDUNDANCY);
        }

        public void TurnOnCollider()
        {
            foreach (var collider in GetComponents<BoxCollider2D>())
            {
                collider.enabled = true;
            }
        }

        public bool IsRedundacy()
        {
            return isRemoveRedundancy;
        }

        /// <summary>
        /// Flashes the hit colour and starts a coroutine that removes it after 0.3 seconds.
        /// </summary>
        public void ChangeFishImageCollision()
        {
            for (int i = 0; i < fishImage.Length; i++)
            {
                fishImage[i].color = fishCollisionColor;
            }
            StartCoroutine(ResetFishImageCollision());
        }

        /// <summary>
        /// Puts back the same colour rule that Init uses.
        /// </summary>
        IEnumerator ResetFishImageCollision()
        {
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < fishImage.Length; i++)
            {
                if (property != null && property.isX == 1 && Config.isShowDebug)
                {
                    fishImage[i].color = Color.black;
                }
                else
                {
                    fishImage[i].color = Color.white;
                }
            }
        }
    }
}
