/*
 * Shows one replay reel icon: SetItem picks a random index from 0 to 6 and takes that sprite from
 * ReplayJackpotManager's list, which therefore needs at least seven sprites.
 */
using Assets.Scripts.SlotsGame.VuongQuocNormelorNew.Managers;

using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SlotsGame.VuongQuocNormelorNew
{
    public class ReplaySpinItemScript : MonoBehaviour
    {

        private int _itemIndex = 0;

        void Start()
        {


            _itemIndex = 0;

        }

        public void SetItem()
        {
            _itemIndex = Random.Range(0, 7);
            this.GetComponent<Image>().sprite = ReplayJackpotManager.Instance.ListSprites[_itemIndex];
        }



    }
}
