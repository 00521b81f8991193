/*
 * Gives popups a shared show and hide cycle. OnShow raises the panel mark, activates the object
 * and plays the tween nicknamed "Show". OnHide plays "Hide", and its completion deactivates the
 * object and lowers the mark. The isPlayTween flag is set when a tween starts and is cleared by
 * OnShowComplete or OnHideComplete.
 */
using UnityEngine;
using ObroTorMyTween = CytaLor.MyTween;

namespace ObroTor
{
    public class BasePopup : MonoBehaviour
    {
		#region Popup

        private Transform thisTransform;


        /// <summary>
        /// The first read stores base.transform in a field, and later reads return that field.
        /// </summary>
        public Transform transform
        {
            get
            {
                if (thisTransform == null)
                {
                    thisTransform = base.transform;
                }
                return thisTransform;
            }
        }

		#endregion
		
        #region Tween

        [HideInInspector]
        private ObroTorMyTween[] tweens;
        private bool isPlayTween;
        private void GetTweens()
        {
            if (tweens == null)
            {
                tweens = base.GetComponents<ObroTorMyTween>();
            }
        }

        public virtual void OnShow()
        {
            BSingleton<AudioManager>.Instance.PlayMusicPushButton();
            Singleton<UIManager>.Instance.PopupPanel.ShowMark();
            this.gameObject.SetActive(true);
            transform.SetAsLastSibling();
            // This popup is already active here, so when the panel tracks it, CheckShowPopup
            // returns true and touch input receives false.
            TouchManager.instance.SetActive(!Singleton<UIManager>.Instance.PopupPanel.CheckShowPopup());
            PlayTween("Show", OnShowComplete);
        }

        public virtual void OnShowComplete()
        {
            this.isPlayTween = false;
        }

        public virtual void OnHide()
        {
            BSingleton<AudioManager>.Instance.PlayMusicButtonClose();
            if(this.gameObject.activeInHierarchy)
            {
                PlayTween("Hide", OnHideComplete);
            }
        }

        public virtual void OnHideComplete()
        {
            // Deactivating before HideMark matters, because HideMark keeps the mark while any
            // tracked popup is active, and that would otherwise include this one.
            this.gameObject.SetActive(false);
            Singleton<UIManager>.Instance.PopupPanel.HideMark();
            isPlayTween = false;
            TouchManager.instance.SetActive(!Singleton<UIManager>.Instance.PopupPanel.CheckShowPopup());
        }

        private void PlayTween(string name, UnityEngine.Events.UnityAction action = null)
        {
            GetTweens();
            // A hide requested while a tween is still running skips the animation and completes
            // the hide at once.
            if (name.Equals("Hide") && isPlayTween)
            {
                isPlayTween = false;
                OnHideComplete();
                return;
            }
                
            for (int i = 0; i < tweens.Length; i++)
            {
                // Only the first tween with the matching nickname starts, since isPlayTween is set
                // after it; with no match, the completion method is never handed on.
                if (tweens[i].nickName == name && !isPlayTween)
                {
                    tweens[i].PlayTween(action);
                    isPlayTween = true;
                }
            }
        }
        #endregion
    }
}
