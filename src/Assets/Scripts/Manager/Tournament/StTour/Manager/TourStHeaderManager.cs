/*
 * Singleton header component that holds the history, rank and setting buttons; its Start is empty,
 * so this class attaches no listeners to them.
 */
using UnityEngine;
using Assets.Scripts.Manager;

namespace Assets.Scripts.Manager.Tournament.StTour.Manager
{
    public class TourStHeaderManager : BSingleton<TourStHeaderManager>
    {
        public UnityEngine.UI.Button BtnHistory;
        public UnityEngine.UI.Button BtnRank;
        public UnityEngine.UI.Button BtnSetting;
   
        void Start()
        {
        
        }

    }
}
