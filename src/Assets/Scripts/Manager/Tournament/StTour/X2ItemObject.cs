using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.StTour
{
    /// <summary>
    /// A face-down card of the St double-up: highlighted when picked, turned over to show its image.
    /// </summary>
    public class X2ItemObject : MonoBehaviour
    {
        public int id;
        public Image ImgItem;
        public GameObject ObjHighLight;
        public GameObject ObjBack;
        public bool IsOpen;

        public void OpenEffect()
        {
            if (ObjBack != null)
                ObjBack.SetActive(false);
        }

        public void HighLight()
        {
            if (ObjHighLight != null)
                ObjHighLight.SetActive(true);
        }

        public void Open()
        {
            IsOpen = true;
            OpenEffect();
        }
    }
}
