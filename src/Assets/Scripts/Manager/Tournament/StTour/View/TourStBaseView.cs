/*
 * Base for the tournament views. In Awake it caches the slot manager's view manager and its
 * container for subclasses. A subclass overriding Awake must call base.Awake, or both fields stay
 * null. The Views must already exist when Awake runs.
 */
using UnityEngine;
using Assets.Scripts.Manager.Tournament.StTour.Manager;
using Assets.Scripts.Manager.Tournament.StTour.View;

namespace Assets.Scripts.Manager.Tournament.StTour.View
{
    public class TourStBaseView : MonoBehaviour
    {
        protected TourStViewManager viewManager;
        protected TourStViewContainer container;

        public virtual void Awake()
        {
            Init();
        }

        protected void Init()
        {
            viewManager = SlotManager<TourSamTruyenManager>.Instance.Views;
            container = viewManager.container;
        }

        public virtual void Start()
        {
        }
    }
}
