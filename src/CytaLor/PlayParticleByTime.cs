/*
 * Restarts every particle system in pars every timePlayParticle seconds, counting from the
 * component's first Update.
 */
using UnityEngine;
namespace CytaLor
{
    public class PlayParticleByTime : MonoBehaviour
    {
        public ParticleSystem[] pars;
        public float timePlayParticle;
        float countTime;

        // Update is called once per frame
        void Update()
        {

            countTime += Time.deltaTime;
            if (countTime >= timePlayParticle)
            {
                // Resetting to 0 instead of subtracting drops the leftover frame time. A
                // timePlayParticle of 0 or less replays the particles on every frame.
                countTime = 0;
                for (int i = 0; i < pars.Length; i++)
                {
                    pars[i].Play();
                }

            }
        }
    }
}
