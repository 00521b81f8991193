/*
 * Top-bar view that shows the player's gem and Normelor balances, formatted by
 * AppUtils.formatMoney4. Each time it is enabled, it refreshes both labels from MainPlayerInfo and
 * subscribes to GameManager.OnGetAccountInfo. It unsubscribes on disable, so a hidden bar receives
 * no callbacks. The static instance points at whichever bar woke last.
 */
using UnityEngine;
using UnityEngine.UI;


namespace CytaLor
{
    public class ElementTopLabel : MonoBehaviour
    {
        public Text lbGem;
        public Text lbNormelor;
        public GameObject backBtn;
        public Image iconNormelorImg;
        public Sprite[] sprite;

        public static ElementTopLabel instance = null;

        private void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            SetNormelor(MainPlayerInfo._instance.GetNormelor());
            SetGem(MainPlayerInfo._instance.gem);
            GameManager.OnGetAccountInfo += OnGetAccountInfo;
        }

        void OnDisable()
        {
            GameManager.OnGetAccountInfo -= OnGetAccountInfo;
        }

        void Start()
        {
            iconNormelorImg.sprite = sprite[0];
            iconNormelorImg.SetNativeSize();
            if (Constant.instance != null)
            {
                Constant.instance.Init();
            }

            // Scales by Constant.scaleX only when the canvas height is within 1% of
            // Config.TARGET_HEIGHT, that is, when the ratio is between 0.99 and 1.01. Otherwise
            // the scale is left as it is.
            float heightRatio = Constant.canvasHeight / Config.TARGET_HEIGHT;
            if (heightRatio >= 0.99 && heightRatio <= 1.01)
                transform.localScale = Vector3.one * Constant.scaleX;
        }

        public void SetGem(long gemBalance)
        {
            lbGem.text = AppUtils.formatMoney4(gemBalance);
        }

        public void SetNormelor(long normelorBalance)
        {
            lbNormelor.text = AppUtils.formatMoney4(normelorBalance);
        }

        /// <summary>
        /// Passes the fetched Normelor balance to MainPlayerInfo. The label is not written here.
        /// </summary>
        private void OnGetAccountInfo()
        {
            MainPlayerInfo._instance.SetNormelor(GameManager.Instance.AccountInfo.NormelorBalance, true);
        }
    }
}
