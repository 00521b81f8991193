/*
 * Animates a spinning coin by stepping through sprite frames on a timer, mirroring the sprite
 * horizontally for part of the spin. It can also fade the coin out or switch it to a static coin
 * sprite. PauseRotation and PlayRotation gate the frame stepping, and Show starts the fade
 * coroutine.
 */
namespace CytaLor
{

    using DG.Tweening;
    using UnityEngine;
    using System.Collections;
    using UnityEngine.UI;
    using System.Collections.Generic;

    public class CoinScript : MonoBehaviour
    {

        public Sprite[] texture;
        public float timePerTexture;
        public Image image;
        float countTime;
        int currentIndexTexture;

        public float size;

        public Sprite coinImg;
        float radius;

        /// <summary>
        /// Number of frames in one full spin. Indexes below texture.Length use their sprite
        /// directly; the remaining indexes reuse earlier sprites, flipped.
        /// </summary>
        public int num = 8;

        public bool isRotation = true;
        public float duration = 3f;

        void Update()
        {
            if (isRotation)
            {
                countTime += Time.deltaTime;
                if (countTime >= timePerTexture)
                {
                    countTime = 0;
                    currentIndexTexture++;
                    // The index is advanced before it is displayed, so after the wrap frame 0 is
                    // shown again.
                    if (currentIndexTexture == num)
                    {
                        currentIndexTexture = 0;
                    }
                    if (currentIndexTexture < texture.Length)
                    {
                        image.sprite = texture[currentIndexTexture];
                        image.GetComponent<RectTransform>().localScale = new Vector3(size, size, size);
                    }
                    else
                    {
                        // Mirrored frames: with num 8 and 5 textures, indexes 5, 6 and 7 map to
                        // texture[4], [3] and [2], drawn with a negative x scale.
                        image.sprite = texture[num + 1 - currentIndexTexture];
                        image.GetComponent<RectTransform>().localScale = new Vector3(-size, size, size);
                    }
                }
            }
        }

        public void SetSize(float sizeImg)
        {
            size = sizeImg;
            image.GetComponent<RectTransform>().localScale = new Vector3(size, size, size);
        }

        public void PauseRotation()
        {
            isRotation = false;
        }

        public void PlayRotation()
        {
            isRotation = true;
        }

        public void Show()
        {
            // radius holds the fade progress from 0 to 1, and alpha is 1 minus it, so the coin
            // fades from opaque to clear over duration seconds.
            radius = 0.0f;
            StartCoroutine(HideAlpha());
        }

        IEnumerator HideAlpha()
        {
            while (radius < 1f)
            {
                radius += Time.deltaTime / duration;
                image.color = new Color(image.color.r, image.color.g, image.color.b, 1f - radius);
                yield return null;
            }
        }

        /// <summary>
        /// Restores full alpha, the static coin sprite and unit scale. Rotation is not paused here,
        /// so Update can replace the sprite again at its next frame step.
        /// </summary>
        public void ShowImg()
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
            image.sprite = coinImg;
            image.gameObject.transform.localScale = Vector3.one;
        }
    }
}
