using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.Dancing
{
    /// <summary>
    /// The reels of Dancing: besides the items, the expanding wild and the gold wilds of free spins.
    /// </summary>
    public class SpinManager : SlotReels<SpinManager>
    {
        public List<SlotItemAnim> ListItem = new List<SlotItemAnim>();
        public SlotItemAnim[] ListWildGold = new SlotItemAnim[0];
        public bool IsExpandWild;
        public bool IsItemGold;

        protected override void OnSpinDone()
        {
            SlotManager<DancingManager>.Instance.View.OnSpinDone();
        }
    }

    /// <summary>
    /// A reel cell that plays its win animation; SetId picks the animation.
    /// </summary>
    public class SlotItemAnim : MonoBehaviour
    {
        public int Id;
        public Animator Anim;

        public void SetId(int id)
        {
            Id = id;
        }

        public void MakeAnim()
        {
            Anim.Play("Win" + Id);
        }
    }

    /// <summary>Dancing's 25 pay lines.</summary>
    public class DCDrawLine : SlotDrawLine<DCDrawLine>
    {
    }

    /// <summary>Dancing's trial play: stored results shown as if the server had sent them.</summary>
    public class DancingTrialManager : SlotTrial<DancingTrialManager>
    {
        protected override void ShowResult(string json)
        {
            SlotManager<DancingManager>.Instance.View.ResultSpin(JsonConvert.DeserializeObject<GamePlayer>(json));
        }
    }

    /// <summary>Dancing's sounds.</summary>
    public class SoundManager : SlotSound<SoundManager>
    {
        public AudioSource BackgroundMusic;
        public AudioSource Sound_Play_StartSpin;
        public AudioSource Sound_Play_Lose;
        public AudioSource Sound_Button_Bet;
        public AudioSource Sound_Button_Line;
    }

    /// <summary>Dancing's win effects: coins for a small win, big win, jackpot, free spins, bonus, crazy bonus.</summary>
    public class EffectManager : SlotEffects<EffectManager>
    {
        public GameObject EffectFlycoin;
        public GameObject EffectBigwin;
        public GameObject EffectJackpot;
        public GameObject EffectFreespin;
        public GameObject EffectBonus;
        public GameObject EffectCrazy;
        public Text TxtFlycoin;
        public Text TxtBigwin;
        public Text TxtJackpot;

        public IEnumerator Show_Flycoin(long prize) { return ShowFor(EffectFlycoin, TxtFlycoin, prize, 2f); }
        public IEnumerator ShowEffect_Bigwin(long prize) { return ShowFor(EffectBigwin, TxtBigwin, prize, 5f); }
        public IEnumerator ShowEffect_Jackpot(long prize) { return ShowFor(EffectJackpot, TxtJackpot, prize, 6f); }
        public void HideEffect_Bigwin() { Hide(EffectBigwin); }
        public void HideEffect_Jackpot() { Hide(EffectJackpot); }
        public void HideEffect_Freespin() { Hide(EffectFreespin); }
        public void HideEffect_Bonus() { Hide(EffectBonus); }
        public void HideEffect_Crazy() { Hide(EffectCrazy); }
    }

    /// <summary>Dancing's history and statistics panel.</summary>
    public class StatisticManager : SlotStatistic<StatisticManager>
    {
        protected override void LoadHistory(int page) { MenuManager.Instance.ShowHistory(page); }
        protected override void LoadStatistic(int page) { MenuManager.Instance.ShowStatistic(page, -1); }
    }
}
