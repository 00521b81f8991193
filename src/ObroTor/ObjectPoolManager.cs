/*
 * Lazily created singleton that wraps the static ObjectPool for the game scene.
 * CreateObjectPoolInGame pre-creates pools for twenty fish prefabs, the bullet and the effect
 * prefabs. Each pool is made only when ObjectPool reports that prefab as not spawned, so calling
 * it again leaves existing pools alone. Every Get method spawns one instance under the given
 * parent's transform and activates it, and callers return instances through the Remove methods.
 * ClearAllPool and the RecycleAll wrappers release objects in bulk.
 */
using System;
using UnityEngine;

namespace ObroTor
{
    public class ObjectPoolManager
    {
        /// <summary>
        /// Created on first read of Inst. The private constructor makes Inst the only way to obtain
        /// the manager.
        /// </summary>
        private static ObjectPoolManager _inst;
        private bool isRemoveDelay;

        public static ObjectPoolManager Inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new ObjectPoolManager();
                }
                return _inst;
            }
        }
        /// <summary>
        /// Initial pool sizes passed to ObjectPool.CreatePool. Bullets start with 30 copies. Fish
        /// types 0 and 1 start with 10, falling to 1 copy each for types 12 to 19.
        /// </summary>
        const int BULLET_AMOUNT = 30;
        /// <summary>
        /// Used for both the snare pool and the coin pool in CreateEffectInObjectPool, so both
        /// start with 15 objects.
        /// </summary>
        const int SNARE_AMOUNT = 15;
        const int FISH_0_AMOUNT = 10;
        const int FISH_1_AMOUNT = 10;
        const int FISH_2_AMOUNT = 5;
        const int FISH_3_AMOUNT = 5;
        const int FISH_4_AMOUNT = 4;
        const int FISH_5_AMOUNT = 4;
        const int FISH_6_AMOUNT = 4;
        const int FISH_7_AMOUNT = 4;
        const int FISH_8_AMOUNT = 4;
        const int FISH_9_AMOUNT = 4;
        const int FISH_10_AMOUNT = 2;
        const int FISH_11_AMOUNT = 2;
        const int FISH_12_AMOUNT = 1;
        const int FISH_13_AMOUNT = 1;
        const int FISH_14_AMOUNT = 1;
        const int FISH_15_AMOUNT = 1;
        const int FISH_16_AMOUNT = 1;
        const int FISH_17_AMOUNT = 1;
        const int FISH_18_AMOUNT = 1;
        const int FISH_19_AMOUNT = 1;
        const int BOTTOM_LEFT_ACTOR_AMOUNT = 1;
        const int BOTTOM_RIGHT_ACTOR_AMOUNT = 1;
        const int TOP_LEFT_ACTOR_AMOUNT = 1;
        const int TOP_RIGHT_ACTOR_AMOUNT = 1;
        /// <summary>
        /// Starting counts for the lighting ball and lighting line effect pools.
        /// </summary>
        const int LIGHTING_BALL_AMOUNT = 5;
        const int LIGHTING_LINE_AMOUNT = 4;
        /// <summary>
        /// Fish are spawned at (-9999, -9999, -9999) instead of the origin, so the caller must give
        /// each new fish its real position.
        /// </summary>
        Vector3 DEFAULT_POSITION_CREATE = Vector3.one * -9999;

        /// <summary>
        /// Private so no second manager can be constructed outside Inst.
        /// </summary>
        private ObjectPoolManager()
        {
        }

        #region Create Pool Object Method
        /// <summary>
        /// Builds the fish pools, then the bullet pool, then the effect pools. Each step checks its
        /// own prefabs, so the call can be repeated.
        /// </summary>
        public void CreateObjectPoolInGame()
        {
            CreateFishInObjectPool();
            CreateBulletInObjectPool();
            CreateEffectInObjectPool();
        }

        /// <summary>
        /// Create each type fish object
        /// </summary>
        private void CreateFishInObjectPool()
        {
            // Runs before any IsSpawned check in this method. The bullet and effect steps do not
            // call it.
            ObjectPool.ClearAllRemoveDelay();

            // The same guard repeats for every fish prefab. A pool is created with its
            // FISH_n_AMOUNT size only when IsSpawned returns false for that prefab.
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab0))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab0, FISH_0_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab1))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab1, FISH_1_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab2))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab2, FISH_2_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab3))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab3, FISH_3_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab4))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab4, FISH_4_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab5))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab5, FISH_5_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab6))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab6, FISH_6_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab7))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab7, FISH_7_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab8))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab8, FISH_8_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab9))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab9, FISH_9_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab10))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab10, FISH_10_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab11))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab11, FISH_11_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab12))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab12, FISH_12_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab13))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab13, FISH_13_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab14))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab14, FISH_14_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab15))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab15, FISH_15_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab16))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab16, FISH_16_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab17))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab17, FISH_17_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab18))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab18, FISH_18_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.FishPrefab19))
            {
                ObjectPool.CreatePool(PrefabManager.FishPrefab19, FISH_19_AMOUNT);
            }
        }
        /// <summary>
        /// Get fish object by fish type
        /// </summary>
        /// <param name="fishType">Fish type</param>
        /// <param name="parentObject">Parent gameobject</param>
        /// <returns></returns>
        public GameObject GetFishObjectByType(int fishType, GameObject parentObject)
        {
            // AppUtils maps fishType to a prefab. The instance is spawned under parentObject at
            // DEFAULT_POSITION_CREATE and activated, so parentObject must not be null because its
            // transform is read.
            GameObject newObject = ObjectPool.Spawn(AppUtils.GetFishPrefabByFishType(fishType), parentObject.transform, DEFAULT_POSITION_CREATE);
            newObject.SetActive(true);
            return newObject;
        }
        /// <summary>
        /// fishType is not used; the jackpot fish prefab is always spawned. The call also starts
        /// the start-jackpot effect, with its audio, under InGameManager's bullet container rather
        /// than under parentObject.
        /// </summary>
        public GameObject GetFishJackpotByType(int fishType, GameObject parentObject)
        {
            GameObject newObject = ObjectPool.Spawn(AppUtils.GetFishJackpot(), parentObject.transform, DEFAULT_POSITION_CREATE);
            GetStartJackpotObject(Singleton<InGameManager>.Instance.BulletContainerObject);
            newObject.SetActive(true);
            return newObject;
        }
        /// <summary>
        /// Remove fish from ObjectPool
        /// </summary>
        /// <param name="fishObject">Fish object to remove</param>
        public void RemoveFish(GameObject fishObject)
        {
            // Returns one fish instance to its pool through ObjectPool.Recycle.
            ObjectPool.Recycle(fishObject);
        }
        /// <summary>
        /// Remove all fish object by fish type to ObjectPool
        /// </summary>
        /// <param name="fishTypeObject">Fish type object to remove</param>
        public void RemoveAllFishByType(GameObject fishTypeObject)
        {
            // Passes the prefab to RecycleAll, so the call covers every spawned instance of that
            // one fish type.
            ObjectPool.RecycleAll(fishTypeObject);
        }
        /// <summary>
        /// Remove all effect to ObjectPool
        /// </summary>
        public void RemoveAllEffect()
        {
            // Calls RecycleAll with no prefab, unlike RemoveAllFishByType.
            ObjectPool.RecycleAll();
        }
        /// <summary>
        /// Create bullet in ObjectPool
        /// </summary>
        private void CreateBulletInObjectPool()
        {
            // Creates the bullet pool at BULLET_AMOUNT (30) only when no bullet is spawned yet.
            if (!ObjectPool.IsSpawned(PrefabManager.BulletObject))
            {
                ObjectPool.CreatePool(PrefabManager.BulletObject, BULLET_AMOUNT);
            }
        }
        /// <summary>
        /// Get bullet object in ObjectPool
        /// </summary>
        /// <returns></returns>
        public GameObject GetBulletObject(GameObject parentObject)
        {
            // Unlike fish, bullets are spawned without a position argument, and the caller places
            // them.
            GameObject newObject = ObjectPool.Spawn(PrefabManager.BulletObject, parentObject.transform);
            newObject.SetActive(true);
            return newObject;
        }
        /// <summary>
        /// Remove bullet object in ObjectPool
        /// </summary>
        /// <param name="bulletObject">Bullet object to remove</param>
        public void RemoveBullet(GameObject bulletObject)
        {
            // The instance should come from GetBulletObject, since it goes back to the bullet
            // prefab's pool.
            ObjectPool.Recycle(bulletObject);
        }
        /// <summary>
        /// Create effect in ObjectPool
        /// </summary>
        private void CreateEffectInObjectPool()
        {
            // The coin pool reuses SNARE_AMOUNT (15). Start jackpot, kill jackpot, boom 15, boom
            // 17, lucky energy and score pools start with one object each, and boom normal with
            // two.
            if (!ObjectPool.IsSpawned(PrefabManager.CoinPrefab))
            {
                ObjectPool.CreatePool(PrefabManager.CoinPrefab, SNARE_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.StartJackpotPrefab))
            {
                ObjectPool.CreatePool(PrefabManager.StartJackpotPrefab, 1);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.KillJackpotPrefab))
            {
                ObjectPool.CreatePool(PrefabManager.KillJackpotPrefab, 1);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.LightingBallPrefab))
            {
                ObjectPool.CreatePool(PrefabManager.LightingBallPrefab, LIGHTING_BALL_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.LightingLinePrefab))
            {
                ObjectPool.CreatePool(PrefabManager.LightingLinePrefab, LIGHTING_LINE_AMOUNT);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.BoomNormalEffectPrefab))
            {
                ObjectPool.CreatePool(PrefabManager.BoomNormalEffectPrefab, 2);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.BoomEffect15Prefab))
            {
                ObjectPool.CreatePool(PrefabManager.BoomEffect15Prefab, 1);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.BoomEffect17Prefab))
            {
                ObjectPool.CreatePool(PrefabManager.BoomEffect17Prefab, 1);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.ItemLuckyEnergyPrefab))
            {
                ObjectPool.CreatePool(PrefabManager.ItemLuckyEnergyPrefab, 1);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.ScorePrefab))
            {
                ObjectPool.CreatePool(PrefabManager.ScorePrefab, 1);
            }
            if (!ObjectPool.IsSpawned(PrefabManager.SnarePrefab))
            {
                ObjectPool.CreatePool(PrefabManager.SnarePrefab, SNARE_AMOUNT);
            }
        }
        /// <summary>
        /// Get snare effect object in ObjectPool
        /// </summary>
        /// <returns></returns>
        public GameObject GetSnareObject(GameObject parentObject)
        {
            // Takes a snare from the pool sized SNARE_AMOUNT, parents it and activates it. The
            // caller recycles it through RemoveEffect.
            GameObject newObject = ObjectPool.Spawn(PrefabManager.SnarePrefab, parentObject.transform);
            newObject.SetActive(true);
            return newObject;
        }
        /// <summary>
        /// Get coin effect object in ObjectPool
        /// </summary>
        /// <param name="parentObject">Parent gameobject</param>
        /// <returns></returns>
        public GameObject GetCoinObject(GameObject parentObject)
        {
            // Coins share the pre-created size of 15 with snares but come from their own prefab
            // pool.
            GameObject newObject = ObjectPool.Spawn(PrefabManager.CoinPrefab, parentObject.transform);
            newObject.SetActive(true);
            return newObject;
        }
        /// <summary>
        /// Get lighting ball effect object in ObjectPool
        /// </summary>
        /// <param name="parentObject">Parent gameobject</param>
        /// <returns></returns>
        public GameObject GetLightingBallObject(GameObject parentObject)
        {
            GameObject newObject = ObjectPool.Spawn(PrefabManager.LightingBallPrefab, parentObject.transform);
            newObject.SetActive(true);
            return newObject;
        }
        /// <summary>
        /// Get score label effect object in ObjectPool
        /// </summary>
        /// <param name="parentObject">Parent gameobject</param>
        /// <returns></returns>
        public GameObject GetScoreObject(GameObject parentObject)
        {
            // Only one score object is pre-created in CreateEffectInObjectPool.
            GameObject newObject = ObjectPool.Spawn(PrefabManager.ScorePrefab, parentObject.transform);
            newObject.SetActive(true);
            return newObject;
        }
        /// <summary>
        /// Get boom effect normal object in ObjectPool
        /// </summary>
        /// <param name="parentObject">Parent gameobject</param>
        /// <returns></returns>
        public GameObject GetBoomEffectNormalObject(GameObject parentObject)
        {
            // The boom normal pool is pre-created with two objects.
            GameObject newObject = ObjectPool.Spawn(PrefabManager.BoomNormalEffectPrefab, parentObject.transform);
            newObject.SetActive(true);
            return newObject;
        }
        /// <summary>
        /// Get boom effect 15 object in ObjectPool
        /// </summary>
        /// <param name="parentObject">Parent gameobject</param>
        /// <returns></returns>
        public GameObject GetBoomEffect15Object(GameObject parentObject)
        {
            // Boom effect 15 and 17 each start with a single pooled object.
            GameObject newObject = ObjectPool.Spawn(PrefabManager.BoomEffect15Prefab, parentObject.transform);
            newObject.SetActive(true);
            return newObject;
        }
        /// <summary>
        /// Get boom effect 17 object in ObjectPool
        /// </summary>
        /// <param name="parentObject">Parent gameobject</param>
        /// <returns></returns>
        public GameObject GetBoomEffect17Object(GameObject parentObject)
        {
            GameObject newObject = ObjectPool.Spawn(PrefabManager.BoomEffect17Prefab, parentObject.transform);
            newObject.SetActive(true);
            return newObject;
        }
        /// <summary>
        /// Get lighting line effect object in ObjectPool
        /// </summary>
        /// <param name="parentObject">Parent gameobject</param>
        /// <returns></returns>
        public GameObject GetLightingLineObject(GameObject parentObject)
        {
            GameObject newObject = ObjectPool.Spawn(PrefabManager.LightingLinePrefab, parentObject.transform);
            newObject.SetActive(true);
            return newObject;
        }
        /// <summary>
        /// Get item lucky energy effect object in ObjectPool
        /// </summary>
        /// <param name="parentObject">Parent gameobject</param>
        /// <returns></returns>
        public GameObject GetItemLuckyEnergyObject(GameObject parentObject)
        {
            GameObject newObject = ObjectPool.Spawn(PrefabManager.ItemLuckyEnergyPrefab, parentObject.transform);
            newObject.SetActive(true);
            return newObject;
        }

        /// <summary>
        /// Plays the start-jackpot audio, activates the object and sets its local scale to one on
        /// every spawn. It then calls StartJackpotUI.Show, so the effect starts as soon as it is
        /// fetched.
        /// </summary>
        public GameObject GetStartJackpotObject(GameObject parentObject)
        {
            GameObject newObject = ObjectPool.Spawn(PrefabManager.StartJackpotPrefab, parentObject.transform);
            BSingleton<AudioManager>.Instance.PlayStartJackpotAudio();
            newObject.SetActive(true);
            newObject.transform.localScale = Vector3.one;
            newObject.GetComponent<StartJackpotUI>().Show();
            return newObject;
        }
        /// <summary>
        /// Spawns the kill-jackpot effect, plays the mega-win audio, resets its scale and passes
        /// value to KillJackpotUI.ShowEffect for display. The object is not returned, so the caller
        /// has no handle to recycle it.
        /// </summary>
        public void ShowEffectKillJackpot(GameObject parentObject, long value)
        {
            GameObject newObject = ObjectPool.Spawn(PrefabManager.KillJackpotPrefab, parentObject.transform);
            BSingleton<AudioManager>.Instance.PlayMegaWin();
            newObject.SetActive(true);
            newObject.transform.localScale = Vector3.one;
            newObject.GetComponent<KillJackpotUI>().ShowEffect(value);
        }
        /// <summary>
        /// Remove effect
        /// </summary>
        /// <param name="effectObject">Effect object to remove</param>
        public void RemoveEffect(GameObject effectObject)
        {
            // Returns any effect instance from the Get methods to its pool.
            ObjectPool.Recycle(effectObject);
        }

        /// <summary>
        /// Forwards the delay in seconds to ObjectPool.ClearPool. CreateFishInObjectPool begins
        /// with ClearAllRemoveDelay, which runs before pools are rebuilt.
        /// </summary>
        public void ClearAllPool(int delayTimeSecond)
        {
            ObjectPool.ClearPool(delayTimeSecond);
        }
        #endregion
    }
}
