/*
 * Shows a gate's stake as a stack of chip objects. The amount is split greedily into 1M, 100K,
 * 10K, 5K and 1K units, and for each unit that many pre-placed objects are activated in list
 * order. Clear hides every object.
 */
using System.Collections.Generic;
using UnityEngine;

public class SicboChipGateManager : MonoBehaviour
{
    public GameObject chip5k;
    public List<GameObject> lsChip1K = new List<GameObject>();
    public List<GameObject> lsChip10K = new List<GameObject>();
    public List<GameObject> lsChip100K = new List<GameObject>();
    public List<GameObject> lsChip1M = new List<GameObject>();

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Example: 1,236,000 gives one 1M chip and leaves 236,000, then two 100K chips leaving 36,000,
    /// three 10K leaving 6,000, one 5K leaving 1,000, and one 1K. Each list must hold at least as
    /// many objects as its count. A 5K remainder never exceeds one chip, so a single object serves.
    /// Anything below 1,000 shows no chip.
    /// </summary>
    public void InitChip(long betvalue)
    {
        // Hides everything first, so redrawing after a larger stake starts from an empty stack.
        Clear();
        int Length1M = (int)(betvalue / 1000000);
        for (int i = 0; i < Length1M; i++)
        {
            lsChip1M[i].SetActive(true);
        }
        betvalue = betvalue % 1000000;


        int Length100K = (int)(betvalue / 100000);
        for (int i = 0; i < Length100K; i++)
        {
            lsChip100K[i].SetActive(true);
        }
        betvalue = betvalue % 100000;


        int Length10K = (int)(betvalue / 10000);
        for (int i = 0; i < Length10K; i++)
        {
            lsChip10K[i].SetActive(true);
        }
        betvalue = betvalue % 10000;


        int Length5K = (int)(betvalue / 5000);
        if (Length5K > 0)
            chip5k.SetActive(true);
        betvalue = betvalue % 5000;


        int Length1K = (int)(betvalue / 1000);
        for (int i = 0; i < Length1K; i++)
        {
            lsChip1K[i].SetActive(true);
        }
    }

    public void Clear()
    {
        for (int i = 0; i < lsChip1K.Count; i++)
        {
            lsChip1K[i].SetActive(false);
        }
        for (int i = 0; i < lsChip10K.Count; i++)
        {
            lsChip10K[i].SetActive(false);
        }
        for (int i = 0; i < lsChip100K.Count; i++)
        {
            lsChip100K[i].SetActive(false);
        }
        for (int i = 0; i < lsChip1M.Count; i++)
        {
            lsChip1M[i].SetActive(false);
        }
        chip5k.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
