/*
 * Drives a card-table background: it swaps the background sprite between two assets by a VIP flag,
 * fills up to four info text rows, and plays named Animator states. Every animation method calls
 * Stop and then Play with normalized time 0, so a state restarts from its first frame even if it
 * is already running. Start wires both model buttons to the click animation, and disabling the
 * object stops playback.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.CommonCardGame
{
    public class CardGameBackgroundManager : BSingleton<CardGameBackgroundManager>
    {
        public Animator AnimatorController;
        [SerializeField] public Sprite BgVipSprite;
        [SerializeField] public Sprite BgNormalSprite;
        public Image ImgBackGround;
        public Button BtnClickModel1;
        public Button BtnClickModel2;
        public Text TxtInfo1;
        public Text TxtInfo2;
        public Text TxtInfo3;
        public Text TxtInfo4;

        private void Start()
        {
            BtnClickModel1.onClick.AddListener(OnClickModel);
            BtnClickModel2.onClick.AddListener(OnClickModel);
        }

        void OnDisable()
        {
            Stop();
        }

        public void SetBackGround(bool isVip)
        {
            ImgBackGround.sprite = isVip ? BgVipSprite : BgNormalSprite;
        }

        /// <summary>
        /// Null or empty arguments leave that row's previous text unchanged, so a row cannot be
        /// blanked through this method. To update only the third row, pass empty strings for the
        /// first two.
        /// </summary>
        public void MappingRoomInfo(string row1="",string row2="", string row3="", string row4 = "")
        {
            if (!string.IsNullOrEmpty(row1))
            {
                TxtInfo1.text = row1;
            }
            if (!string.IsNullOrEmpty(row2))
            {
                TxtInfo2.text = row2;
            }
            if (!string.IsNullOrEmpty(row3))
            {
                TxtInfo3.text = row3;
            }
            if (!string.IsNullOrEmpty(row4))
            {
                TxtInfo4.text = row4;
            }

        }


        public void OnClickModel()
        {
            Stop();
            // Layer -1 lets Animator pick the first state with this name in any layer. Normalized
            // time 0 restarts the clip on repeated clicks instead of letting it continue.
            AnimatorController.Play("Model_Click", -1, 0);
        }

        public void OnIdle()
        {
            Stop();
            AnimatorController.Play("Model_Idle", -1, 0);
        }

        public void OnSlpitCardPhare1()
        {
            Stop();
            AnimatorController.Play("SplitCard_Pharse1", -1, 0);
        }

        public void OnSlpitCardPhare2()
        {
            Stop();
            AnimatorController.Play("SplitCard_Pharse2", -1, 0);
        }

        public void OnInvite()
        {
            Stop();
            AnimatorController.Play("Model_Invite", -1, 0);
        }

        public void Stop()
        {
            AnimatorController.StopPlayback();
        }

    }
}
