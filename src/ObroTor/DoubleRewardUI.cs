/*
 * Drives the double-reward widget: a countdown while a double fish exists, an energy bar filled
 * from a configured list of thresholds, and the button flow that requests the doubled reward and
 * places the bet. SetActiveShining opens a gate that SendEventShowListX2 checks before asking for
 * the popup, and the popup then calls SendRequestBet back with the chosen value. Both requests go
 * to the server on the in-game screen or to LogicOffline on the offline screen, and send nothing
 * on any other screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ObroTor;

namespace ObroTor
{
    public class DoubleRewardUI : MonoBehaviour {
        private Button btnX2;
        private Image shiningImageBox;
        private Image imgEnergy;
        public Text textMoney;
        private Text textTime;
        private float timeLiveDoubleFish;
        private bool isExistDoubleFish;
        private bool isConditionSendShowPopup = false;
        void Awake()
        {
            CreateReference ();
            // The money readout is visible only under the alpha config.
            if(BDontDestroySingleton<GameManager>.Instance.IsUseAlphaConfig)
            {
                textMoney.gameObject.SetActive(true);
            }
            else
            {
                textMoney.gameObject.SetActive(false);
            }
        }
        void Update()
        {
            if(isExistDoubleFish)
            {
                // Counts whole seconds down. The label shows the truncated number, so 3.7 shows 3,
                // and the countdown stops once it reaches zero.
                timeLiveDoubleFish -= Time.deltaTime;
                UpdateText();
                if(timeLiveDoubleFish <= 0)
                {
                    isExistDoubleFish = false;
                }
            }
        }
        private void UpdateText()
        {
            textTime.text = ((int)timeLiveDoubleFish).ToString ();
        }
        private void CreateReference()
        {
            btnX2 = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "BtnX2");
            shiningImageBox = MiniDragonUtils.FindChildByName<Image>(this.gameObject, "EffectLightX2MiniGame");
            imgEnergy = MiniDragonUtils.FindChildByName<Image>(this.gameObject, "ImgEnergy");
            textTime = MiniDragonUtils.FindChildByName<Text> (this.gameObject, "ImgTimeBox/TimeText");
        }

        public Transform GetTransBtn()
        {
            return this.btnX2.transform;
        }
        //show popup double reward
        public void ShowDoubleBetPopup(long[] rewardValues, bool[] checkValue)
        {
            Singleton<UIManager>.Instance.PopupPanel.ShowDoubleRewardPopup(rewardValues, checkValue, SendRequestBet);
        }

        public void SetActiveShining(bool isActive)
        {
            // The references may be missing if this is called before Awake has run.
            if (shiningImageBox == null)
            {
                CreateReference();
            }
            shiningImageBox.gameObject.SetActive(isActive);
            // Also arms or disarms SendEventShowListX2.
            this.isConditionSendShowPopup = isActive;
        }
        public void SetShowDoubleFishUI(bool isExistDoubleFish, int time = 0)
        {
            // time is in seconds. Hiding the widget also turns off the shine, which disarms the
            // popup request.
            this.gameObject.SetActive(isExistDoubleFish);
            this.isExistDoubleFish = isExistDoubleFish;
            if(isExistDoubleFish)
            {
                timeLiveDoubleFish = time ;
            }
            else
            {
                SetActiveShining(false);
            }
        }
        public void UpdateValueEnergy(float value)
        {
            // value is a fraction of the largest threshold, the last entry in
            // ListDoubleFishAmount.
            int maxStep = Fishing2ApiConfig.Instance.gameData.ListDoubleFishAmount.Length;
            textMoney.text = (value *Fishing2ApiConfig.Instance.gameData.ListDoubleFishAmount[maxStep-1]).ToString();

            float val = value * Fishing2ApiConfig.Instance.gameData.ListDoubleFishAmount[maxStep-1];
            // The loop counts thresholds strictly below val, assuming ascending order, and the
            // fill gives each band an equal 1/maxStep share with linear progress inside it.
            // Example with thresholds 100, 200, 400, 800 and value 0.375: val is 300 and index is
            // 1, so the fill is 2/4 plus (300-200)/(400-200)/4, which is 0.625. Below the first
            // threshold, val 50 gives 50/100/4 = 0.125.
            int index = -1;
            float accuracy = 0;
            for(int i = 0; i < Fishing2ApiConfig.Instance.gameData.ListDoubleFishAmount.Length; i++)
            {
                if(val > Fishing2ApiConfig.Instance.gameData.ListDoubleFishAmount[i]){
                    index ++;
                }
                else{
                    break;
                }
            }

            if(index >= 0)
            {
                val -= Fishing2ApiConfig.Instance.gameData.ListDoubleFishAmount[index];
                accuracy += ((1f / Fishing2ApiConfig.Instance.gameData.ListDoubleFishAmount.Length)*(index+1));
                // When val exceeds every threshold, accuracy is already 1, which also keeps
                // index+1 inside the array.
                if(accuracy < 1f)
                {
                    accuracy += (val / ((Fishing2ApiConfig.Instance.gameData.ListDoubleFishAmount[index+1] - Fishing2ApiConfig.Instance.gameData.ListDoubleFishAmount[index])) / maxStep);
                }
            }
            else
            {
                accuracy += (val/Fishing2ApiConfig.Instance.gameData.ListDoubleFishAmount[0]/maxStep);
            }
            if(imgEnergy == null)
            {
                CreateReference();
            }
            imgEnergy.fillAmount = accuracy;
        }	
        public void SendEventShowListX2()
        {
            if (this.isConditionSendShowPopup == false)
            {
                return;
            }
            // The loading indicator is shown before the screen check, whichever screen is current.
            Singleton<UIManager>.Instance.PopupPanel.ShowLoading();
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                Dictionary<byte, object> data = new Dictionary<byte, object>();
                SendRequest.MST_Client_Request_Double_Money_Popup(data);
            }
            else if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
            {
                LogicOffline.Instance.ListenEventClickButtonX2();
            }
        }
        public void SendRequestBet(long value)
        {
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                Dictionary<byte, object> data = new Dictionary<byte, object>();
                // The bet value travels under key 1.
                data[1] = value;
                SendRequest.MST_Client_Request_Double_Money(data);
            }
            else if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
            {
                LogicOffline.Instance.ListenBetDouble(value);
            }
        }
    }
}
