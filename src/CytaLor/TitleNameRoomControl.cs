/*
 * Fills the room title bar in one of two modes. A room shows its localized name and hides the
 * money text, while a battle shows the money and hides the name. Both set the id as "#" plus the
 * number, so 42 becomes "#42".
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class TitleNameRoomControl : MonoBehaviour
    {
        public Text moneyRoom;
        public Text roomId;
        public GameObject nameRoomObj;
        public Lean.LeanLocalizedText nameLbl;

        public void SetTitleRoom(string name, long money, long idRoom)
        {
            nameLbl.SetPhraseName(name);
            moneyRoom.text = AppUtils.formatMoney4(money);
            roomId.text = "#" + idRoom.ToString();
            moneyRoom.transform.gameObject.SetActive(false);
            nameRoomObj.SetActive(true);
        }

        public void SetTitleBattle(long money, long idRoom)
        {
            moneyRoom.text = AppUtils.formatMoney4(money);
            roomId.text = "#" + idRoom.ToString();
            moneyRoom.transform.gameObject.SetActive(true);
            nameRoomObj.SetActive(false);
        }
    }
}
