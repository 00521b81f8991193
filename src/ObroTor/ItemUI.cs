/*
 * Runs the target-item button: a count label, a click that requests use of the item, a radial
 * cooldown, and a fly-in effect when new items arrive. A click goes to the server in game or to
 * LogicOffline offline. The local count drops and the cooldown starts only when
 * ShowEffectCooldownItemTarget is called. When the cooldown bar fills, an active target turn is
 * ended through ObroTorCountTimeInGame, unless ChangeEndTargetTurn has already cleared it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using ObroTor;

namespace ObroTor
{
    public class ItemUI : MonoBehaviour {

        private const float TIME_EFFECT_NEW_ITEM = 0.7f;
        private const float TIME_CLICK_TARGET = 0.5f;

        private Text numberItemTargetText;
        private Button btnTarget;
        private Image imgCooldownTarget;
        private float timeCooldownTarget;
        private bool cooldownTartget;

        private float progress;
        private bool isTurnTarget;

        private int itemTargetAmount;
        private float lastTimeClick;
        void Awake()
        {
            CreateReference();
        }

        private void CreateReference()
        {
            numberItemTargetText = MiniDragonUtils.FindChildByName<Text>(this.gameObject, "TextNumberTarget");
            btnTarget = this.gameObject.GetComponent<Button>();
            btnTarget.onClick.AddListener(ClickBtnTarget);
            imgCooldownTarget = MiniDragonUtils.FindChildByName<Image>(this.gameObject, "ImgCooldownTarget");
        }
        void Update()
        {
            if(cooldownTartget)
            {
                // Progress grows by deltaTime divided by TargetObjectItemInfo[1], so the bar fills
                // after that many seconds; a value of 10 fills it in 10 s, at 0.1 per second.
                timeCooldownTarget += Time.deltaTime / Fishing2ApiConfig.Instance.gameData.TargetObjectItemInfo[1];
                if(timeCooldownTarget >= 1)
                {
                    cooldownTartget = false;
                    imgCooldownTarget.gameObject.SetActive(false);
                    if(isTurnTarget)
                    {
                        ObroTorCountTimeInGame._instance.HandleEndTurnTargetClient();
                        isTurnTarget = false;
                    }
                }
                imgCooldownTarget.fillAmount = timeCooldownTarget;
            }    
        } 
        private void ClickBtnTarget()
        {
            // No request is sent when no items are in stock.
            if (itemTargetAmount <= 0)
                return;
            SendRequestClickBtnTarget();
        }
        #region send event request
        private void SendRequestClickBtnTarget()
        {
            // Clicks are blocked during a cooldown or an active turn, and clicks less than 0.5 s
            // apart are ignored. lastTimeClick is stamped before sending, even when neither screen
            // matches.
            if(cooldownTartget == false && isTurnTarget == false)
            {
                if (Time.time < lastTimeClick + ItemUI.TIME_CLICK_TARGET)
                    return;
                lastTimeClick = Time.time;
                if(Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
                {
                    Dictionary<byte, object> data = new Dictionary<byte, object>();
                    // The item type travels under key 1.
                    data[1] = ITEM_TYPE.TARGET;
                    SendRequest.MST_Client_Request_Use_Target_Item(data);
                }
                else if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
                {
                    LogicOffline.Instance.ListenEventTarget();
                }
            }
        }
        #endregion

        #region method component
        public void UpdateNumberItemTarget(int itemAmount)
        {
            // References are looked up here in case this runs before Awake.
            if(numberItemTargetText == null)
            {
                CreateReference();
            }
            this.itemTargetAmount = itemAmount;
            numberItemTargetText.text = itemAmount.ToString();
        }

        public void ShowEffectNewItemTarget(GameObject itemTargetImg, int itemAmount)
        {
            if(numberItemTargetText == null)
            {
                CreateReference();
            }
            this.itemTargetAmount = itemAmount;
            numberItemTargetText.text = itemAmount.ToString();
            // With zero items, only the label changes.
            if(itemAmount == 0)
                return;
            itemTargetImg.SetActive(false);
            itemTargetImg.transform.localPosition = Vector3.zero;
            // progress is a field, so starting a new effect also resets the counter of any
            // ScaleItem that is still running.
            progress = 0;
            StartCoroutine(ScaleItem(itemTargetImg.gameObject));
            TweenManager.Instance.PlayTween(itemTargetImg.transform, TWEEN_TYPE.position, Vector3.zero, btnTarget.transform.position, TIME_EFFECT_NEW_ITEM, TIME_EFFECT_NEW_ITEM, false);
        }
        private IEnumerator ScaleItem(GameObject item)
        {
            item.SetActive(true);
            // progress runs from 0 to 2. The scale grows from 1 to 3 over 0.7 s and shrinks back
            // over the next 0.7 s, and then the item is hidden.
            while(progress < 2)
            {
                progress += Time.deltaTime / TIME_EFFECT_NEW_ITEM;
                if(progress < 1)
                {
                    item.transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(3f, 3f, 3f), progress);
                }
                else
                {
                    item.transform.localScale = Vector3.Lerp(new Vector3(3f, 3f, 3f), Vector3.one, progress - 1);
                }
                yield return null;
            }

            item.SetActive(false);
        }
        public void ShowEffectCooldownItemTarget()
        {
            // The count is decremented here, not in the click path.
            this.itemTargetAmount --;
            cooldownTartget = true;
            isTurnTarget = true;
            imgCooldownTarget.gameObject.SetActive(true);
            timeCooldownTarget = 0;
            numberItemTargetText.text = itemTargetAmount.ToString();
        }

        public void ChangeEndTargetTurn()
        {
            isTurnTarget = false;
        }
        #endregion
    }
}
