/*
 * Holds inspector references for the room display: the room money text, the room id and the
 * localized room name label.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Lean;

namespace CytaLor
{
    public class ContentRoomId : MonoBehaviour
    {
        public Text moneyRoom;
        public Text roomId;
        public GameObject nameRoomObj;
        public LeanLocalizedText nameLbl;
    }
}
