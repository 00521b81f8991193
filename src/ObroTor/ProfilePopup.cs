/*
 * Drives the player profile popup: an info panel showing balances, nickname, VIP name and current
 * avatar, and an avatar grid for picking a new one. Awake finds every child reference and wires
 * the buttons, then builds one grid button per sprite that GameManager holds. Show resets to the
 * info panel and fills it from ObroTorMainPlayerInfo. Picking an avatar sends the choice through
 * the connector; only a success callback writes it into the player info and refreshes both this
 * popup and the lobby.
 */
namespace ObroTor
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Handle display popup profile
    /// </summary>
    public class ProfilePopup : BasePopup
    {
        /// <summary>
        /// Only one of these two panels is active at a time: ClickBtnInfo shows contentInfo and
        /// ClickBtnAvatar shows contentAvatar.
        /// </summary>
        private GameObject contentInfo;
        private GameObject contentAvatar;

        private Button closeBtn;

        private Button avatarBtn;
        private Text userNameText;
        private Text nameVipText;
        private Text gemValueText;
        private Text normelorValueText;
        private Button addNormelorBtn;
        private Button addGemBtn;
        private Button backBtn;

        private ScrollRect scrollView;
        private GridLayoutGroup gridAvatar;
        /// <summary>
        /// Template grid button; CreateAvatar turns it into avatar 0 and clones it for every other
        /// sprite.
        /// </summary>
        private Button avatarElement;

        /// <summary>
        /// Position in this list matches the sprite index in AvatarSprites.
        /// </summary>
        private List<Button> listAvatarBtn;

        /// <summary>
        /// The avatar chosen in the grid, held until the server replies; only UpdateAvatarSuccess
        /// copies it into the player info.
        /// </summary>
        private int selectAvatarId;
        public ProfilePopup()
        {
        }

        /// <summary>
        /// Looks up children by path under this popup and attaches listeners. It runs once, from
        /// Awake, so a second call would attach each listener twice.
        /// </summary>
        public void CreateReference()
        {
            this.contentInfo = this.transform.FindChild("ContentInfo").gameObject;
            this.contentAvatar = this.transform.FindChild("ContentAvatar").gameObject;

            this.userNameText = MiniDragonUtils.FindChildByName<Text>(this.gameObject, "ImgContentUserName/TextUserName");

            this.avatarBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "BtnAvatar");
            this.avatarBtn.onClick.AddListener(this.ClickBtnAvatar);

            this.closeBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "BtnClose");
            this.closeBtn.onClick.AddListener(this.CloseProfilePopup);

            this.nameVipText = MiniDragonUtils.FindChildByName<Text>(this.gameObject, "ContentInfo/TextVip");
            this.gemValueText = MiniDragonUtils.FindChildByName<Text>(this.gameObject, "ContentInfo/ImgContentGem/TextGem");
            this.normelorValueText = MiniDragonUtils.FindChildByName<Text>(this.gameObject, "ContentInfo/ImgContentNormelor/TextNormelor");

            this.addGemBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "ContentInfo/BtnAddGem");
            this.addGemBtn.onClick.AddListener(this.ClickBtnAddGem);

            this.addNormelorBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "ContentInfo/BtnAddNormelor");
            this.addNormelorBtn.onClick.AddListener(this.ClickBtnAddNormelor);

            this.backBtn = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "ContentAvatar/BtnBack");
            this.backBtn.onClick.AddListener(this.ClickBtnInfo);

            this.scrollView = MiniDragonUtils.FindChildByName<ScrollRect>(this.gameObject, "ContentAvatar/ScrollView");
            this.gridAvatar = MiniDragonUtils.FindChildByName<GridLayoutGroup>(this.gameObject, "ContentAvatar/ScrollView/Viewport/GridAvatar");
            this.avatarElement = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "ContentAvatar/ScrollView/Viewport/GridAvatar/BtnAvatar1");

        }

        // Use this for initialization
        private void Awake()
        {
            this.CreateReference();
            // Must come after CreateReference, because it clones avatarElement into gridAvatar.
            this.CreateAvatar();
        }

        public void Show()
        {
            this.OnShow();
            // Each Show opens on the info panel, even if the popup was last closed on the avatar
            // grid.
            this.ClickBtnInfo();

            this.ShowUserInfo();
        }

        private void ShowUserInfo()
        {
            this.gemValueText.text = AppUtils.formatMoney4(ObroTorMainPlayerInfo.Instance.InGameBalance);
            this.normelorValueText.text = AppUtils.formatMoney4(ObroTorMainPlayerInfo.Instance.OutGameBalance);

            this.userNameText.text = ObroTorMainPlayerInfo.Instance.NickName;
            this.nameVipText.text = ObroTorMainPlayerInfo.Instance.VipName.ToLower();

            // AvatarId is used directly as an index into AvatarSprites, so it must be between 0
            // and Count - 1.
            this.avatarBtn.GetComponent<Image>().sprite = BDontDestroySingleton<GameManager>.Instance.AvatarSprites[ObroTorMainPlayerInfo.Instance.AvatarId];
        }

        /// <summary>
        /// With 6 sprites, the template shows sprite 0 and five clones show sprites 1 to 5, each
        /// calling ClickAvatarElement with its own index.
        /// </summary>
        private void CreateAvatar()
        {
            this.listAvatarBtn = new List<Button>();

            this.listAvatarBtn.Add(this.avatarElement);
            this.avatarElement.transform.GetChild(0).GetComponent<Image>().sprite = BDontDestroySingleton<GameManager>.Instance.AvatarSprites[0];

            for (int i = 1; i < BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count; i ++)
            {
                Button avatarBtnClone = GameObject.Instantiate<Button>(this.avatarElement);
                avatarBtnClone.transform.SetParent(this.gridAvatar.transform);
                // SetParent keeps world scale by default, so local scale is reset to match the
                // template under the grid.
                avatarBtnClone.transform.localScale = Vector3.one;
                avatarBtnClone.transform.GetChild(0).GetComponent<Image>().sprite = BDontDestroySingleton<GameManager>.Instance.AvatarSprites[i];

                this.listAvatarBtn.Add(avatarBtnClone);
                // A for loop shares one variable across iterations. This copy gives each lambda
                // its own index; without it every clone would report the final value of i.
                int index = i;
                avatarBtnClone.onClick.AddListener(() =>
                {
                    this.ClickAvatarElement(index);
                });
            }

            this.avatarElement.onClick.AddListener(() =>
            {
                this.ClickAvatarElement(0);
            });
        }

        private void ClickBtnAddGem()
        {
            // The profile popup closes before the shop opens on the gem tab; the normelor button
            // does the same for its own tab.
            this.CloseProfilePopup();
            Singleton<UIManager>.Instance.PopupPanel.ShowShopPopup(SHOP_STATE.CHANGE_GEM);
        }

        private void ClickBtnAddNormelor()
        {
            this.CloseProfilePopup();
            Singleton<UIManager>.Instance.PopupPanel.ShowShopPopup(SHOP_STATE.CHANGE_NORMELOR);
        }

        private void ClickBtnAvatar()
        {
            this.contentInfo.SetActive(false);
            this.contentAvatar.SetActive(true);

            // In a ScrollRect, 1 is the top, so the grid always opens scrolled to the first
            // avatars.
            this.scrollView.verticalNormalizedPosition = 1;
        }

        private void ClickBtnInfo()
        {
            this.contentInfo.SetActive(true);
            this.contentAvatar.SetActive(false);
        }

        private void ClickAvatarElement(int index)
        {
            this.selectAvatarId = index;
            // The index is sent as a string. The stored selection is what a success callback later
            // applies.
            BDontDestroySingleton<GameManager>.Instance.Connector.UpdateAvatar(index.ToString(), this.UpdateAvatarSuccess, this.UpdateAvatarFail);
        }

        private void UpdateAvatarSuccess()
        {
            // Player info changes only after the server confirms; on failure the stored id and the
            // shown sprite stay as they were.
            ObroTorMainPlayerInfo.Instance.AvatarId = this.selectAvatarId;
            this.avatarBtn.GetComponent<Image>().sprite = BDontDestroySingleton<GameManager>.Instance.AvatarSprites[ObroTorMainPlayerInfo.Instance.AvatarId];
            // The lobby keeps its own avatar display, so it must be told to redraw after the
            // change.
            Singleton<UIManager>.Instance.LobbyPanel.UpdateAvatar();
        }

        private void UpdateAvatarFail(string error)
        {
            // A failed update is only logged; the player sees no message and the grid stays open.
            Debug.Log(error);
        }

        private void CloseProfilePopup()
        {
            Singleton<UIManager>.Instance.PopupPanel.HideProfilePopup();
        }
    }
}
