/*
 * Gathers Olympia's small managers. When the reels finish, SpinManager hands control to the view's
 * OnSpinDone. The trial manager turns a stored JSON result into a GamePlayer and feeds it to the
 * same ResultSpin the server's push uses. The effect coroutines each call ShowFor with their own
 * object, text and duration. The statistics panel delegates page loading to MenuManager, and
 * CountDownTimer shows a mm:ss countdown that restarts each time it is enabled.
 */
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.Olympia
{
    /// <summary>The reels of Olympia.</summary>
    public class SpinManager : SlotReels<SpinManager>
    {
        protected override void OnSpinDone()
        {
            // The reels only report that they are done; the view decides what to show next.
            SlotManager<OlympiaManager>.Instance.View.OnSpinDone();
        }
    }

    /// <summary>Olympia's 25 pay lines.</summary>
    public class OLPDrawLine : SlotDrawLine<OLPDrawLine>
    {
    }

    /// <summary>Olympia's trial play: stored results shown as if the server had sent them.</summary>
    public class OlympiaTrialManager : SlotTrial<OlympiaTrialManager>
    {
        protected override void ShowResult(string json)
        {
            // Because the trial result goes through ResultSpin, trial play follows exactly the
            // live path from the reels to the win display.
            SlotManager<OlympiaManager>.Instance.View.ResultSpin(JsonConvert.DeserializeObject<GamePlayer>(json));
        }
    }

    /// <summary>Olympia's sounds.</summary>
    public class SoundManager : SlotSound<SoundManager>
    {
        public AudioSource Sound_Play_StartSpin;
        public AudioSource Sound_Play_Lose;
        public AudioSource Sound_Button_Bet;
        public AudioSource Sound_Button_Line;
        public AudioSource Sound_Bonus_Hit;
        public AudioSource Sound_Bonus_StartMini1;
        public AudioSource Sound_Bonus_StartMini2;
        public AudioSource Sound_Bonus_ClickItemMini2;
        public AudioSource Sound_Tichluy;
    }

    /// <summary>Olympia's win effects: coins for a small win, big win, jackpot, free spins, bonus, accumulate.</summary>
    public class EffectManager : SlotEffects<EffectManager>
    {
        public GameObject EffectFlycoin;
        public GameObject EffectBigwin;
        public GameObject EffectJackpot;
        public GameObject EffectFreespin;
        public GameObject EffectBonus;
        public GameObject EffectAccumulate;
        public GameObject AngelAnim;
        public Text TxtFlycoin;
        public Text TxtBigwin;
        public Text TxtJackpot;
        public Text TxtAccumulate;

        /// <summary>
        /// Durations are 2 s for coins, 5 s for a big win, 6 s for the jackpot, 2.5 s for free
        /// spins, 5 s for accumulate and 3 s for the angel. Free spins and the angel pass a null
        /// text and a prize of 0.
        /// </summary>
        public IEnumerator Show_Flycoin(long prize) { return ShowFor(EffectFlycoin, TxtFlycoin, prize, 2f); }
        public IEnumerator Show_Bigwin(long prize) { return ShowFor(EffectBigwin, TxtBigwin, prize, 5f); }
        public IEnumerator Show_Jackpot(long prize) { return ShowFor(EffectJackpot, TxtJackpot, prize, 6f); }
        public IEnumerator Show_Freespin() { return ShowFor(EffectFreespin, null, 0, 2.5f); }
        public IEnumerator Show_Accumulate(long prize) { return ShowFor(EffectAccumulate, TxtAccumulate, prize, 5f); }
        public IEnumerator PlayAngelAnim() { return ShowFor(AngelAnim, null, 0, 3f); }
        public void Hide_Bigwin() { Hide(EffectBigwin); }
        public void Hide_Jackpot() { Hide(EffectJackpot); }
        public void Hide_Freespin() { Hide(EffectFreespin); }
        public void Hide_Bonus() { Hide(EffectBonus); }
        public void Hide_Accumulate() { Hide(EffectAccumulate); }
    }

    /// <summary>Olympia's history and statistics panel.</summary>
    public class StatisticManager : SlotStatistic<StatisticManager>
    {
        /// <summary>
        /// Both loaders leave fetching and showing to MenuManager; the panel only passes the page.
        /// </summary>
        protected override void LoadHistory(int page) { MenuManager.Instance.ShowHistory(page); }
        protected override void LoadStatistic(int page) { MenuManager.Instance.ShowStatistic(page, -1); }
    }

    /// <summary>
    /// The accumulate game's countdown: counts Seconds down to zero, shown in TxtTime; Reset starts it again.
    /// </summary>
    public class CountDownTimer : BSingleton<CountDownTimer>
    {
        public Text TxtTime;
        /// <summary>
        /// The default of 300 seconds starts the display at 05:00.
        /// </summary>
        public float Seconds = 300f;
        private float _left;

        private void OnEnable()
        {
            // Resetting on enable means each time the timer is shown it starts from the full
            // Seconds again.
            Reset();
        }

        public void Reset()
        {
            _left = Seconds;
        }

        private void Update()
        {
            // Clamped at zero, so the time never goes negative and the display stays at 00:00.
            _left = Mathf.Max(0, _left - Time.deltaTime);
            // The cast binds before the division, so the seconds are whole-number divided. For
            // example, 125.7 left gives 125, 125/60 = 2 and 125%60 = 5, which shows "02:05".
            TxtTime.text = ((int)_left / 60).ToString("00") + ":" + ((int)_left % 60).ToString("00");
        }
    }
}
