/*
 * Runs the chain-lightning effect that follows an electric fish kill and hands out its rewards.
 * SetUp must be called first, because it stores the game logic and creates both lists that
 * CreateLighting, Update and Dispose use. Each CreateLighting call takes a new id and adds ball
 * effects on every on-screen fish, line effects linking them, and a reward record. One second
 * later ClearLighting removes every effect with that id and plays the reward through PlayEffect.
 * Update refreshes all live lighting objects every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace ObroTor
{
    public class LightingManager : Singleton<LightingManager>
    {
        private List<LightingBallData> listLighting;
        private List<RewardLightingData> listReward;
        private BancaGameLogic bancaGameLogic;
        /// <summary>
        /// Counter that tags the effects and reward of each CreateLighting call, so overlapping
        /// strikes clear and pay out separately.
        /// </summary>
        private int id;

        public void SetUp(BancaGameLogic bancaGameLogic)
        {
            this.bancaGameLogic = bancaGameLogic;
            listLighting = new List<LightingBallData>();
            listReward = new List<RewardLightingData>();
        }

        /// <summary>
        /// Returns moving fish inside the 1280 by 720 area centred on the origin that lie within
        /// 580 units of the given fish. It skips fish with fishId 101 or fishType 102 or 1000, and
        /// the given fish itself is included when it qualifies.
        /// </summary>
        public List<Fish> CheckFishInElectric(int electricFishId)
        {
            Fish electricFish = bancaGameLogic.fishCollection.GetFishById(electricFishId);
            List<Fish> listFishArround = new List<Fish>();
            for (int i = 0; i < bancaGameLogic.fishCollection.Count; i++)
            {
                if (bancaGameLogic.fishCollection[i].fishProperties.currentFishStatus == FISH_STATUS.MOVE)
                {
                    Fish fish = bancaGameLogic.fishCollection[i];
                    if (fish.GetTransform().localPosition.x >= -640 && fish.GetTransform().localPosition.x <= 640 && fish.GetTransform().localPosition.y >= -360 && fish.GetTransform().localPosition.y <= 360)
                    {
                        if ((fish.GetLocalPosition() - electricFish.GetLocalPosition()).magnitude < 580 && fish.fishProperties.fishId != 101 && fish.fishProperties.fishType != 102 && fish.fishProperties.fishType != 1000)
                        {
                            listFishArround.Add(fish);
                        }
                    }
                }
            }

            return listFishArround;
        }

        public void CreateLighting(int[] fishDeathIdList, int[] rewardFishDeathList, int totalPrizeMoney, long playerId, long playerMoney)
        {
            id++;
            List<Fish> listFishArround = new List<Fish>();
            for (int i = 0; i < bancaGameLogic.fishCollection.Count; i++)
            {
                // Fish that are moving or in the SHOCK_WARE status and whose transform is inside
                // the ±640 by ±360 area each get a ball effect.
                if (bancaGameLogic.fishCollection[i].fishProperties.currentFishStatus == FISH_STATUS.MOVE || bancaGameLogic.fishCollection[i].fishProperties.currentFishStatus == FISH_STATUS.SHOCK_WARE)
                {
                    if (bancaGameLogic.fishCollection[i].GetTransform() != null)
                    {
                        if (bancaGameLogic.fishCollection[i].GetTransform().localPosition.x >= -640 && bancaGameLogic.fishCollection[i].GetTransform().localPosition.x <= 640 && bancaGameLogic.fishCollection[i].GetTransform().localPosition.y >= -360 && bancaGameLogic.fishCollection[i].GetTransform().localPosition.y <= 360)
                        {
                            listFishArround.Add(bancaGameLogic.fishCollection[i]);
                            LightingBallData ballData = new LightingBallData();
                            ballData.SetUp(id, bancaGameLogic.fishCollection[i].GetTransform());
                            listLighting.Add(ballData);
                        }
                    }
                }

            }

            // Links the selected fish in collection order, so n fish get n − 1 lines. For example,
            // 4 fish give 4 balls and 3 lines, all tagged with the same id.
            for (int i = 0; i < listFishArround.Count - 1; i++)
            {
                LightingLineData lineData = new LightingLineData();
                lineData.SetUp(id, listFishArround[i].GetTransform(), listFishArround[i + 1].GetTransform());
                listLighting.Add(lineData);
            }

            RewardLightingData rewardData = new RewardLightingData(id, fishDeathIdList, rewardFishDeathList, totalPrizeMoney, playerId, playerMoney);
            listReward.Add(rewardData);

            // The id is copied to a local before the coroutine starts, so the delayed clear
            // targets this call's id.
            int id1 = id;
            StartCoroutine(ClearLighting(id1));
        }

        IEnumerator ClearLighting(int id)
        {
            yield return new WaitForSeconds(1);
            // Walks backwards so that RemoveAt does not shift entries that have not yet been
            // checked.
            for (int i = listLighting.Count - 1; i >= 0; i--)
            {
                if (listLighting[i].id == id)
                {
                    ObjectPoolManager.Inst.RemoveEffect(listLighting[i].GetGameObject());
                    listLighting.RemoveAt(i);
                }
            }

            for (int i = listReward.Count - 1; i >= 0; i--)
            {
                if (listReward[i].id == id)
                {
                    // Rewards are applied only after the effects are gone, so the kills appear
                    // once the one-second lightning ends.
                    PlayEffect(listReward[i]);
                    listReward.RemoveAt(i);
                }
            }
        }

        void PlayEffect(RewardLightingData rewardData)
        {
            // actor can be null here, so coins are only flown to a seat when it exists.
            Actor actor = bancaGameLogic.actorCollection.GetActorByPlayerId(rewardData.playerId);

            // rewardFishDeathList is indexed in parallel with fishDeathIdList, so entry i is the
            // score shown over fish i.
            for (int i = 0; i < rewardData.fishDeathIdList.Length; i++)
            {
                Fish fishDeath = bancaGameLogic.fishCollection.GetFishById(rewardData.fishDeathIdList[i]);
                if (fishDeath != null && fishDeath.GetTransform() != null)
                {
                    fishDeath.SetFishDie();

                    if (actor != null)
                    {
                        Vector3 coinTargetPos = actor.actorUI.gameObject.transform.position ;
                        fishDeath.ShowCoin(coinTargetPos);
                    }

                    ScoreUI score = ObjectPoolManager.Inst.GetScoreObject(Singleton<InGameManager>.Instance.LightingContainerObject).GetComponent<ScoreUI>();
                    score.Show(fishDeath.GetTransform().position, rewardData.rewardFishDeathList[i]);

                    // A killed fish that was the touch target is cleared from TouchManager.
                    if (fishDeath.GetTransform().gameObject == TouchManager.instance.GetFishTarget())
                    {
                        TouchManager.instance.ClearFishTarget();
                    }
                }
            }

            // After the listed fish are handled, every fish with fishType 101 in the collection is
            // also set to die.
            for (int i = 0; i < bancaGameLogic.fishCollection.Count; i++)
            {
                if (bancaGameLogic.fishCollection[i].fishProperties.fishType == 101)
                {
                    bancaGameLogic.fishCollection[i].SetFishDie();
                }
            }

            if (actor != null)
            {
                actor.actorUI.ShowEffectKillElectricFish(rewardData.totalPrizeMoney);
            }
        }

        void Update()
        {
            if (listLighting.Count > 0)
            {
                foreach (LightingBallData item in listLighting)
                {
                    item.UpdateLighting();
                }
            }
        }

        public void Dispose()
        {
            // Returns every remaining effect to the pool and stops pending ClearLighting
            // coroutines, so rewards not yet played are dropped.
            for (int i = listLighting.Count - 1; i >= 0; i--)
            {
                ObjectPoolManager.Inst.RemoveEffect(listLighting[i].lighting.gameObject);
            }
            listLighting.Clear();
            listReward.Clear();
            StopAllCoroutines();
        }
    }
}
