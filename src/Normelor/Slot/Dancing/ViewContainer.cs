using UnityEngine;

namespace Normelor.Slot.Dancing
{
    /// <summary>
    /// The scene's objects of the Dancing screen: Olympia's, with the free-spin and auto-spin masks.
    /// </summary>
    public class ViewContainer : Olympia.ViewContainer
    {
        public GameObject PanelFreeSpin;
        public GameObject PanelAutoMask;
        public GameObject ImgPrizeValue;
    }
}
