/*
 * Displays the player's profile and lets them pick an avatar. OnShow fills the gem, currency, name
 * and VIP labels from MainPlayerInfo, returns to the profile view and requests today's kill
 * counts. The callbacks parse that reply into FishToday and write it into the kill-count labels.
 * ChangeAvatar sends the chosen id to the server, and the avatar is applied locally only when the
 * server reports success. ClickChangeAvatar and ClickBack swap between the profile view and the
 * avatar view.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class ProfilePopup : BasePopup
    {
        public Text lbGem;
        public Text lbNormelor;
        public Text lbName;
        public Text lbVip;
        public List<Text> listKillFish;
        public Text lbId;
        public Image[] avatars;

        public GameObject btnBack;
        public GameObject profileContent;
        public GameObject avatarContent;
        public GameObject iconVip;

        public Image iconNormelorImg;

        public Sprite[] sprite;
        private int selectAvatarId;

        private void Awake()
        {
            iconNormelorImg.sprite = sprite[0];
            iconNormelorImg.SetNativeSize();

            // Copies the GameManager avatar sprites in order, so avatars needs at least as many
            // slots as there are sprites.
            for (int i = 0; i < BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count; i++)
            {
                avatars[i].sprite = BDontDestroySingleton<GameManager>
                    .Instance.AvatarSprites[i];
            }
        }

        public override void OnShow()
        {
            base.OnShow();
            // The VIP icon is shown from VIP level 4 upward.
            if (MainPlayerInfo._instance.levelVip >= 4)
            {
                iconVip.SetActive(true);
            }
            else
            {
                iconVip.SetActive(false);
            }

            lbGem.text = AppUtils.formatMoney4(MainPlayerInfo._instance.gem);
            lbNormelor.text = AppUtils.formatMoney4(MainPlayerInfo._instance.GetNormelor());
            lbName.text = AppUtils.formatUsername(MainPlayerInfo._instance.nickname, 10);
            lbVip.text = AppUtils.GetVipName(MainPlayerInfo._instance.levelVip);

            // The numeric player id is shown only when Config.isShowDebug is set.
            if (Config.isShowDebug)
            {
                lbId.text = "ID:" + MainPlayerInfo._instance.id.ToString();
                lbId.gameObject.SetActive(true);
            }
            else
            {
                lbId.gameObject.SetActive(false);
            }

            // Each showing starts on the profile view, with the back button hidden.
            btnBack.SetActive(false);
            profileContent.SetActive(true);
            avatarContent.SetActive(false);

            BDontDestroySingleton<GameManager>.Instance.Connector.GetListKillFish(CallBackGetListFishKill);
        }

        public void CallBackGetListFishKillWebGl(string content)
        {
            ScreenManager.getInst().HiddenLoadingScreen();
            var responses = JsonConvert.DeserializeObject<FishToday>(content);
            UpdateListKillFish(responses.fishStore);
        }

        private void CallBackGetListFishKill(ResponseData responseData)
        {
            ScreenManager.getInst().HiddenLoadingScreen();
            if (!AppUtils.CheckErrorFromServerAPI(responseData)) return;
            var responses = JsonConvert.DeserializeObject<FishToday>(responseData.data);
            UpdateListKillFish(responses.fishStore);
        }

        /// <summary>
        /// Every label is set to "0" first, so fish missing from fishStore show zero rather than an
        /// old count.
        /// </summary>
        public void UpdateListKillFish(Dictionary<int, int> fishStore)
        {
            for (int i = 0; i < listKillFish.Count; i++)
            {
                listKillFish[i].text = "0";
            }
            foreach (KeyValuePair<int, int> entry in fishStore)
            {
                // Keys are 1-based, so key 1 fills listKillFish[0]; keys above the label count are
                // skipped, so with 5 labels key 6 is ignored.
                if(entry.Key<= listKillFish.Count)
                {
                    listKillFish[entry.Key - 1].text = entry.Value.ToString();
                }
                
            }
        }

        public void ChangeAvatar(int id)
        {
            // The id is held until the server replies, so a second ChangeAvatar before then
            // changes which id the success callback applies.
            selectAvatarId = id;
            BDontDestroySingleton<GameManager>.Instance.Connector.UpdateAvatar(
                id.ToString(), UpdateAvatarSuccess, UpdateAvatarFail);
        }

        private void UpdateAvatarSuccess()
        {
            MainPlayerInfo._instance.SetAvatar(selectAvatarId);
        }

        private void UpdateAvatarFail(string error)
        {

        }   			

        public void ClickChangeAvatar()
        {
            // The avatar view opens only when CheckFunction allows CHANGE_AVATA.
            if(!AppUtils.CheckFunction(FUNCTION_NAME.CHANGE_AVATA)) return;

            profileContent.SetActive(false);
            avatarContent.SetActive(true);
            btnBack.SetActive(true);
        }

        public void ClickBack()
        {
            profileContent.SetActive(true);
            avatarContent.SetActive(false);
            btnBack.SetActive(false);
        }

        public void Hide()
        {
            ScreenManager.getInst().HideProfilePopup();
        }
    }
}
