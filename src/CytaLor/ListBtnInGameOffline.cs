/*
 * Slides the offline setting, auto, help and back buttons plus the list toggle between a collapsed
 * column and open positions read from OfflineConfig. Start fills listvector and converts start
 * before calling Reset, so the first collapsed layout uses the converted point. ClickListSetting
 * is the only caller of the private Show and Hide, and isShow records which of them ran last.
 * There is no timed reveal and no viewer or battle row swap.
 */
using UnityEngine;
using System.Collections.Generic;
namespace CytaLor
{
    public class ListBtnInGameOffline : MonoBehaviour
    {
        public GameObject setting;
        public GameObject auto;
        public GameObject help;
        public GameObject back;
        public GameObject listBtn;
        public Vector2 start;
        public GameObject btnShow;
        /// <summary>
        /// Open positions by index: 0 setting, 1 auto, 2 help, 3 back, 4 listBtn. Show and Hide
        /// depend on this order.
        /// </summary>
        List<Vector2> listvector;
        bool isShow;

        // Use this for initialization
        void Start()
        {
            listvector = new List<Vector2>();
            
            Vector2 v2 = Converter.ConvertPointFollowScale(new Vector2(OfflineConfig.BTN_SETTING_INGAME_POS.x, OfflineConfig.BTN_SETTING_INGAME_POS.y));
            listvector.Add(v2);
            v2 = Converter.ConvertPointFollowScale(new Vector2(OfflineConfig.BTN_AUTO_INGAME_POS.x, OfflineConfig.BTN_AUTO_INGAME_POS.y));
            listvector.Add(v2);
            v2 = Converter.ConvertPointFollowScale(new Vector2(OfflineConfig.BTN_HELP_INGAME_POS.x, OfflineConfig.BTN_HELP_INGAME_POS.y));
            listvector.Add(v2);
            v2 = Converter.ConvertPointFollowScale(new Vector2(OfflineConfig.BTN_BACK_INGAME_POS.x, OfflineConfig.BTN_BACK_INGAME_POS.y));
            listvector.Add(v2);
            v2 = Converter.ConvertPointFollowScale(new Vector2(OfflineConfig.LIST_INGAME_POS.x, OfflineConfig.LIST_INGAME_POS.y));
            listvector.Add(v2);
            // Reset runs after this conversion, so the buttons start collapsed at the converted
            // point. Calling it before this line would place them at the raw Inspector value.
            start = Converter.ConvertPointFollowScale(new Vector2(start.x, start.y));
            Reset();
        }

        /// <summary>
        /// Moves each button to start.x while keeping its own row's y, so the column folds
        /// sideways, and turns the arrow toward (180, 180, 0). isShow is left to ClickListSetting.
        /// </summary>
        private void Hide()
        {
            OfflineLogic.instance.inGameUI.effectManager.tweenManager.PlayTween(setting.transform, TweenType.localPosition, new Vector3(start.x, listvector[0].y, 0), 0.2f);
            OfflineLogic.instance.inGameUI.effectManager.tweenManager.PlayTween(auto.transform, TweenType.localPosition, new Vector3(start.x, listvector[1].y, 0), 0.2f);
            OfflineLogic.instance.inGameUI.effectManager.tweenManager.PlayTween(help.transform, TweenType.localPosition, new Vector3(start.x, listvector[2].y, 0), 0.2f);
            OfflineLogic.instance.inGameUI.effectManager.tweenManager.PlayTween(back.transform, TweenType.localPosition, new Vector3(start.x, listvector[3].y, 0), 0.2f);
            OfflineLogic.instance.inGameUI.effectManager.tweenManager.PlayTween(listBtn.transform, TweenType.localPosition, new Vector3(start.x, listvector[4].y, 0), 0.2f);
            OfflineLogic.instance.inGameUI.effectManager.tweenManager.PlayTween(btnShow.transform, TweenType.rotation, new Vector3(180, 180, 0), 0.3f);

        }

        /// <summary>
        /// Tweens the buttons back to their full listvector positions and the arrow to (0, 0, 0),
        /// using the same 0.2 s and 0.3 s durations as Hide.
        /// </summary>
        private void Show()
        {
            OfflineLogic.instance.inGameUI.effectManager.tweenManager.PlayTween(setting.transform, TweenType.localPosition, new Vector3(listvector[0].x, listvector[0].y, 0), 0.2f);
            OfflineLogic.instance.inGameUI.effectManager.tweenManager.PlayTween(auto.transform, TweenType.localPosition, new Vector3(listvector[1].x, listvector[1].y, 0), 0.2f);
            OfflineLogic.instance.inGameUI.effectManager.tweenManager.PlayTween(help.transform, TweenType.localPosition, new Vector3(listvector[2].x, listvector[2].y, 0), 0.2f);
            OfflineLogic.instance.inGameUI.effectManager.tweenManager.PlayTween(back.transform, TweenType.localPosition, new Vector3(listvector[3].x, listvector[3].y, 0), 0.2f);
            OfflineLogic.instance.inGameUI.effectManager.tweenManager.PlayTween(listBtn.transform, TweenType.localPosition, new Vector3(listvector[4].x, listvector[4].y, 0), 0.2f);
            OfflineLogic.instance.inGameUI.effectManager.tweenManager.PlayTween(btnShow.transform, TweenType.rotation, new Vector3(0, 0, 0), 0.3f);
        }

        /// <summary>
        /// Alternates between Show and Hide. The first click after Reset opens the list, because
        /// Reset clears isShow.
        /// </summary>
        public void ClickListSetting()
        {
            if (isShow)
            {
                Hide();
                isShow = false;
            }
            else
            {
                Show();
                isShow = true;
            }
        }

        /// <summary>
        /// Places all five objects on the single start point without tweening and marks the list
        /// closed. Unlike Hide, both x and y come from start.
        /// </summary>
        public void Reset()
        {
            btnShow.transform.localRotation = Quaternion.Euler(0, 0, 0);
            setting.transform.localPosition = new Vector3(start.x, start.y, 0);
            auto.transform.localPosition = new Vector3(start.x, start.y, 0);
            help.transform.localPosition = new Vector3(start.x, start.y, 0);
            back.transform.localPosition = new Vector3(start.x, start.y, 0);
            listBtn.transform.localPosition = new Vector3(start.x, start.y, 0);
            isShow = false;
        }

        

        /// <summary>
        /// These handlers forward to the help popup, the offline auto and back actions, and the
        /// sound popup.
        /// </summary>
        public void ShowHelp()
        {
            ScreenManager.getInst().ShowHelpPopup();
        }

        public void ClickAuto()
        {
            OfflineControlUI.instance.ClickAuto();
        }

        public void ClickSetting()
        {
            ScreenManager.getInst().ShowSoundPopup();
        }

        public void Back()
        {
            OfflineControlUI.instance.OnBack();
        }

    }
}
