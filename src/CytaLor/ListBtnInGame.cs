/*
 * Slides a column of in-game buttons (setting, auto, help, back, shop and the list toggle) between
 * a collapsed column and their configured open positions, and turns the toggle arrow to match.
 * Start reads the open positions from Config once into listvector. Show and Hide tween each button
 * either to those positions or to the collapsed x, and ClickListSetting alternates between them
 * using isShow. ShowListBtnStartGame opens the list instantly when a game starts, and Update hides
 * it again after three seconds on the in-game screen. Viewers and battle games swap the rows of
 * the auto and back buttons.
 */
using UnityEngine;

namespace CytaLor
{
    public class ListBtnInGame : MonoBehaviour
    {
        public GameObject setting;
        public GameObject auto;
        public GameObject help;
        public GameObject back;
        public GameObject shop;
        public GameObject listBtn;
        public GameObject iconViewer;
        /// <summary>
        /// Collapsed position, set in the Inspector and converted in place by Start. After that,
        /// Hide uses its x as the column that every button slides into.
        /// </summary>
        public Vector2 start;
        public GameObject btnShow;
        public ChatInGameManager chatInGameManager;
        /// <summary>
        /// Open positions in a fixed order: 0 setting, 1 auto, 2 help, 3 back, 4 shop, 5 listBtn.
        /// Show and Hide read them by these indices, so the order of the Add calls in Start must
        /// stay the same.
        /// </summary>
        System.Collections.Generic.List<Vector2> listvector;
        /// <summary>
        /// Set while the start-of-game reveal is waiting to close. Update counts time only while
        /// this is true.
        /// </summary>
        bool showStartGame;
        float time;
        /// <summary>
        /// True while the list is open. ClickListSetting reads it to choose between Show and Hide.
        /// </summary>
        bool isShow;

        // Use this for initialization
        void Start()
        {
            listvector = new System.Collections.Generic.List<Vector2>();
            Reset();
            Vector2 v2 = Converter.ConvertPointFollowScale(new Vector2(Config.GetInstance().BTN_SETTING_INGAME_POS_X, Config.GetInstance().BTN_SETTING_INGAME_POS_Y));
            listvector.Add(v2);
            v2 = Converter.ConvertPointFollowScale(new Vector2(Config.GetInstance().BTN_AUTO_INGAME_POS_X, Config.GetInstance().BTN_AUTO_INGAME_POS_Y));
            listvector.Add(v2);
            v2 = Converter.ConvertPointFollowScale(new Vector2(Config.GetInstance().BTN_HELP_INGAME_POS_X, Config.GetInstance().BTN_HELP_INGAME_POS_Y));
            listvector.Add(v2);
            v2 = Converter.ConvertPointFollowScale(new Vector2(Config.GetInstance().BTN_BACK_INGAME_POS_X, Config.GetInstance().BTN_BACK_INGAME_POS_Y));
            listvector.Add(v2);
            v2 = Converter.ConvertPointFollowScale(new Vector2(Config.GetInstance().BTN_SHOP_INGAME_POS_X, Config.GetInstance().BTN_SHOP_INGAME_POS_Y));
            listvector.Add(v2);
            v2 = Converter.ConvertPointFollowScale(new Vector2(Config.GetInstance().LIST_INGAME_POS_X, Config.GetInstance().LIST_INGAME_POS_Y));
            listvector.Add(v2);
            // start is overwritten with its converted value. Unity calls Start once, so the
            // conversion is applied a single time.
            start = Converter.ConvertPointFollowScale(new Vector2(start.x, start.y));
            showStartGame = false;
        }

        /// <summary>
        /// Collapses the list with 0.2 s tweens. Each button keeps its own row's y but moves to
        /// start.x, so the buttons gather into one column rather than one point. The arrow turns
        /// toward (180, 180, 0) over 0.3 s. isShow is left for the caller to set.
        /// </summary>
        public void Hide()
        {

            // A player in a normal game uses the configured rows directly. For a viewer or a
            // battle game, auto and back trade rows 1 and 3, and Show applies the same swap so
            // each button leaves and returns along one row.
            if (!GameLogic.instance.isViewer && GameLogic.instance.gameType != GAME_TYPE.BATTLE_GAME_TYPE)
            {
                InGameUI.instance.effectManager.tweenManager.PlayTween(setting.transform, TweenType.localPosition, new Vector3(start.x, listvector[0].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(auto.transform, TweenType.localPosition, new Vector3(start.x, listvector[1].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(help.transform, TweenType.localPosition, new Vector3(start.x, listvector[2].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(back.transform, TweenType.localPosition, new Vector3(start.x, listvector[3].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(shop.transform, TweenType.localPosition, new Vector3(start.x, listvector[4].y, 0), 0.2f);
            }
            else
            {
                InGameUI.instance.effectManager.tweenManager.PlayTween(setting.transform, TweenType.localPosition, new Vector3(start.x, listvector[0].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(auto.transform, TweenType.localPosition, new Vector3(start.x, listvector[3].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(help.transform, TweenType.localPosition, new Vector3(start.x, listvector[2].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(back.transform, TweenType.localPosition, new Vector3(start.x, listvector[1].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(shop.transform, TweenType.localPosition, new Vector3(start.x, listvector[4].y, 0), 0.2f);
            }

            InGameUI.instance.effectManager.tweenManager.PlayTween(listBtn.transform, TweenType.localPosition, new Vector3(start.x, listvector[5].y, 0), 0.2f);
            InGameUI.instance.effectManager.tweenManager.PlayTween(btnShow.transform, TweenType.rotation, new Vector3(180, 180, 0), 0.3f);
        }

        /// <summary>
        /// Opens the list by tweening each button to the full x and y stored in listvector and the
        /// arrow back to (0, 0, 0). Like Hide, it leaves isShow to the caller.
        /// </summary>
        public void Show()
        {
            if (!GameLogic.instance.isViewer && GameLogic.instance.gameType != GAME_TYPE.BATTLE_GAME_TYPE)
            {
                InGameUI.instance.effectManager.tweenManager.PlayTween(setting.transform, TweenType.localPosition, new Vector3(listvector[0].x, listvector[0].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(auto.transform, TweenType.localPosition, new Vector3(listvector[1].x, listvector[1].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(help.transform, TweenType.localPosition, new Vector3(listvector[2].x, listvector[2].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(back.transform, TweenType.localPosition, new Vector3(listvector[3].x, listvector[3].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(shop.transform, TweenType.localPosition, new Vector3(listvector[4].x, listvector[4].y, 0), 0.2f);

            }
            else
            {
                InGameUI.instance.effectManager.tweenManager.PlayTween(setting.transform, TweenType.localPosition, new Vector3(listvector[0].x, listvector[0].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(auto.transform, TweenType.localPosition, new Vector3(listvector[3].x, listvector[3].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(help.transform, TweenType.localPosition, new Vector3(listvector[2].x, listvector[2].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(back.transform, TweenType.localPosition, new Vector3(listvector[1].x, listvector[1].y, 0), 0.2f);
                InGameUI.instance.effectManager.tweenManager.PlayTween(shop.transform, TweenType.localPosition, new Vector3(listvector[4].x, listvector[4].y, 0), 0.2f);
            }

            InGameUI.instance.effectManager.tweenManager.PlayTween(listBtn.transform, TweenType.localPosition, new Vector3(listvector[5].x, listvector[5].y, 0), 0.2f);
            InGameUI.instance.effectManager.tweenManager.PlayTween(btnShow.transform, TweenType.rotation, new Vector3(0, 0, 0), 0.3f);
        }


        /// <summary>
        /// Plays the matching tween and then flips isShow. Because ShowListBtnStartGame sets isShow
        /// to true, a click during the start-of-game reveal hides the list at once.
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
        /// Snaps every button and listBtn onto the single point start with no tween, resets the
        /// arrow, clears the in-game chat and marks the list closed. The next Show or Hide tween
        /// overrides these positions.
        /// </summary>
        public void Reset()
        {
            btnShow.transform.localRotation = Quaternion.Euler(0, 0, 0);
            setting.transform.localPosition = new Vector3(start.x, start.y, 0);
            auto.transform.localPosition = new Vector3(start.x, start.y, 0);
            help.transform.localPosition = new Vector3(start.x, start.y, 0);
            back.transform.localPosition = new Vector3(start.x, start.y, 0);
            shop.transform.localPosition = new Vector3(start.x, start.y, 0);
            listBtn.transform.localPosition = new Vector3(start.x, start.y, 0);
            chatInGameManager.ClearAllChat();
            isShow = false;
        }

        /// <summary>
        /// Opens the list instantly and arms the three-second auto-hide in Update. Positions are
        /// recomputed from Config instead of read from listvector, so this does not depend on Start
        /// having filled the list. For viewers nothing changes and the timer is not armed.
        /// </summary>
        public void ShowListBtnStartGame()
        {
            if (GameLogic.instance.isViewer)
                return;

            showStartGame = true;
            isShow = true;
            Vector2 v2 = Converter.ConvertPointFollowScale(new Vector2(Config.GetInstance().BTN_SETTING_INGAME_POS_X, Config.GetInstance().BTN_SETTING_INGAME_POS_Y));
            setting.transform.localPosition = new Vector3(v2.x, v2.y, 0);
            v2 = Converter.ConvertPointFollowScale(new Vector2(Config.GetInstance().BTN_AUTO_INGAME_POS_X, Config.GetInstance().BTN_AUTO_INGAME_POS_Y));
            auto.transform.localPosition = new Vector3(v2.x, v2.y, 0);
            v2 = Converter.ConvertPointFollowScale(new Vector2(Config.GetInstance().BTN_HELP_INGAME_POS_X, Config.GetInstance().BTN_HELP_INGAME_POS_Y));
            help.transform.localPosition = new Vector3(v2.x, v2.y, 0);
            v2 = Converter.ConvertPointFollowScale(new Vector2(Config.GetInstance().BTN_BACK_INGAME_POS_X, Config.GetInstance().BTN_BACK_INGAME_POS_Y));
            back.transform.localPosition = new Vector3(v2.x, v2.y, 0);
            v2 = Converter.ConvertPointFollowScale(new Vector2(Config.GetInstance().BTN_SHOP_INGAME_POS_X, Config.GetInstance().BTN_SHOP_INGAME_POS_Y));
            shop.transform.localPosition = new Vector3(v2.x, v2.y, 0);
            v2 = Converter.ConvertPointFollowScale(new Vector2(Config.GetInstance().LIST_INGAME_POS_X, Config.GetInstance().LIST_INGAME_POS_Y));
            listBtn.transform.localPosition = new Vector3(v2.x, v2.y, 0);
            btnShow.transform.localRotation = Quaternion.Euler(180, 180, 0);
            // Clearing time restarts the countdown if this is called again while a reveal is still
            // pending.
            time = 0;
        }

        // Update is called once per frame
        void Update()
        {
            // Time accumulates only on the in-game screen, so a reveal started elsewhere waits
            // until that screen is current. At 60 frames per second the list closes after about
            // 180 frames there.
            if (showStartGame && ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.IN_GAME_SCREEN)
            {
                if (GameLogic.instance.isViewer)
                    return;

                time += Time.deltaTime;
                if (time >= 3f)
                {
                    // Hide only plays the tweens, so the flags are cleared here. Clearing
                    // showStartGame stops the countdown, and clearing isShow makes the next click
                    // open the list.
                    Hide();
                    showStartGame = false;
                    isShow = false;
                    time = 0;
                }
            }
        }

        /// <summary>
        /// These handlers forward straight to InGameUI or ScreenManager. The shop popup is opened
        /// with STATE_SHOP.LOCK.
        /// </summary>
        public void ClickAuto()
        {
            InGameUI.instance.ClickAuto();
        }

        public void ShowShop()
        {
            ScreenManager.getInst().ShowShopPopup(STATE_SHOP.LOCK);
        }

        public void ShowSetting()
        {
            ScreenManager.getInst().ShowSoundPopup();
        }

        public void ShowHelp()
        {
            ScreenManager.getInst().ShowHelpPopup();
        }

        public void Back()
        {
            InGameUI.instance.OnBack();
        }

    }

}
