/*
 * Sets up a pooled bullet's look. Setup places the bullet at the gun's world position, picks its
 * sprite by gun type, resets its scale and resizes the 2D box collider. GetNameBulletById both
 * returns the sprite name and stores the collider size and offset, so ChangeImgBullet must run
 * before ChangeColliderSize.
 */
using UnityEngine;
using UnityEngine.UI;
namespace ObroTor
{
    public class BulletUI : MonoBehaviour
    {

        private Bullet ownerBullet;
        private BulletProperties bulletProperties;
        private Image imgBullet;


        /// <summary>
        /// Collider size and offset for the current gun, filled in by GetNameBulletById.
        /// </summary>
        private Vector2 size;
        private Vector2 offset;

        private Transform thisTransform;
        private void CreateReference()
        {
            imgBullet = gameObject.GetComponent<Image>();
        }
        public new Transform transform { get { if (thisTransform == null) thisTransform = base.transform; return thisTransform; } }

        public void Setup(Bullet bullet)
        {
            CreateReference();
            ownerBullet = bullet;
            bulletProperties = bullet.bulletProperties;
            // The bullet starts at the gun's world position each time it is taken from the pool.
            transform.position = ownerBullet.actor.gunUI.transform.position;
            ChangeImgBullet();
            transform.localScale = Vector3.one;
            ChangeColliderSize();
        }
        private void ChangeImgBullet()
        {
            string nameImg = GetNameBulletById(bulletProperties.gunType);
            // Sprite name is the gun name plus "_Bullet", so CONFIG.GUN_ID_3 gives "Gun03_Bullet";
            // SetNativeSize then sizes the image to that sprite.
            imgBullet.sprite = PrefabManager.GunSprite(nameImg+ "_Bullet");
            imgBullet.SetNativeSize();
        }

        private void ChangeColliderSize()
        {
            BoxCollider2D boxCollider2D = GetComponent<BoxCollider2D>();
            boxCollider2D.size = size;
            boxCollider2D.offset = offset;
            boxCollider2D = null;
        }

        private string GetNameBulletById(int gunId)
        {
            // An id that matches no CONFIG gun falls back to "Gun01" but keeps the size and offset
            // of the previous gun, or zero on first use.
            string nameImg = "Gun01";
            if (gunId == CONFIG.GUN_ID_1)
            {
                nameImg = "Gun01";
                size = new Vector2(36, 81);
                offset = new Vector2(0, 27);
            }
            else if (gunId == CONFIG.GUN_ID_2)
            {
                nameImg = "Gun02";
                size = new Vector2(56, 81);
                offset = new Vector2(0, 27);
            }
            else if (gunId == CONFIG.GUN_ID_3)
            {
                nameImg = "Gun03";
                size = new Vector2(80, 130);
                offset = new Vector2(0, 27);
            }
            else if (gunId == CONFIG.GUN_ID_4)
            {
                nameImg = "Gun04";
                size = new Vector2(36, 90);
                offset = new Vector2(0, 0);
            }
            else if (gunId == CONFIG.GUN_ID_5)  
            {
                nameImg = "Gun05";
                size = new Vector2(59, 90);
                offset = new Vector2(0, 0);
            }
            else if (gunId == CONFIG.GUN_ID_6)
            {
                nameImg = "Gun06";
                size = new Vector2(59, 90);
                offset = new Vector2(0, 0);
            }
            else if (gunId == CONFIG.GUN_ID_7)
            {
                nameImg = "Gun07";
                size = new Vector2(75, 90);
                offset = new Vector2(0, 0);
            }
            else if (gunId == CONFIG.GUN_ID_8)
            {
                nameImg = "Gun08";
                size = new Vector2(75, 65);
                offset = new Vector2(0, 0);
            }
            else if (gunId == CONFIG.GUN_ID_9)
            {
                nameImg = "Gun09";
                // Gun09 is the only collider shifted downward, by 30 units.
                size = new Vector2(40, 130);
                offset = new Vector2(0, -30);
            }
            return nameImg;
        }
    }
}
