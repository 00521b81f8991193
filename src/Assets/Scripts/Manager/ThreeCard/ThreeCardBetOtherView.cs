/*
 * Shows a badge marking a side bet on a player: SpBetOther[0] for a min bet and SpBetOther[1]
 * otherwise, with the amount in short number form, so the list needs at least two sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.ThreeCard
{
    public class ThreeCardBetOtherView : MonoBehaviour
    {
        #region PUBLIC
        public Text TxtBetValue;
        public Image ImgBetOther;
        public List<Sprite> SpBetOther;
        #endregion

        #region PRIVATE
        #endregion
        
        #region MonoBehaviour functions

        #endregion

        #region PUBLIC FUNCTIONS
        public void Show(bool isMin, int betValue)
        {
            gameObject.SetActive(true);
            ImgBetOther.sprite = isMin ? SpBetOther[0] : SpBetOther[1];
            TxtBetValue.text = Utils.NumberShort(betValue);
        }

        public void Hide()
        {      
            gameObject.SetActive(false);
        }
        #endregion

        #region PRIVATE FUNCTIONS

        #endregion
    }
}
