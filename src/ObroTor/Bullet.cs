/*
 * Ties a bullet's data to a pooled view. The constructor takes a bullet object from the pool under
 * the in-game bullet container, then links that object's BulletUI, BulletMove and BulletCollison
 * components back to this instance. Removal goes through the game logic's bullet collection.
 * RemoveAllReference drops the links and recycles the view.
 */
using UnityEngine;

namespace ObroTor
{
    public class Bullet
    {
        public BulletProperties bulletProperties;
        public BulletUI bulletUI;
        private BulletMove bulletMove;
        private BulletCollison bulletCollision;
        public Actor actor;
        public BancaGameLogic bancaGameLogic;

        public Bullet(Actor actor,BancaGameLogic bancaGameLogic,BulletProperties bulletProperties)
        {
            
            this.bancaGameLogic = bancaGameLogic;
            this.actor = actor;
            this.bulletProperties = bulletProperties;
            // BulletUI must be set first, because the move and collision components are read from
            // bulletUI's game object.
            CreateBulletUI();
            CreateBulletMove();
            CreateBulletCollision();
        }

        #region CREATE_VIEW_DATA
        private void CreateBulletUI()
        {
            GameObject bulletUIObject =ObjectPoolManager.Inst.GetBulletObject(Singleton<InGameManager>.Instance.BulletContainerObject);
            bulletUI = bulletUIObject.GetComponent<BulletUI>();
            bulletUI.Setup(this);
        }

        private void CreateBulletMove()
        {
            bulletMove = bulletUI.GetComponent<BulletMove>();          
            bulletMove.SetUp(this);
        }

        private void CreateBulletCollision()
        {
            bulletCollision = bulletUI.GetComponent<BulletCollison>();
            bulletCollision.Setup(this);
        }
        #endregion
        public void RemoveAllReference()
        {
            bulletProperties = null;
            actor = null;
            bancaGameLogic = null;
            if (bulletUI != null)
            {
                // The view goes back to the pool only if one was obtained.
                ObjectPool.Recycle<BulletUI>(bulletUI);
            }
            bulletMove = null;
        }

        public void RemoveBullet()
        {
            bancaGameLogic.bulletCollection.RemoveBullet(this);
        }
        public Fish FindFishByIdFromBullet(int fishId)
        {
            Fish fish = bancaGameLogic.fishCollection.GetFishById(fishId);
            return fish;
        }
    }

}
