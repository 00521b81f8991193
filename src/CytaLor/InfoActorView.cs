/*
 * A per-seat player panel. It shows name, avatar, balance, VIP badge, cost per shot and a progress
 * bar, and it forwards gun add/subtract and treasure clicks. Start binds the add and subtract
 * buttons either to the online InGameControl or to the OfflineInGameControl, depending on the
 * current screen. High-score displays are handed to the HightScoreView.
 */
namespace CytaLor
{
    using UnityEngine;
    using UnityEngine.UI;

    public class InfoActorView : MonoBehaviour
    {

        public Text moneyShootLabel;
        public Text moneyPlayerLabel;
        public Text namePlayerLabel;
        public Image avatar;
        public Image progress;
        public int sittingId;
        public GameObject progressContent;
        public HightScoreView hightScoreView;

        public GameObject iconVip;
        public Text vip;

        public Button btnAdd;
        public Button btnSub;
        public GameObject me;

        public Button btnOpenTreasure;

        void Start()
        {
            // When Config.isBuildBoot is set, binding is skipped entirely and the buttons get no
            // listeners.
            if (!Config.isBuildBoot)
            {
                if (ScreenManager.getInst().GetCurrentScreenCode() != SCREEN_CODE.OFFLINE)
                {
                    if (btnAdd != null)
                    {
                        // The controller is looked up at click time, so each click uses whatever
                        // InGameControl the in-game panel holds then. The add button passes true
                        // and the subtract button passes false.
                        btnAdd.onClick.AddListener(delegate
                        {
                            ScreenManager.getInst().inGamePanel.transform.GetComponent<InGameControl>().ChangeGunButtonClick(true);
                        });
                    }
                    if (btnSub != null)
                    {
                        btnSub.onClick.AddListener(delegate
                        {
                            ScreenManager.getInst().inGamePanel.transform.GetComponent<InGameControl>().ChangeGunButtonClick(false);
                        });
                    }
                }
                else
                {
                    // On the offline screen the same buttons drive OfflineInGameControl instead.
                    if (btnAdd != null)
                    {
                        btnAdd.onClick.AddListener(delegate
                        {
                            ScreenManager.getInst().offGamePanel.transform.GetComponent<OfflineInGameControl>().ChangeGunButtonClickOff(true);
                        });
                    }
                    if (btnSub != null)
                    {
                        btnSub.onClick.AddListener(delegate
                        {
                            ScreenManager.getInst().offGamePanel.transform.GetComponent<OfflineInGameControl>().ChangeGunButtonClickOff(false);
                        });
                    }
                }
            }
        }

        public void SetVip(int id)
        {
            // VIP id 4 and above shows the icon. The label text is set for every id.
            if(id >= 4)
            {
                iconVip.SetActive(true);
            }
            else
            {
                iconVip.SetActive(false);
            }
            vip.text = AppUtils.GetVipName(id);
        }

        public void ShowHideHightScore(long value)
        {
            hightScoreView.OnShowHideScore(value);
        }

        public void ShowHightScoreJackpot(long value)
        {
            hightScoreView.OnShowHideScoreJackpot(value);
        }

        /// <summary>
        /// Toggles both gun buttons and the "me" marker together, skipping any that are not
        /// assigned.
        /// </summary>
        public void TurnOnOffButtonChangeGun(bool isActive)
        {
            if (btnAdd != null)
            {
                btnAdd.gameObject.SetActive(isActive);
            }
            if (btnSub != null)
            {
                btnSub.gameObject.SetActive(isActive);
            }
            if (me != null)
            {
                me.gameObject.SetActive(isActive);
            }
        }

        /// <summary>
        /// Matches gunId against the configured gun ids rather than fixed numbers, then scales the
        /// price by the room's multiBaseMoney. For example, a configured price of 1500 with a
        /// multiplier of 10 shows 15000 before formatting. An id that matches none of them shows 0.
        /// </summary>
        public void UpdateMoneyPerShot(int gunId)
        {
            long price = 0;
            if (gunId == Config.GetInstance().configSetting.gun_id_1)
            {
                price = Config.GetInstance().configSetting.gun_id_1_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_2)
            {
                price = Config.GetInstance().configSetting.gun_id_2_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_3)
            {
                price = Config.GetInstance().configSetting.gun_id_3_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_4)
            {
                price = Config.GetInstance().configSetting.gun_id_4_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_5)
            {
                price = Config.GetInstance().configSetting.gun_id_5_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_6)
            {
                price = Config.GetInstance().configSetting.gun_id_6_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_7)
            {
                price = Config.GetInstance().configSetting.gun_id_7_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_special)
            {
                price = Config.GetInstance().configSetting.gun_id_special_money;
            }
            moneyShootLabel.text = AppUtils.formatMoneyInfo(price * GameLogic.instance.roomProperty.multiBaseMoney);
        }

        /// <summary>
        /// Offline prices are fixed here, from 500 for gun 1 up to 10000 for gun 7, with gun 8 and
        /// any unknown id at 0. No room multiplier is applied.
        /// </summary>
        public void UpdateMoneyPerShotOffline(int gunId)
        {
            long price = 0;
            if (gunId == 1)
            {
                price = 500;
            }
            else if (gunId == 2)
            {
                price = 1000;
            }
            else if (gunId == 3)
            {
                price = 1500;
            }
            else if (gunId == 4)
            {
                price = 2500;
            }
            else if (gunId == 5)
            {
                price = 5000;
            }
            else if (gunId == 6)
            {
                price = 7500;
            }
            else if (gunId == 7)
            {
                price = 10000;
            }
            else if (gunId == 8)
            {
                price = 0;
            }
            moneyShootLabel.text = AppUtils.formatMoneyInfo(price);
        }

        public void UpdateMoneyPlayer(long money)
        {
            if (money < 0)
            {
                money = 0;
            }
            moneyPlayerLabel.text = AppUtils.formatMoney4(money);
        }

        public void UpdateNamePlayer(string name)
        {
            namePlayerLabel.text = name;
        }

        public void SetAvatar(int id)
        {
            // Ids beyond the sprite list fall back to sprite 0. For example, with 10 sprites, id
            // 10 gives Count 10 < 11 and so uses index 0.
            avatar.sprite = GameManager.Instance.AvatarSprites.Count < id + 1 ? GameManager.Instance.AvatarSprites[0] : GameManager.Instance.AvatarSprites[id];
        }

        public void UpdateProgress(float value)
        {
            // Image clamps fillAmount to the range 0 to 1, so out-of-range values show as empty or
            // full.
            progress.fillAmount = value;
        }

        public void ClickOpenTreasure()
        {
            // Does nothing when the mini-game function is disabled. Otherwise it asks for
            // confirmation and sends the treasure request only on accept; there is no cancel
            // action.
            if (!AppUtils.CheckFunction(FUNCTION_NAME.MINI_GAME))
            {
                return;
            }
            ScreenManager.getInst().ShowConfirmPopup("OPEN_TREASURE",delegate
            {
                GameLogic.instance.inGameUI.SendRequestOpenTreasure();
            }, null, "BUTTON_ACCEPT");
        }
    }
}
