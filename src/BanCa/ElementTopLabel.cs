/*
 * Keeps the top bar's gem and Normelor labels current. On each enable it reads both balances from
 * MainPlayerInfo and subscribes to GameManager's account-info event, and it unsubscribes on
 * disable. When new account info arrives, the handler passes the Normelor balance to
 * MainPlayerInfo instead of writing the label. Start sets the default icon and, on canvases near
 * the target height, applies Constant.scaleX.
 */
using UnityEngine;
using UnityEngine.UI;
using BanCa.SKXoc;
using Spine.Unity.Examples;
using Int = System.Int32;
using Time = UnityEngine.Time;
using STATE_NETWORK = NetworkIndicatorController.STATE_NETWORK;

namespace BanCa
{
    /// <summary>
    /// Top bar with gem and Normelor balances; the static instance is the latest one to wake.
    /// </summary>
    public class ElementTopLabel : MonoBehaviour
    {
        public Text lbGem;
        public Text lbNormelor;
        public GameObject backBtn;
        public static ElementTopLabel instance;
        public Image iconNormelorImg;
        public Sprite[] sprite;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            SetNormelor(MainPlayerInfo._instance.GetNormelor());
            SetGem(MainPlayerInfo._instance.gem);
            // Paired with the removal in OnDisable, so repeated enables leave only one handler.
            GameManager.OnGetAccountInfo += OnGetAccountInfo;
        }

        void OnDisable()
        {
            GameManager.OnGetAccountInfo -= OnGetAccountInfo;
        }

        void Start()
        {
            // The icon always starts from the first sprite in the array.
            iconNormelorImg.sprite = sprite[0];
            iconNormelorImg.SetNativeSize();
            if (Constant.instance != null)
            {
                Constant.instance.Init();
            }

            // Scales only when the canvas height is within 1% of Config.TARGET_HEIGHT. For
            // example, a height equal to the target gives 1.0, and the bar is scaled by scaleX.
            float prop = (Constant.canvasHeight / Config.TARGET_HEIGHT);
            if (prop >= 0.99 && prop <= 1.01)
            {
                transform.localScale = Vector3.one * Constant.scaleX;
            }
        }

        public void SetGem(long gemBalance)
        {
            lbGem.text = AppUtils.formatMoney4(gemBalance);
        }

        public void SetNormelor(long normelorBalance)
        {
            lbNormelor.text = AppUtils.formatMoney4(normelorBalance);
        }

        private void OnGetAccountInfo()
        {
            // Pushes the fetched Normelor balance into MainPlayerInfo rather than the label
            // directly.
            MainPlayerInfo._instance.SetNormelor(GameManager.Instance.AccountInfo.NormelorBalance, true);
        }
    }
}
