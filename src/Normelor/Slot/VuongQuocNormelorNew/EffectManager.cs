using Normelor.Slot.VuongQuocNormelor;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew
{
    public class EffectManager : BSingleton<EffectManager>
    {
        public GameObject EffectBigwin;
        public GameObject EffectJackpot;
        public GameObject EffectBonus;
        public GameObject EffectFreeSpin;
        public GameObject Tien_bay;

        public Text TxtNoQuyPrizeValue;
        public Text TxtJackpotCount;
        public Text TxtTrungLonPrizeValue;
        public Text TxtBonusMultiplier;
        public Text TxtFreeCountStart;

        void ActionVibrate()
        {
            if (PlayerPrefs.GetString("PlayerVibrateVQR") == "true")
            {
#if UNITY_ANDROID || UNITY_IPHONE
                Handheld.Vibrate();
#else
                Debug.LogWarning("Implement on Real Device");
#endif
            }
        }
        public IEnumerator ShowEffectBigwin(long prize)
        {
            TxtTrungLonPrizeValue.text = Utils.NumberGroup(prize);
            EffectBigwin.SetActive(true);
            ActionVibrate();
            yield return new WaitForSeconds(2);
            if (SlotManager<VQRNewManager>.Instance.gameObject.activeInHierarchy && MenuManager.IsPlayReal)
            {
                if (SlotManager<VQRNewManager>.Instance.View.IsBigwinX8000)
                    StartCoroutine(GameManager.Instance.SharePhotoOnFaceBook(3, prize));
                else if (prize >= 500 * MenuManager.Instance.BetValue)
                    StartCoroutine(GameManager.Instance.SharePhotoOnFaceBook(2, prize));
            }
            yield return new WaitForSeconds(3);
            HideEffectBigwin();
        }
        public void HideEffectBigwin()
        {
            TxtTrungLonPrizeValue.text = string.Empty;
            EffectBigwin.SetActive(false);
        }
        public IEnumerator ShowEffectJackpot(long prize)
        {
            TxtNoQuyPrizeValue.text = Utils.NumberGroup(prize);
            EffectJackpot.SetActive(true);
            TxtJackpotCount.text = SlotManager<VQRNewManager>.Instance.View.CountJackpot.ToString();
            ActionVibrate();
            yield return new WaitForSeconds(3);
            if (SlotManager<VQRNewManager>.Instance.gameObject.activeInHierarchy && MenuManager.IsPlayReal)
                StartCoroutine(GameManager.Instance.SharePhotoOnFaceBook(1, prize));
            yield return new WaitForSeconds(3);
            HideEffectJackpot();
        }

        public void HideEffectJackpot()
        {
            TxtNoQuyPrizeValue.text = string.Empty;
            EffectJackpot.SetActive(false);
        }
        public IEnumerator ShowEffectBonus(int multiplier)
        {
            EffectBonus.SetActive(true);
            TxtBonusMultiplier.text = "X" + multiplier;
            yield return new WaitForSeconds(3);
            SlotManager<VQRNewManager>.Instance.View.ViewBonus.Show();
            HideEffectBonus();
        }
        public void HideEffectBonus()
        {
            TxtBonusMultiplier.text = string.Empty;
            EffectBonus.SetActive(false);
        }
        public IEnumerator ShowEffectFree()
        {
            EffectFreeSpin.SetActive(true);
            ActionVibrate();
            TxtFreeCountStart.text = SlotManager<VQRNewManager>.Instance.View.FreeSpinCount.ToString();
            yield return new WaitForSeconds(2.5f);
            HideEffectFree();
        }
        public void HideEffectFree()
        {
            EffectFreeSpin.SetActive(false);
        }
        public IEnumerator Show_Tienbay(long prize)
        {
            yield return new WaitForSeconds(1);
            SoundManager.Instance.Sound_Spin_Win.Play();
            Tien_bay.SetActive(true);
            SlotManager<VQRNewManager>.Instance.Container.PrizeBg.SetActive(true);
            SlotManager<VQRNewManager>.Instance.Container.TxtPrizeValue.SetTo(prize);
            SlotManager<VQRNewManager>.Instance.Container.TxtWin.text = Utils.NumberGroup(prize.ToString());
            yield return new WaitForSeconds(1.5f);
            Hide_Tienbay();
        }
        public void Hide_Tienbay()
        {
            SlotManager<VQRNewManager>.Instance.Container.PrizeBg.SetActive(false);
            SlotManager<VQRNewManager>.Instance.Container.TxtPrizeValue.SetToNull();
            Tien_bay.SetActive(false);
        }

    }
}
