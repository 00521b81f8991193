/*
 * Holds the game's audio sources behind a static Instance set in Awake, so other scripts can play
 * a source directly, as VQRNewManager does with the background music. TurnOnSound and TurnOffSound
 * set mute on all eleven sources together.
 */
using UnityEngine;

namespace Normelor.Slot.VuongQuocNormelorNew
{
    public class SoundManager : MonoBehaviour
    {
        //Singleton
        public static SoundManager Instance;

        //CAc audio source
        public AudioSource Sound_Music_Bg;
        public AudioSource Sound_Spin_Win;
        public AudioSource Sound_Spin;
        public AudioSource Sound_Spin_Done;
        public AudioSource Sound_Start_Bonus;
        public AudioSource Sound_Bonus_Win;
        public AudioSource Sound_Bonus_Lose;
        public AudioSource Sound_Bonus_Bonus;
        public AudioSource Sound_Effect;
        public AudioSource Sound_Select_Line;
        public AudioSource Sound_Select_Room;



        // Use this for initialization
        void Awake()
        {
            // Singleton
            Instance = this;
        }

        /// <summary>
        /// Mute leaves playback running, so music started while muted becomes audible as soon as
        /// this runs. Every source must be assigned in the inspector, or the first null one throws
        /// and the sources after it keep their old state.
        /// </summary>
        public void TurnOnSound()
        {
            Sound_Music_Bg.mute = false;
            Sound_Spin.mute = false;
            Sound_Spin_Win.mute = false;
            Sound_Start_Bonus.mute = false;
            Sound_Bonus_Bonus.mute = false;
            Sound_Bonus_Lose.mute = false;
            Sound_Bonus_Win.mute = false;
            Sound_Effect.mute = false;
            Sound_Select_Line.mute = false;
            Sound_Select_Room.mute = false;
            Sound_Spin_Done.mute = false;
        }

        /// <summary>
        /// The same eleven sources as TurnOnSound, here set to mute.
        /// </summary>
        public void TurnOffSound()
        {
            Sound_Music_Bg.mute = true;
            Sound_Spin.mute = true;
            Sound_Spin_Win.mute = true;
            Sound_Start_Bonus.mute = true;
            Sound_Bonus_Bonus.mute = true;
            Sound_Bonus_Lose.mute = true;
            Sound_Bonus_Win.mute = true;
            Sound_Effect.mute = true;
            Sound_Select_Line.mute = true;
            Sound_Select_Room.mute = true;
            Sound_Spin_Done.mute = true;
 
        }
    }
}
