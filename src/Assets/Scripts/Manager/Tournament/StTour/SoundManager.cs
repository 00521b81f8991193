/*
 * Holds the St tournament's sounds as AudioSource fields, one per game moment: spin start and
 * spinning, win and lose, auto, big win, jackpot, bonus rounds and the X2 double-up. All behaviour
 * comes from the SlotSound base, which takes this class as its type argument.
 */
using Normelor.Slot;
using UnityEngine;

namespace Assets.Scripts.Manager.Tournament.ST_SamTruyen.Manager
{
    /// <summary>The Sấm Truyền tournament's sounds; OffSound mutes them all.</summary>
    public class SoundManager : SlotSound<SoundManager>
    {
        public AudioSource Sound_Play_StartSpin;
        public AudioSource Sound_Play_Spin;
        public AudioSource Sound_Play_Win;
        public AudioSource Sound_Play_Lose;
        public AudioSource Sound_Button_Auto;
        public AudioSource Sound_Bigwin;
        public AudioSource Sound_Jackpot;
        public AudioSource Sound_Tientang;
        public AudioSource Sound_Bonus;
        public AudioSource Sound_Bonus_Hit;
        public AudioSource Sound_Bonus_StartMini1;
        public AudioSource Sound_Bonus_StartMini2;
        public AudioSource Sound_Bonus_ClickItemMini2;
        public AudioSource Sound_X2_Win;
        public AudioSource Sound_X2_Lose;
        public AudioSource Sound_X2_Click;
    }
}
