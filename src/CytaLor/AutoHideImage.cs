/*
 * Blinks each entry of a set of GameObjects on and off on its own timer, using parallel arrays
 * that share one index, so every public array needs at least images.Length entries. Start sizes
 * the private per-entry state to images.Length and applies the initial isActive flags. Update then
 * advances each entry's timers by the frame time. Entries without loopImg alternate between
 * timeShow seconds visible and timeHide seconds hidden. Entries with loopImg run the same cycle,
 * but at the end of each visible phase they enter a burst that flashes the object at speedLoop
 * intervals before returning to that cycle.
 */
using UnityEngine;
namespace CytaLor
{
    public class AutoHideImage : MonoBehaviour
    {
        public GameObject[] images;
        /// <summary>
        /// Seconds an entry stays hidden; in loop mode this is also the wait before a burst's first
        /// flash.
        /// </summary>
        public float[] timeHide;
        public float[] timeShow;
        /// <summary>
        /// Serves as both the starting visibility and the live state, because Update rewrites it on
        /// every toggle.
        /// </summary>
        public bool[] isActive;
        /// <summary>
        /// Seconds since this entry last toggled.
        /// </summary>
        float[] curTime;
        public bool[] loopImg;
        /// <summary>
        /// The burst ends on the hide that brings the count to this value; 0 or less still gives
        /// one flash, since the check runs only after the first hide.
        /// </summary>
        public int[] maxNumberLoop;
        public float[] speedLoop;
        /// <summary>
        /// True while the entry is in its burst phase.
        /// </summary>
        bool[] isDouble;
        /// <summary>
        /// Hides counted in the current burst.
        /// </summary>
        int[] num;
        /// <summary>
        /// Seconds since the burst began; it is not reset inside the burst, so once it passes
        /// timeHide the gate stays open until the next burst.
        /// </summary>
        float[] delay;

        // Use this for initialization
        void Start()
        {
            // Update loops over curTime.Length, so the private arrays must match images.Length as
            // sized here.
            curTime = new float[images.Length];
            isDouble = new bool[images.Length];
            num = new int[images.Length];
            delay = new float[images.Length];
            for (int i = 0; i < images.Length; i++)
            {
                images[i].SetActive(isActive[i]);
            }
        }

        // Update is called once per frame
        void Update()
        {
            for (int i = 0; i < curTime.Length; i++)
            {
                // Both timers run every frame for every entry, including while their branch is
                // idle.
                curTime[i] += Time.deltaTime;
                delay[i] += Time.deltaTime;
                if (!loopImg[i])
                {
                    if (isActive[i])
                    {
                        if (curTime[i] > timeShow[i])
                        {
                            curTime[i] = 0;
                            isActive[i] = false;
                            images[i].SetActive(false);
                        }
                    }
                    else
                    {
                        if (curTime[i] > timeHide[i])
                        {
                            curTime[i] = 0;
                            isActive[i] = true;
                            images[i].SetActive(true);
                        }
                    }
                }
                else
                {
                    // Outside a burst, loop mode behaves like the plain cycle, except that the end
                    // of a visible phase starts a burst.
                    if (!isDouble[i])
                    {
                        if (isActive[i])
                        {
                            if (curTime[i] > timeShow[i])
                            {
                                curTime[i] = 0;
                                isActive[i] = false;
                                images[i].SetActive(false);
                                // Resetting num and delay makes the burst count from zero and keep
                                // the object hidden for timeHide first.
                                isDouble[i] = true;
                                num[i] = 0;
                                delay[i] = 0;
                            }
                        }
                        else
                        {
                            if (curTime[i] > timeHide[i])
                            {
                                curTime[i] = 0;
                                isActive[i] = true;
                                images[i].SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        // curTime has been running since the same hide, so once this gate opens
                        // the first show comes as soon as speedLoop has also passed.
                        if (delay[i] > timeHide[i])
                        {
                            if (isActive[i])
                            {
                                if (curTime[i] > speedLoop[i])
                                {
                                    curTime[i] = 0;
                                    isActive[i] = false;
                                    images[i].SetActive(false);
                                    num[i]++;
                                    // Example: with maxNumberLoop 3 the object shows and hides
                                    // three times, and the third hide leaves the burst with the
                                    // object hidden and curTime at 0, so the plain cycle next
                                    // waits timeHide.
                                    if (num[i] >= maxNumberLoop[i])
                                    {
                                        isDouble[i] = false;
                                    }
                                }
                            }
                            else
                            {
                                if (curTime[i] > speedLoop[i])
                                {
                                    curTime[i] = 0;
                                    isActive[i] = true;
                                    images[i].SetActive(true);
                                }
                            }
                        }
                    }




                }
            }
        }
    }
}
