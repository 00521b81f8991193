/*
 * Replays every ParticleSystem on this object and its children on a fixed 15-second cycle,
 * counting frame time in Update.
 */
using UnityEngine;

namespace ObroTor
{
    public class PlayParticleByTime : MonoBehaviour
    {
        ParticleSystem[] pars;
        float countTime;

        float timePlayParticle = 15f;

        void Awake()
        {
            pars = GetComponentsInChildren<ParticleSystem>();
        }

        void Update()
        {
            countTime += Time.deltaTime;

            if (countTime >= timePlayParticle)
            {
                // Resetting to zero discards any overshoot past 15 seconds, so each cycle can run
                // slightly longer than 15 seconds.
                countTime = 0;
                for (int i = 0; i < pars.Length; i++)
                {
                    pars[i].Play();
                }
            }
        }
    }
}
