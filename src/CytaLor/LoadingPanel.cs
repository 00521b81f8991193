/*
 * Shows a loading overlay with a spinning image and a text. It hides on HideLoading, or once it
 * has been visible for Config's TIMEOUT_LOADING seconds, in which case the stored timeout callback
 * runs first. HideLoading resets the timer and returns ScreenManager to the no-popup state only if
 * none of the listed popups is showing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class LoadingPanel : MonoBehaviour
    {
        public GameObject loadingImage;
        public Text description;
        public Text progressLoaded;
        private Action callBackTimeOut;

        bool isCountTimeOut = false;
        /// <summary>
        /// Seconds counted since ShowLoading; it is reset to zero only in HideLoading, so a second
        /// ShowLoading while the overlay is visible keeps the time already counted.
        /// </summary>
        float countTimeOut = 0;

        public void ShowLoading(string data, Action callBackTimeOut)
        {
            this.gameObject.SetActive(true);
            this.isCountTimeOut = true;

            if (Config.isBuildBundle == false)
            {
                description.text = data;
                description.gameObject.SetActive(true);
                if (this.progressLoaded != null)
                {
                    this.progressLoaded.gameObject.SetActive(false);
                }

            }
            else
            {
                // In bundle builds a non-empty text is shown as progress in progressLoaded, while
                // an empty one goes to description as in non-bundle builds.
                if (data.Length == 0)
                {
                    description.text = data;
                    description.gameObject.SetActive(true);
                    if (this.progressLoaded != null)
                    {
                        this.progressLoaded.gameObject.SetActive(false);
                    }

                }
                else
                {
                    this.progressLoaded.text = data;
                    this.description.gameObject.SetActive(false);
                    this.progressLoaded.gameObject.SetActive(true);
                }
            }

            // The callback is replaced on every call, so passing null removes one left from an
            // earlier ShowLoading.
            this.callBackTimeOut = null;
            if (callBackTimeOut != null)
            {
                this.callBackTimeOut = callBackTimeOut;
            }
        }

        public void HideLoading()
        {
            this.gameObject.SetActive(false);
            this.isCountTimeOut = false;
            this.countTimeOut = 0;

            if (ScreenManager.getInst().confirmPopup.isShowPopup == false && ScreenManager.getInst().commandPopup.isShowPopup == false && ScreenManager.getInst().onlinePopup.isShowPopup == false && 
                ScreenManager.getInst().shopPopup.isShowPopup == false && ScreenManager.getInst().rankPopup.isShowPopup == false && 
                ScreenManager.getInst().historyPopup.isShowPopup == false && ScreenManager.getInst().profilePopup.isShowPopup == false && ScreenManager.getInst().helpPopup.isShowPopup == false)
            {
                ScreenManager.getInst().SetStateHidePopup();
            }

            this.callBackTimeOut = null;
        }

        private void Update()
        {
            // Turns the spinner 4 degrees per frame, so its speed depends on the frame rate.
            this.loadingImage.transform.Rotate(Vector3.back * 4f);
            if (this.isCountTimeOut == true)
            {
                this.countTimeOut += Time.deltaTime;
                if (this.countTimeOut >= Config.GetInstance(null).TIMEOUT_LOADING)
                {
                    if (this.callBackTimeOut != null)
                    {
                        // The callback runs before HideLoading, which clears it, so it fires once
                        // per timeout.
                        this.callBackTimeOut();
                    }

                    this.HideLoading();
                }
            }
        }
    }
}
