/*
 * Carries three on/off flags and a URL string as settable properties; the empty constructor leaves
 * the flags false and the URL null.
 */
using Assets.Scripts.Common;

namespace Assets.Scripts.Config
{
    public class PromotionGameConfig
    {
       

        public PromotionGameConfig()
        { 
        }

        public bool IsShowPromotionPopup { get; set; }
        public bool IsShowVqmm { get; set; }
        public bool IsShowTetPromotion { get; set; }
        public string PromotionPopupUrl {get; set;}
        
    }
}
