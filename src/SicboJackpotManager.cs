/*
 * Drives the jackpot counters and the reel animation of jackpot slots. UpdateJackpot sends each
 * fund to its counter by id. ShowWinJackPot spins all slots, marks the winning one and stops the
 * slots one after another. EndGame resets every slot and hides the marker.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Sicbo;
using UnityEngine;

public class SicboJackpotManager : MonoBehaviour {
    public TextNumberHelper txtGrandJackpot;
    public TextNumberHelper txtMajorJackpot;
    public TextNumberHelper txtMinorJackpot;
    public TextNumberHelper txtMiniJackpot;

    public Transform effectGate;
    public List<SicboJackPotEffectElement> lseffectJackPot = new List<SicboJackPotEffectElement>();
	// Use this for initialization
	void Start () {
		
	}

    /// <summary>
    /// Ids 1–4 drive the four counters in order; any other id is ignored.
    /// </summary>
    public void UpdateJackpot(List<SicBoGetJackPotResponse> jackpotResponse)
    {
        for (int i = 0; i < jackpotResponse.Count; i++)
        {
            if (jackpotResponse[i].jackpotID == 1)
            {
                this.txtGrandJackpot.StartIncreaseTo(jackpotResponse[i].jackpotFund);
            }
            if (jackpotResponse[i].jackpotID == 2)
            {
                this.txtMajorJackpot.StartIncreaseTo(jackpotResponse[i].jackpotFund);
            }
            if (jackpotResponse[i].jackpotID == 3)
            {
                this.txtMinorJackpot.StartIncreaseTo(jackpotResponse[i].jackpotFund);
            }
            if (jackpotResponse[i].jackpotID == 4)
            {
                this.txtMiniJackpot.StartIncreaseTo(jackpotResponse[i].jackpotFund);
            }
        }
    }

    /// <summary>
    /// Takes the winning slot from the first character of diceData: "4,2,6" gives 4, so slot index
    /// 3. If that index is outside the list, no slot is marked but all still spin and stop.
    /// </summary>
    public IEnumerator ShowWinJackPot(SicboBetResponse response)
    {
        var number = int.Parse(response.diceData[0].ToString());
        for (int i = 0; i < lseffectJackPot.Count; i++)
        {
            lseffectJackPot[i].StartRunEffect();
            if (i == number - 1)
            {
                this.effectGate.gameObject.SetActive(true);
                effectGate.position = lseffectJackPot[i].transform.position;
            }
        }

        // The slots spin together for two seconds before any stops.
        yield return new WaitForSeconds(2f);

        // Slots stop in list order, each waiting for the previous one's roughly one-second stop.
        // Only the marked slot shows the real jackpot id; the others show random texts.
        for (int i = 0; i < lseffectJackPot.Count; i++)
        {
            if (i == number - 1)
            {
                this.effectGate.gameObject.SetActive(true);
                effectGate.position = lseffectJackPot[i].transform.position;
                yield return StartCoroutine(lseffectJackPot[i].StopRunEffect(response.jackpotID));
            }
            else
            {
                yield return
                    StartCoroutine(lseffectJackPot[i].StopRunEffect(0));
            }
        }
    }

    /// <summary>
    /// Must run before the next ShowWinJackPot, because StopRunEffect leaves each animator hidden
    /// and a text raised.
    /// </summary>
    public void EndGame()
    {
        for (int i = 0; i < lseffectJackPot.Count; i++)
        {
            lseffectJackPot[i].EndEffect();
        }
        this.effectGate.gameObject.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
		
	}
}
