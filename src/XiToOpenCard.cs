/*
 * Shows a row of card buttons; clicking one sends that card's value to the XiTo hub to open it.
 * ShowCards activates the panel, fills the cards and starts a countdown label, while Hide only
 * deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.XiTo;
using UnityEngine;
using UnityEngine.UI;

public class XiToOpenCard : MonoBehaviour
{

    public List<Button> BtnCards;
    public List<XiToCard> XiToCards;
    public Text TxtTimer;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < XiToCards.Count; i++)
        {
            // Each lambda captures its own copy of the index, because a for loop shares one
            // variable across iterations.
            int jCopy = i;
            BtnCards[i].onClick.AddListener(()=> { BSingleton<XiToManager>.Instance.Hub.OpenCard(XiToCards[jCopy].Value);});
        }
    }

    public void ShowCards(List<Card> cards, int timer)
    {
        gameObject.SetActive(true); 
        for (int i = 0; i < cards.Count; i++)
        {
            // Cards must not outnumber XiToCards.
            XiToCards[i].Show(cards[i].OrdinalValue, true); 
        }
        StartCoroutine(ShowTimer(timer));
    }

    public void Hide()
    {
        gameObject.SetActive(false); 
    }

    private IEnumerator ShowTimer(int timer)
    {
        // For example, timer 3 shows 3s, 2s, 1s, then 0s, about a second apart, and the label
        // stays at 0s.
        while (timer >= 0)
        {
            TxtTimer.text = timer + "s"; 
            yield return new WaitForSeconds(1f);
            timer--; 
        }
    }
}
