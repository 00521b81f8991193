/*
 * Holds the bullets currently in play, matched by bulletId string. HandleOtherPlayerShooting adds
 * bullets through AddBullet. RemoveBullet returns a bullet's GameObject to the pool before
 * dropping it from the list, while RemoveALlBullet calls RemoveAllReference on each bullet, last
 * to first, and then clears the list.
 */
using System.Collections.Generic;
using System.Linq;

namespace ObroTor
{
    public class BulletCollection : List<Bullet>
    {
        private BancaGameLogic banCaGameLogic;

        public BulletCollection(BancaGameLogic banCaGameLogic)
        {
            this.banCaGameLogic = banCaGameLogic;
        }

        public bool CheckBulletExistsInRoom(string bulletId)
        {
            if (this.Exists(b => b.bulletProperties.bulletId == bulletId))
                return true;
            return false;
        }

        public Bullet GetBulletByPlayerId(string bulletId)
        {
            // Matches on bulletId, not on a player.
            return this.FirstOrDefault(a => a.bulletProperties.bulletId == bulletId);
        }

        public void AddBullet(Bullet bullet)
        {
            Add(bullet);
        }

        public void RemoveBullet(Bullet removeBullet)
        {
            // Cần store object pool
            ObjectPoolManager.Inst.RemoveBullet(removeBullet.bulletUI.gameObject);
            Remove(removeBullet);
        }

        public void RemoveALlBullet()
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                this[i].RemoveAllReference();
            }
            Clear();
        }
    }
}
