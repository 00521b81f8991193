/*
 * Holds three challenge-mode clips and, when ImportSound is called, copies them into the shared
 * AudioManager so later challenge, countdown and end-battle music uses them.
 */
using UnityEngine;

namespace CytaLor
{
    public class ListSoundChallenge : MonoBehaviour
    {
        public AudioClip challengeGameAudio; //VIP
        public AudioClip countDownAudio;// VIP
        public AudioClip endGameBattleAudio; //VIP

        public void ImportSound()
        {
            AudioManager.getInst().challengeGameAudio = challengeGameAudio;
            AudioManager.getInst().countDownAudio = countDownAudio;
            AudioManager.getInst().endGameBattleAudio = endGameBattleAudio;
        }
    }
}
