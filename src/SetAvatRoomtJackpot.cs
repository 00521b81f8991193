/*
 * Shows the room avatar sprite at the zero-based index roomValue in listAvata.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetAvatRoomtJackpot : MonoBehaviour {

    public Image avataRoom;
    public Sprite[] listAvata;

    public void SetAvata(int roomValue )
    {
        avataRoom.sprite = listAvata[roomValue];
    }
}
