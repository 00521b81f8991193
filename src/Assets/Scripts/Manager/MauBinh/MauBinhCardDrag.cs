using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.MauBinh
{
    /// <summary>
    /// The drag of a zoom card of the Mau Binh hand: picked up, the card follows the pointer; dropped, the table
    /// swaps it with the card it lands on. The card's index is its place among the table's zoom cards.
    /// </summary>
    public class MauBinhCardDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        private int CardIndex
        {
            get { return BSingleton<MauBinhNewManager>.Instance.ZoomCards.IndexOf(GetComponent<Image>()); }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            BSingleton<MauBinhNewManager>.Instance.SelectedCard(transform, CardIndex);
        }

        public void OnDrag(PointerEventData eventData)
        {
            transform.localPosition += (Vector3)eventData.delta;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            var manager = BSingleton<MauBinhNewManager>.Instance;
            manager.StartCoroutine(manager.EndSelected(transform, CardIndex));
        }
    }
}
