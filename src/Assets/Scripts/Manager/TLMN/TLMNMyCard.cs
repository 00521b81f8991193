using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.TLMN
{
    /// <summary>
    /// A card of the player's hand: a click picks it (raised, its value in TLMNManager.CardValues) or puts it
    /// back; Init puts it back.
    /// </summary>
    public class TLMNMyCard : MonoBehaviour
    {
        public int Value;
        public Button BtnCard;
        public bool IsClick;

        private void Start()
        {
            BtnCard.onClick.AddListener(OnClickCard);
        }

        public void OnClickCard()
        {
            IsClick = !IsClick;
            if (IsClick) BSingleton<TLMNManager>.Instance.CardValues.Add(Value);
            else BSingleton<TLMNManager>.Instance.CardValues.Remove(Value);
            var position = transform.localPosition;
            transform.localPosition = new Vector3(position.x, IsClick ? 20 : 0, position.z);
        }

        public void Init()
        {
            IsClick = false;
            BSingleton<TLMNManager>.Instance.CardValues.Remove(Value);
            var position = transform.localPosition;
            transform.localPosition = new Vector3(position.x, 0, position.z);
        }
    }
}
