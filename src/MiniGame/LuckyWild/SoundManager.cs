/*
 * Holds the LuckyWild audio sources, which other code plays directly. OffSound(true) mutes all
 * eight sources and OffSound(false) unmutes them; the sound buttons in LuckyWildManager switch
 * between the two.
 */
using MiniGame.LuckyWild;
using UnityEngine;

namespace MiniGame.LuckyWild
{
    public class SoundManager : BSingleton<SoundManager>
    {
        public AudioSource BgMusic;
        public AudioSource Click;
        public AudioSource MainSpin;
        public AudioSource GetWild;
        public AudioSource WildSpin;
        public AudioSource Jackpot;
        public AudioSource BigWin;
        public AudioSource Win;

        public void OffSound(bool state)
        {
            BgMusic.mute = state;
            Click.mute = state;
            MainSpin.mute = state;
            GetWild.mute = state;
            WildSpin.mute = state;
            Jackpot.mute = state;
            BigWin.mute = state;
            Win.mute = state;
        }
    }
}
