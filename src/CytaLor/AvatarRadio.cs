/*
 * Shows the player's avatar sprite in one Image and registers with AvatarManager so that later
 * avatar changes reach it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace CytaLor
{
    public class AvatarRadio : MonoBehaviour
    {
        public Image avatar;
        // Use this for initialization
        void Start()
        {
            AvatarManager._instance.AddRadio(this);
            // Registration only catches later changes, so the current id is applied here once.
            SetAvatar(MainPlayerInfo._instance.avatarId);
        }
        public void SetAvatar(int id)
        {
            // Ids past the end of the sprite list fall back to sprite 0; with 5 sprites, id 5 or
            // higher shows sprite 0.
            if (BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count < (id + 1))
            {
                avatar.sprite = BDontDestroySingleton<GameManager>.Instance.AvatarSprites[0];
            }
            else
            {
                avatar.sprite = BDontDestroySingleton<GameManager>.Instance.AvatarSprites[id];
            }
        }
    }
}
