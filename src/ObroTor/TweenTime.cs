/*
 * Each frame, counts down the duration of every effect in an EffectCollection and removes expired
 * ones. SetUp must supply the collection before the first Update.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Random = UnityEngine.Random;



namespace ObroTor
{
    public class TweenTime : MonoBehaviour
    {
        private TweenManager tweenManager;
        private EffectCollection effectCollection;

        public void SetUp(TweenManager tweenManager, EffectCollection effectCollection)
        {
            this.tweenManager = tweenManager;
            this.effectCollection = effectCollection;
        }

        private void Update()
        {
            for (var i = effectCollection.Count - 1; i >= 0; i--)
            {
                effectCollection[i].duration -= Time.deltaTime;

                if (effectCollection[i].duration <= 0)
                {
                    effectCollection.RemoveEffect(i);
                    // Returning here stops the pass, so lower-index effects miss this frame's
                    // decrement and at most one effect is removed per frame.
                    return;
                }
            }
        }
    }
}
