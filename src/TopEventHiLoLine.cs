/*
 * Holds the six text fields of one ranking row for callers to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopEventHiLoLine : MonoBehaviour {

    public Text txtSTT;
    public Text txtAccount;
    public Text txtCard;
    public Text txtWinValue;
    public Text txtTime;
    public Text txtReward;
}
