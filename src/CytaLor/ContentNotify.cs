/*
 * Holds inspector references for a notification panel: its text, content object and diamond image.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


namespace CytaLor
{
    public class ContentNotify : MonoBehaviour
    {
        public Text labelNotify;
        public GameObject content;
        public Image diamond;
    }
}
