/*
 * Shows recent results as pooled lines. It hides every line, then shows one line per result, with
 * text, colour and alignment chosen by slot number.
 */
using Assets.Scripts.Model.Roulette;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RouletteStatisticManager : MonoBehaviour
{
    public List<GameObject> lsLine = new List<GameObject>();

    void Start ()
    {
        
    }

    void Clear()
    {
        for (var i = 0; i < lsLine.Count; i++)
            lsLine[i].SetActive(false);
    }

    public void ShowHistoryGame(List<RouletteGameStatisticModel> history)
    {
        Clear();
        // Each result needs a line, so history must not be longer than lsLine.
        for (var i = 0; i < history.Count; i++)
        {
            lsLine[i].gameObject.SetActive(true);
            var txt = lsLine[i].GetComponentInChildren<Text>();
            // Slot 37 becomes a green, centred "0"; continue skips the number styling below.
            if (history[i].slotID == 37)
            {
                txt.text = "0";
                txt.color = Color.green;
                txt.alignment = TextAnchor.MiddleCenter;
                continue;
            }
            else
            {
                txt.text = history[i].slotID.ToString();
                // The listed numbers are red and left-aligned, and all other numbers are white and
                // right-aligned.
                if (history[i].slotID == 1 || history[i].slotID == 3 || history[i].slotID == 5 || history[i].slotID == 7 || history[i].slotID == 9 || history[i].slotID == 12 || history[i].slotID == 14 || history[i].slotID == 16 || history[i].slotID == 18 || history[i].slotID == 19 || history[i].slotID == 21 || history[i].slotID == 23 || history[i].slotID == 25 || history[i].slotID == 27 || history[i].slotID == 30 || history[i].slotID == 32 || history[i].slotID == 34 || history[i].slotID == 36)
                    {
                    txt.color = Color.red;
                    txt.alignment = TextAnchor.MiddleLeft;
                }
                else
                {
                    txt.color = Color.white;
                    txt.alignment = TextAnchor.MiddleRight;
                }
            }               
        }
    }

    void Update ()
    {
		
	}
}
