using UnityEngine;

namespace ObroTor
{
    /// <summary>
    /// A pooled effect object playing a tween, with the times the effect collection counts down.
    /// </summary>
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
}
