using UnityEngine;

namespace CytaLor
{
    /// <summary>
    /// The prefabs the game spawns (fish, bullets, coins, effects, list rows), set from the scene or
    /// from the loaded bundles; one object, reached as Instance and as _instance.
    /// </summary>
    public class PrefabsControl : Singleton<PrefabsControl>
    {
        public static PrefabsControl _instance
        {
            get { return Instance; }
        }

        public GameObject[] fish = new GameObject[16];
        public GameObject gun;
        public GameObject bullet;
        public GameObject bulletOffline;
        public GameObject coin;
        public GameObject coinTreasure;
        public GameObject boomEffect;
        public GameObject snare;
        public GameObject score;
        public GameObject jackpotEffect;
        public GameObject startFreeGame;
        public GameObject startJackpotGame;
        public GameObject waitingPlayerInfo;
        public GameObject topEndGamePlayerInfo;
        public GameObject itemCash;
        public GameObject itemHistory;
        public GameObject itemRank;
        public GameObject itemRankBattle;
        public GameObject itemRankNormal;
        public GameObject itemRankTopWin;
    }
}
