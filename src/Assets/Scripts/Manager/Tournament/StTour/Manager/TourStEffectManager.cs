/*
 * Drives the timed win celebrations of the tournament slot screen. Each Show_ coroutine waits,
 * plays a SoundManager clip and switches on an effect GameObject. Some also count a prize up in a
 * TextNumberHelper and vibrate, then after a fixed delay call the matching Hide_ method. The Hide_
 * methods are public so other code, such as TourStMenuManager.HideAllEffect, can hide a panel
 * directly. The Show_ methods are IEnumerators and only run when a caller passes them to
 * StartCoroutine.
 */
using System;
using System.Collections;
using Assets.Scripts.Manager.Tournament.ST_SamTruyen.Manager;
using DG.Tweening;
using Normelor.Slot.Olympia;
using SoundManager = Assets.Scripts.Manager.Tournament.ST_SamTruyen.Manager.SoundManager;
using UnityEngine;

namespace Assets.Scripts.Manager.Tournament.StTour.Manager
{
    public class TourStEffectManager : MonoBehaviour
    {
        public GameObject EffectBigWin;
        public GameObject EffectJackpot;
        public GameObject EffectBonus;
        public GameObject EffectFreeSpin;
        public GameObject EffectAccumulate;
        public GameObject EffectFlycoin;

        public TextNumberHelper TxtNormelorTrungLon;
        public TextNumberHelper TxtNormelorNoQuy;
        public UnityEngine.UI.Text TxtNormelorKhoBau;

        public AnimationControl TitanAnim;
        public AnimationControl AngleAnim;

        private static TourStEffectManager _instance;

        /// <summary>
        /// Falls back to FindObjectOfType when read before Awake has run, or after the stored
        /// object was destroyed, since Unity's == treats a destroyed object as null.
        /// </summary>
        public static TourStEffectManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<TourStEffectManager>();
                }

                return _instance;
            }
        }

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            else if (this != _instance)
            {
                // A later copy destroys its whole GameObject, not just this component, so the
                // first instance stays the only one.
                Destroy(gameObject);
            }
        }

        private void ActionVibrate()
        {
            // Vibrates if the saved preference is exactly "true" or if BtnVibrateOn is currently
            // visible, so either source alone is enough.
            if (TourStMenuManager.Instance.KeyVibrate == "true" || SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnVibrateOn.gameObject.activeSelf)
            {
                Handheld.Vibrate();
            }
        }
        /// <summary>
        /// Timeline from start: Titan plays "Action", 2 s later the sound and panel appear, 0.1 s
        /// after that the count-up and vibration start, and 5 s later Titan returns to "Idle" and
        /// the panel hides, about 7.1 s in all.
        /// </summary>
        public IEnumerator Show_Bigwin(long value)
        {
            TitanAnim.Play("Action");
            yield return new WaitForSeconds(2f);
            SoundManager.Instance.Sound_Bigwin.Play();
            EffectBigWin.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            SetPrizeValue(value, TxtNormelorTrungLon);           
            ActionVibrate();
            yield return new WaitForSeconds(5f);                  
            TitanAnim.Play("Idle");
            Hide_Bigwin();
        }

        public void Hide_Bigwin()
        {            
            TxtNormelorTrungLon.SetToNull();
            EffectBigWin.SetActive(false);
        }

        /// <summary>
        /// Follows the same 7.1 s timeline as Show_Bigwin, using the jackpot sound, the jackpot
        /// panel and TxtNormelorNoQuy.
        /// </summary>
        public IEnumerator Show_Jackpot(long value)
        {
            TitanAnim.Play("Action");
            yield return new WaitForSeconds(2f);
            SoundManager.Instance.Sound_Jackpot.Play();
            EffectJackpot.SetActive(true);

            yield return new WaitForSeconds(0.1f);
            SetPrizeValue(value, TxtNormelorNoQuy);           
            ActionVibrate();
            yield return new WaitForSeconds(5f);
            TitanAnim.Play("Idle");
            Hide_Jackpot();
        }

        public void Hide_Jackpot()
        {
            TxtNormelorNoQuy.SetToNull();
            EffectJackpot.SetActive(false);
        }

        /// <summary>
        /// Starts the counter animation from zero up to val and plays Sound_Tientang alongside it.
        /// </summary>
        private void SetPrizeValue(long val, TextNumberHelper txtObj)
        {
            txtObj.IncreaseFromZeroTo(val);
            SoundManager.Instance.Sound_Tientang.Play();
        }

        /// <summary>
        /// The banner shows for 3 s, then bonusGameView opens just before the banner is hidden, so
        /// the bonus game replaces it on screen.
        /// </summary>
        public IEnumerator Show_Bonus()
        {
            SoundManager.Instance.Sound_Bonus.Play();
            EffectBonus.SetActive(true);
            yield return new WaitForSeconds(3f);
            SlotManager<TourSamTruyenManager>.Instance.Views.bonusGameView.Show();
            Hide_Bonus();
        }

        public void Hide_Bonus()
        {
            EffectBonus.SetActive(false);
        }

        /// <summary>
        /// Reuses Sound_Bigwin; the banner is visible from 2 s to 5 s after start, with no
        /// vibration or prize text.
        /// </summary>
        public IEnumerator Show_Freespin()
        {
            yield return new WaitForSeconds(2f);
            SoundManager.Instance.Sound_Bigwin.Play();
            EffectFreeSpin.SetActive(true);
            yield return new WaitForSeconds(3f);
            Hide_Freespin();
        }

        public void Hide_Freespin()
        {
            EffectFreeSpin.SetActive(false);
        }

        /// <summary>
        /// Unlike the count-up effects, the prize is written at once as grouped digits through
        /// Utils.NumberGroup; the panel is visible from 2.5 s to 6.5 s.
        /// </summary>
        public IEnumerator Show_Accumulate(long prize)
        {
            yield return new WaitForSeconds(2.5f);
            SoundManager.Instance.Sound_Bigwin.Play();
            EffectAccumulate.SetActive(true);
            TxtNormelorKhoBau.text = Utils.NumberGroup(prize.ToString());
            ActionVibrate();
            yield return new WaitForSeconds(4f);
            Hide_Accumulate();
        }

        public void Hide_Accumulate()
        {
            TxtNormelorKhoBau.text = string.Empty;
            EffectAccumulate.SetActive(false);
        }

        /// <summary>
        /// Waits 3 s, plays the "WinAll" clip for 4 s, then stops AngleAnim.
        /// </summary>
        public IEnumerator PlayAngelAnim()
        {
            yield return new WaitForSeconds(3f);
            AngleAnim.Play("WinAll");
            yield return new WaitForSeconds(4f);
            AngleAnim.Stop();
        }

        /// <summary>
        /// Moves TxtPrizeValue to a fixed local position and counts it up from zero 0.5 s later.
        /// After 2 s more, DOTween slides it to (187, -310) over 0.5 s. TxtWin is then set to the
        /// player's TotalScore.
        /// </summary>
        public IEnumerator Show_Flycoin(long prize)
        {
            // Setting the start position on each call puts the text back where the previous run's
            // tween left it.
            SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtPrizeValue.transform.localPosition=new Vector3(4,-177,0);
			yield return new WaitForSeconds(0.5f);
            SoundManager.Instance.Sound_Play_Win.Play();
            SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtPrizeValue.IncreaseFromZeroTo(prize);
            SoundManager.Instance.Sound_Tientang.Play();
			yield return new WaitForSeconds(2f);
            SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtPrizeValue.transform.DOLocalMove(new Vector3(187, -310, 0), 0.5f);
			// This wait equals the tween's 0.5 s duration, so TxtWin changes when the prize text
			// reaches its target.
			yield return new WaitForSeconds(0.5f);
            SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtWin.text = Utils.NumberGroup(SlotManager<TourSamTruyenManager>.Instance.GamePlayer.TotalScore);
        }

        public void Hide_Flycoin()
        {
            EffectFlycoin.SetActive(false);
        }
    }
}
