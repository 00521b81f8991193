/*
 * Holds the in-game audio clips assigned in the inspector and copies them into AudioManager's
 * matching fields when ImportSound is called.
 */
using UnityEngine;

namespace CytaLor
{
    public class ListSoundInGame : MonoBehaviour
    {

        public AudioClip freeGameAudio;
        public AudioClip bornJackpotGame;
        public AudioClip killBigfishAudio;
        public AudioClip[] nomalGameAudio;
        public AudioClip changeGunAudio;
        public AudioClip changeGunAudioFree;
        public AudioClip coinAudio;
        public AudioClip gunShootAudio12;
        public AudioClip gunShootAudio34;
        public AudioClip gunShootAudio567;
        public AudioClip gunShootAudio8;
        public AudioClip[] explosiveJackpot;


        /// <summary>
        /// The two array loops run to the length of AudioManager's arrays, not this component's.
        /// This component's nomalGameAudio and explosiveJackpot therefore need at least as many
        /// entries as AudioManager's. A shorter array throws IndexOutOfRangeException partway
        /// through and leaves the later clips unassigned.
        /// </summary>
        public void ImportSound()
        {
            AudioManager.getInst().freeGameAudio = this.freeGameAudio;
            AudioManager.getInst().bornJackpotGame = this.bornJackpotGame;
            AudioManager.getInst().killBigfishAudio = this.killBigfishAudio;
            // Clips are copied into AudioManager's existing arrays slot by slot; its arrays
            // themselves are not replaced.
            for (int i = 0; i < AudioManager.getInst().nomalGameAudio.Length; i++)
            {
                AudioManager.getInst().nomalGameAudio[i] = this.nomalGameAudio[i];
            }
            AudioManager.getInst().changeGunAudio = this.changeGunAudio;
            AudioManager.getInst().changeGunAudioFree = this.changeGunAudioFree;
            AudioManager.getInst().coinAudio = this.coinAudio;
            AudioManager.getInst().gunShootAudio12 = this.gunShootAudio12;
            AudioManager.getInst().gunShootAudio34 = this.gunShootAudio34;
            AudioManager.getInst().gunShootAudio567 = this.gunShootAudio567;
            AudioManager.getInst().gunShootAudio8 = this.gunShootAudio8;
            for (int i = 0; i < AudioManager.getInst().explosiveJackpot.Length; i++)
            {
                AudioManager.getInst().explosiveJackpot[i] = this.explosiveJackpot[i];
            }
        }
    }
}
