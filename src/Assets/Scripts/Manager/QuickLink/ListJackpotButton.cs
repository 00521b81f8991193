/*
 * Toggles the jackpot list from one button. Each click alternates between
 * QuickLinkManager.ShowListJackpot and the HideListJackpot coroutine, with _isShow tracking which
 * one comes next.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.QuickLink
{
    public class ListJackpotButton : MonoBehaviour
    {
        private Button _btnJackpot;
        private bool _isShow;

        private void Awake()
        {
            _btnJackpot = GetComponent<Button>();
            _btnJackpot.onClick.AddListener(ShowJackpot);
        }

        /// <summary>
        /// Clearing the flag here means the first click after the button is re-enabled always shows
        /// the list.
        /// </summary>
        private void OnDisable()
        {
            _isShow = false;
        }

        private void ShowJackpot()
        {
            if (_isShow)
            {
                _isShow = false;
                StartCoroutine(BSingleton<QuickLinkManager>.Instance.HideListJackpot());
            }
            else
            {
                _isShow = true;
                BSingleton<QuickLinkManager>.Instance.ShowListJackpot();
            }
        }
    }
}
