using System.Collections.Generic;
using UnityEngine;

namespace CytaLor
{
    /// <summary>A tween that TweenManager tracks: its object, and the time left before the object goes back.</summary>
    public class EffectData
    {
        public GameObject obj;
        public float duration;
        public float startDelay;
        public float endDelay;
        public TWEEN_LOOP loop;
        public int countLoop;

        public EffectData(GameObject obj, float duration, float startDelay, float endDelay, TWEEN_LOOP loop, int countLoop)
        {
            this.obj = obj;
            this.duration = duration;
            this.startDelay = startDelay;
            this.endDelay = endDelay;
            this.loop = loop;
            this.countLoop = countLoop;
        }
    }

    /// <summary>
    /// The tracked tweens. On add, duration becomes the whole time with its loops and delays; an
    /// endless loop (countLoop -1) is not tracked. A removed effect's object goes back to its pool.
    /// </summary>
    public class EffectCollection : List<EffectData>
    {
        public void AddEffect(EffectData effectData)
        {
            if (effectData.loop == TWEEN_LOOP.NONE)
            {
                effectData.duration += effectData.startDelay + effectData.endDelay;
                Add(effectData);
                return;
            }
            if (effectData.countLoop == -1)
            {
                return;
            }
            effectData.duration = effectData.countLoop * effectData.duration + effectData.startDelay + effectData.endDelay;
            Add(effectData);
        }

        public void RemoveEffect(int index)
        {
            if (this[index] != null && this[index].obj != null)
            {
                ObjectPool.Recycle(this[index].obj);
            }
            RemoveAt(index);
        }
    }
}
