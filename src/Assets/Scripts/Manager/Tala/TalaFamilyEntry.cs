/*
 * Draws a meld on the table from its child images. Init hides every child, and SetData hides them
 * all again before showing one child per card, in order, with the sprite chosen by the card's
 * OrdinalValue.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.Tala;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tala
{
    /// <summary>A meld laid on the table: one card image per child, the rest hidden.</summary>
    public class TalaFamilyEntry : MonoBehaviour
    {
        public void Init()
        {
            foreach (Transform card in transform) card.gameObject.SetActive(false);
        }

        public void SetData(List<TalaCard> cards)
        {
            Init();
            // Cards past the child count are dropped. Five cards on three children show only the
            // first three.
            for (var i = 0; i < cards.Count && i < transform.childCount; i++)
            {
                var card = transform.GetChild(i);
                card.gameObject.SetActive(true);
                card.GetComponent<Image>().sprite = BSingleton<TalaNewManager>.Instance.CardSprites[cards[i].OrdinalValue];
            }
        }
    }
}
