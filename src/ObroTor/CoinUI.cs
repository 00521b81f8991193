/*
 * Animates a coin image by cycling through a loaded sprite sequence, one frame every 0.1 s. Init
 * must run before Update does anything, because it loads the sprites, caches the Image and turns
 * rotation on. ClearCoinUI drops both references and stops the cycle.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    public class CoinUI : MonoBehaviour {
        const float TIME_PER_TEXTURE = 0.1f;
        const int NUMBER_IMAGE = 13;
        float timePerTexture = TIME_PER_TEXTURE;
        Sprite[] listImg;
        Image imageCoin;
        bool isRotation;
        float countTime;
        int currentIndexTexture;
        int numberFrame;

        /// <summary>
        /// The flag picks the sprite set: true loads the silver frames and false loads the coin
        /// frames.
        /// </summary>
        public void Init (bool coinDoubleFish) {
            LoadSprite (coinDoubleFish);
            FindImageCoin ();
            isRotation = true;
            currentIndexTexture = 0;
        }
        void LoadSprite (bool coinDoubleFish) {
            if (!coinDoubleFish) {
                listImg = new Sprite[NUMBER_IMAGE];
                listImg = PrefabManager.CoinSprite ();
            } else {
                listImg = new Sprite[NUMBER_IMAGE];
                listImg = PrefabManager.SilverSprite ();
            }

            // The frame count is fixed at 13 whatever length the returned array has, so the loaded
            // set must hold at least 13 sprites.
            numberFrame = NUMBER_IMAGE;
        }
        private void FindImageCoin () {
            imageCoin = gameObject.GetComponent<Image> ();
            imageCoin.sprite = listImg[0];
        }
        private void Update () {
            if (isRotation) {
                countTime += Time.deltaTime;
                if (countTime >= timePerTexture) {
                    countTime = 0;
                    currentIndexTexture++;

                    // Wraps after the last frame; for example, index 12 advances to 13 and is
                    // reset to 0.
                    if (currentIndexTexture == numberFrame) {
                        currentIndexTexture = 0;
                    }
                    imageCoin.sprite = listImg[currentIndexTexture];
                }
            }
        }
        public void ClearCoinUI () {
            listImg = null;
            imageCoin = null;
            isRotation = false;
        }
    }
}
