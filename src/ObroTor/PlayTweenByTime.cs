/*
 * Plays the MyTween on the same object at random intervals. Awake picks a first delay, and Update
 * adds frame time. Each time the delay is reached, it plays the tween and picks a new delay.
 */
using UnityEngine;
using ObroTorMyTween = CytaLor.MyTween;

namespace ObroTor
{
    public class PlayTweenByTime : MonoBehaviour
    {
        ObroTorMyTween myTween;
        float timePlayTween;
        float countTime;

        int minCounTime = 5;
        int maxCountTime = 10;

        void Awake()
        {
            myTween = GetComponent<ObroTorMyTween>();
            GetRandomTimePlayTween();
        }

        void Update()
        {
            countTime += Time.deltaTime;
            if (countTime >= timePlayTween)
            {
                countTime = 0;
                myTween.PlayTween(null);
                GetRandomTimePlayTween();
            }
        }

        void GetRandomTimePlayTween()
        {
            // The int overload of Random.Range excludes its maximum, so each delay is a whole
            // number from 5 to 9 seconds.
            timePlayTween = Random.Range(minCounTime, maxCountTime);
        }
    }
}
