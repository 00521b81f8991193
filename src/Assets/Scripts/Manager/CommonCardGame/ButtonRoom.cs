using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.CommonCardGame
{
    /// <summary>
    /// A room of the room list: shows its bet; a click joins a table of that bet, unless the room is locked.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class ButtonRoom : MonoBehaviour
    {
        public Text TxtValue;
        public GameObject ImgLock;

        public void SetEventChooseRoom(int value, byte moneyType, bool isLock)
        {
            if (TxtValue != null) TxtValue.text = Utils.NumberGroup(value);
            if (ImgLock != null) ImgLock.SetActive(isLock);
            var button = GetComponent<Button>();
            button.interactable = !isLock;
            Utils.ClickListener(button, () => ChooseRoomManager.Instance.PlayNow(value, moneyType));
        }
    }
}
