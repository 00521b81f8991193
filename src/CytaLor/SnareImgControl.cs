/*
 * Shows one snare sprite picked by a 1-based index (1 gives snareSprite[0]) and sizes the image to
 * 128 by 128.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class SnareImgControl : MonoBehaviour
    {
        public Sprite[] snareSprite;
        public Image snareImg;
        public RectTransform trans;
        public void Init(int index)
        {
            snareImg.sprite = snareSprite[index - 1];
            trans.sizeDelta = new Vector3(128, 128, 1);
        }
    }
}
