/*
 * Spawns pooled coin objects at a position and tweens each one to a target. It uses either a
 * spaced row that bobs before flying off, or a burst of thirty scattered coins. All motion is
 * handed to TweenManager, so a Coin instance keeps no state once its constructor returns.
 */
using UnityEngine;

namespace ObroTor
{
    public class Coin {
        const float TIME_FLY_TO_PLAYER = 0.3f;
        const int NUMBER_MOVE = 4;
        const float OSCILLATE_TIME = 0.2f;
        /// <summary>
        /// Coin i starts i × 0.3 units right of startPos with a 0.05·i s delay; for example, i = 2
        /// gives +0.6 units and 0.1 s. Any scale other than 1 makes CoinUI load the alternate
        /// sprite set.
        /// </summary>
        public Coin (Vector3 startPos, Vector3 target, int numCoin, int scale) {
            for (int i = 0; i < numCoin; i++) {
                CreateCoinUI (startPos + new Vector3 (TIME_FLY_TO_PLAYER, 0, 0) * i, target, 0.05f * i, scale);
            }
        }
        public Coin (Vector3 startPos, Vector3 target) {
            for (int i = 0; i < 30; i++) {
                // Integer Random.Range excludes its upper bound, so each offset is a whole number
                // from -2 to 1 on each axis.
                Vector3 newBornPos = new Vector3 (UnityEngine.Random.Range (-2, 2) + startPos.x, UnityEngine.Random.Range (-2, 2) + startPos.y, startPos.z);
                CreateCointUIJackpot (startPos, newBornPos, target, 0.08f * i);
            }
        }
        void CreateCoinUI (Vector3 pos, Vector3 target, float delay, int scale = 1) {
            GameObject coinObject = ObjectPoolManager.Inst.GetCoinObject (Singleton<InGameManager>.Instance.BulletContainerObject);
            if (scale != 1) {
                coinObject.GetComponent<CoinUI> ().Init (true);
            } else
                coinObject.GetComponent<CoinUI> ().Init (false);

            coinObject.transform.localScale = Vector3.one;
            coinObject.transform.position = pos;
            TweenManager.Instance.PlayTween (coinObject.transform, TWEEN_TYPE.position, pos, new Vector3 (pos.x, pos.y + 0.5f, pos.z), OSCILLATE_TIME, delay, TWEEN_LOOP.Restart, NUMBER_MOVE, false);
            // The flight's from-value is read now, so it equals pos, and the flight starts 0.7 s
            // after the bobbing's own delay.
            TweenManager.Instance.PlayTween (coinObject.transform, TWEEN_TYPE.position, coinObject.transform.position, target, TIME_FLY_TO_PLAYER, 0.7f + delay, true);
        }

        void CreateCointUIJackpot (Vector3 pos, Vector3 newBornPos, Vector3 target, float delay) {
            GameObject coinObject = ObjectPoolManager.Inst.GetCoinObject (Singleton<InGameManager>.Instance.BulletContainerObject);
            coinObject.GetComponent<CoinUI> ().Init (false);
            coinObject.transform.localScale = Vector3.one;
            coinObject.transform.position = pos;
            TweenManager.Instance.PlayTween (coinObject.transform, TWEEN_TYPE.position, pos, newBornPos, 0.5f, delay, false);
            // The flight waits 0.5 s, which is the pop's duration, so the coin leaves from
            // newBornPos once the pop ends.
            TweenManager.Instance.PlayTween (coinObject.transform, TWEEN_TYPE.position, newBornPos, target, 0.4f, 0.5f + delay, true);
        }
    }
}
