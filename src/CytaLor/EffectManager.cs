using UnityEngine;

namespace CytaLor
{
    /// <summary>
    /// The room's effects: coins flying from a killed fish to its killer, the multiplier shown for a
    /// mask fish, the boom of a coin, and the tweens of the room's buttons.
    /// </summary>
    public class EffectManager : MonoBehaviour
    {
        public TweenManager tweenManager;
        public GameObject coinParent;
        public GameObject coinTreasureParent;

        public void CreateBoomEffect(RectTransform target, Transform parent)
        {
            GameObject boom = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.boomEffect, parent);
            boom.GetComponent<BoomEffectScript>().Init(target);
        }

        /// <summary>A bigger fish drops more coins (one more for every two types, at most eight).</summary>
        public void ShowCoinEffect(int fishType, int userId, Vector3 position)
        {
            Vector3 target = KillerPosition(userId, position);
            int count = Mathf.Clamp(fishType / 2 + 1, 1, 8);
            for (int i = 0; i < count; i++)
            {
                GameObject coin = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.coin, coinParent.transform);
                coin.transform.position = position;
                coin.GetComponent<CoinView>().Init(target, i, i * 0.05f);
            }
        }

        /// <summary>A mask fish shows its multiplier where it died, then drops its coins.</summary>
        public void ShowCoinEffectFishX(int fishType, int userId, Vector3 position)
        {
            GameObject score = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.score, coinParent.transform);
            score.transform.position = position;
            score.GetComponent<ScoreView>().Init(score.GetComponent<RectTransform>(), 0, FISH_REWARD_TYPE.FISH_MASK_REWARD);
            ShowCoinEffect(fishType, userId, position);
        }

        static Vector3 KillerPosition(int userId, Vector3 position)
        {
            if (GameLogic.instance == null || GameLogic.instance.actorCollection == null)
            {
                return position;
            }
            Actor actor = GameLogic.instance.actorCollection.GetActorById(userId);
            return actor != null ? actor.transform.position : position;
        }
    }
}
