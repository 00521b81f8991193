/*
 * Makes one card in the local player's hand a button that can be picked. A first click raises the
 * card 20 units and adds its value to the shared TalaNewManager selection. A second click lowers
 * it and removes the value. Clicks only count while the game has started and the card is not
 * IsBaiAn, or at any time while IsHaBai is set. The first child object is the IsBaiAn marker:
 * Status shows or hides it, and Start and Init hide it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tala.Card
{
    public class TalaMyCard : MonoBehaviour
    {
        public int Value;
        public Button BtnCard;
        public bool IsClick = false;
        public int Posittion;
        public bool IsBaiAn = false;
        // Use this for initialization
        void Start()
        {
            IsClick = false;
            IsBaiAn = false;
            BtnCard.onClick.AddListener(() => OnClickCard());
            transform.GetChild(0).gameObject.SetActive(false);
        }
        public void Status()
        {
            transform.GetChild(0).gameObject.SetActive(IsBaiAn);
        }
        public void OnClickCard()
        {
            if ((BSingleton<TalaNewManager>.Instance.IsStartGame && !IsBaiAn) || BSingleton<TalaNewManager>.Instance.IsHaBai)
            {
                if (!IsClick)
                {
                    // Outside IsHaBai, a new pick first calls StatusCard on PlayerManagers[0].
                    if (!BSingleton<TalaNewManager>.Instance.IsHaBai)
                    {
                        BSingleton<TalaNewManager>.Instance.PlayerManagers[0].StatusCard();
                    }
                    IsClick = true;
                    // CardValue holds the latest pick, and CardValues collects every picked value.
                    BSingleton<TalaNewManager>.Instance.CardValue = Value;
                    BSingleton<TalaNewManager>.Instance.CardValues.Add(Value);
                    Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(BSingleton<TalaNewManager>.Instance.CardValues));
                    Vector3 vec = gameObject.GetComponent<RectTransform>().localPosition;
                    gameObject.GetComponent<RectTransform>().localPosition = new Vector3(vec.x, 20, vec.z);
                    BSingleton<TalaNewManager>.Instance.BtnFight.interactable = true;
                }
                else
                {
                    // Deselecting sets CardValue to 0 and disables BtnFight, whatever other values
                    // are still in CardValues.
                    IsClick = false;
                    BSingleton<TalaNewManager>.Instance.CardValue = 0;
                    BSingleton<TalaNewManager>.Instance.CardValues.Remove(Value);
                    Vector3 vec = gameObject.GetComponent<RectTransform>().localPosition;
                    gameObject.GetComponent<RectTransform>().localPosition = new Vector3(vec.x, 0, vec.z);
                    BSingleton<TalaNewManager>.Instance.BtnFight.interactable = false;
                }
            }
        }

        /// <summary>
        /// Puts the card back unselected and lowered, hides the marker and restores a white tint.
        /// List.Remove drops only the first matching value and does nothing if the value is not in
        /// the list.
        /// </summary>
        public void Init()
        {
            IsClick = false;
            BSingleton<TalaNewManager>.Instance.CardValue = 0;
            BSingleton<TalaNewManager>.Instance.CardValues.Remove(Value);
            Vector3 vec = gameObject.GetComponent<RectTransform>().localPosition;
            gameObject.GetComponent<RectTransform>().localPosition = new Vector3(vec.x, 0, vec.z);
            transform.GetChild(0).gameObject.SetActive(false);
            gameObject.GetComponent<Image>().color = Utils.HexToColor("FFFFFFFF");
        }
    }
}
