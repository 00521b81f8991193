/*
 * Plays background music and sound effects through seven named child audio sources, and keeps the
 * player's music and sound on/off choices in EncryptedPlayerPrefs. On Awake it finds the sources
 * first and then loads the saved settings, because applying a setting changes those sources'
 * volumes. Each Play method loads a clip through PrefabManager.LoadSound, assigns it to one source
 * and plays it, so any two sounds on the same source cut each other off. Muting only sets volumes
 * to zero, so play calls still run silently. The toggle methods flip a flag, apply it to the
 * volumes and save both flags.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace ObroTor
{
    /// <summary>
    /// Reached through BSingleton as AudioManager.Instance. The private flags isPlayMusic and
    /// isPlaySound are the source of truth for the settings, and SaveStatusAudio copies them to the
    /// prefs keys.
    /// </summary>
    public class AudioManager:BSingleton<AudioManager> 
    {
        /// <summary>
        /// Carries the looping lobby or gameplay music and is the only source controlled by the
        /// music flag.
        /// </summary>
        AudioSource backgroundMusicAudio;
        AudioSource effectSoundAudio;
        AudioSource otherSoundEffect;
        AudioSource fishSoundEffect;
        AudioSource bigFishSoundEffect;
        AudioSource jackpotSoundEffect;
        AudioSource soundUI;

        /// <summary>
        /// Both music arrays start null and are filled on first use, so their clips are loaded at
        /// most once.
        /// </summary>
        AudioClip[] gamePlayMusic;
        AudioClip[] lobbyMusic;

        bool isPlayMusic;
        bool isPlaySound;


        #region Init
        void Awake()
        {

            // Must run before SetUpAudioStartGame, since SetUpSound and SetUpMusic write to these
            // sources' volumes.
            CreateReference();

            SetUpAudioStartGame();

            
        }

        void CreateReference()
        {
            // Each lookup is by exact child name, so renaming a child in the scene breaks the
            // matching field and every later play call on it.
            backgroundMusicAudio = this.gameObject.FindChildByName<AudioSource>("BackgroundSource");

            effectSoundAudio = this.gameObject.FindChildByName<AudioSource>("EffectSource");

            otherSoundEffect = this.gameObject.FindChildByName<AudioSource>("OtherSource");

            fishSoundEffect = this.gameObject.FindChildByName<AudioSource>("FishSource");

            bigFishSoundEffect = this.gameObject.FindChildByName<AudioSource>("BigFishSource");

            jackpotSoundEffect = this.gameObject.FindChildByName<AudioSource>("JackpotSource");

            soundUI = this.gameObject.FindChildByName<AudioSource>("soundUI");
        }
        #endregion

        #region sound
        #region Gameplay
        public void PlayMusicLobby()
        {
            // Coroutines started on this component are stopped before the music is switched.
            StopAllCoroutines();
            if (lobbyMusic == null)
            {
                // Loads "Lobby_Music_01" and "Lobby_Music_02" once; later calls reuse the cached
                // clips.
                lobbyMusic = new AudioClip[2];
                for (int i = 0; i < 2; i++)
                {
                    lobbyMusic[i] = PrefabManager.LoadSound("Lobby_Music_0" + (i + 1));
                }
            }
            // Random.Range with int arguments excludes the upper bound, so this picks index 0 or
            // 1, one clip per call.
            backgroundMusicAudio.clip = lobbyMusic[Random.Range(0, lobbyMusic.Length)];
            backgroundMusicAudio.Play();
            
        }
        public void PlayMusicInGame()
        {
            StopAllCoroutines();
            if (gamePlayMusic == null)
            {
                // Loads "Gameplay_Music_01" through "Gameplay_Music_03" on the first call only.
                gamePlayMusic = new AudioClip[3];
                for (int i = 0; i < 3; i++)
                {
                    gamePlayMusic[i] = PrefabManager.LoadSound("Gameplay_Music_0" + (i + 1));
                }
            }
            // Picks index 0, 1 or 2 at random, so each entry to gameplay may start a different
            // track.
            backgroundMusicAudio.clip = gamePlayMusic[Random.Range(0,gamePlayMusic.Length)];
            backgroundMusicAudio.Play();
            
        }

        public void PlayStartJackpotAudio()
        {
            jackpotSoundEffect.clip = PrefabManager.LoadSound("Coming_Jackpot");

            jackpotSoundEffect.Play();
        }


        public void PlayBigWin()
        {
            bigFishSoundEffect.clip = PrefabManager.LoadSound("BigWin");
            bigFishSoundEffect.Play();
        }

        public void PlayMusicButtonClose()
        {
            soundUI.clip = PrefabManager.LoadSound("Button_Close");
            soundUI.Play();
        }

        public void PlayMusicPushButton()
        {
            soundUI.clip = PrefabManager.LoadSound("Button_Push");
            soundUI.Play();
        }

        /// <summary>
        /// All five gun sounds and PlaySuccessSound share effectSoundAudio, so a new shot restarts
        /// that source and cuts off the previous clip.
        /// </summary>
        public void PlaySoundGun123()
        {
            effectSoundAudio.clip = PrefabManager.LoadSound("Gun_1,2,3");
            effectSoundAudio.Play();
        }

        public void PlaySoundGun456()
        {
            effectSoundAudio.clip = PrefabManager.LoadSound("Gun_4,5,6");
            effectSoundAudio.Play();
        }

        public void PlaySoundGun7()
        {
            effectSoundAudio.clip = PrefabManager.LoadSound("Gun_7");
            effectSoundAudio.Play();
        }

        public void PlaySoundGun8()
        {
            effectSoundAudio.clip = PrefabManager.LoadSound("Gun_8");
            effectSoundAudio.Play();
        }

        public void PlaySoundGun9()
        {
            effectSoundAudio.clip = PrefabManager.LoadSound("Gun_9");
            effectSoundAudio.Play();
        }



        public void PlayChangeGunSound()
        {
            otherSoundEffect.clip = PrefabManager.LoadSound("GunChange");
            otherSoundEffect.Play();
        }

        public void PlayLightningSound()
        {
            bigFishSoundEffect.clip = PrefabManager.LoadSound("Lightning");
            bigFishSoundEffect.Play();
        }

        public void PlayMoneySound()
        {
            fishSoundEffect.clip = PrefabManager.LoadSound("Money");
            fishSoundEffect.Play();
        }

        public void PlaySuccessSound()
        {
            effectSoundAudio.clip = PrefabManager.LoadSound("Success");
            effectSoundAudio.Play();
          
        }

        public void PlayCountDownSound()
        {
            soundUI.clip = PrefabManager.LoadSound("Success");
            soundUI.Play();

        }
        public void PlayMegaWin()
        {
            bigFishSoundEffect.clip = PrefabManager.LoadSound("MegaWin_01");
            bigFishSoundEffect.Play();
        }

        #endregion

        #endregion

        #region AUDIO_SETTING


        /// <summary>
        /// With no saved key the flag defaults to on, and SetUpSound or SetUpMusic is skipped, so
        /// the sources keep the volumes they already had. A saved value other than the ON code
        /// counts as off.
        /// </summary>
        private void SetUpAudioStartGame()
        {
            //sound
            if (!EncryptedPlayerPrefs.HasKey(CONFIG.KEY_SOUND))
            {
                isPlaySound = true;

            }
            else
            {
                int soundState = EncryptedPlayerPrefs.GetInt(CONFIG.KEY_SOUND);

                if (soundState == (int)SoundState.SOUND_ON)
                {
                    isPlaySound = true;
                }
                else
                    isPlaySound = false;
                SetUpSound();

            }

            //music

            if (!EncryptedPlayerPrefs.HasKey(CONFIG.KEY_MUSIC))
            {
                isPlayMusic = true;

            }
            else
            {
                int musicState = EncryptedPlayerPrefs.GetInt(CONFIG.KEY_MUSIC);
                if (musicState ==(int)MusicState.MUSIC_ON)
                {
                    isPlayMusic = true;
                }
                else
                    isPlayMusic = false;
                SetUpMusic();
            }

            // Writes both keys back, so after the first launch each key exists and later launches
            // take the else branches.
            SaveStatusAudio();
        }

        void SetUpSound()
        {
            if (isPlaySound)
            {
                // Turning sound on restores fixed volumes: 0.4 for shots, 0.8 for other and UI
                // sounds, and 1 for the rest. It also stops every effect source, so nothing
                // resumes mid-clip.
                effectSoundAudio.volume = 0.4f;
                effectSoundAudio.Stop();

                otherSoundEffect.volume = 0.8f;
                otherSoundEffect.Stop();

                fishSoundEffect.volume = 1;
                fishSoundEffect.Stop();

                bigFishSoundEffect.volume = 1;
                bigFishSoundEffect.Stop();

                jackpotSoundEffect.volume = 1;
                jackpotSoundEffect.Stop();

                soundUI.volume = 0.8f;
                soundUI.Stop();

            }
            else
            {
                // Turning sound off only zeroes volumes and leaves clips playing, so switching it
                // back on goes through the Stop calls above.
                effectSoundAudio.volume =0;

                otherSoundEffect.volume = 0;

                fishSoundEffect.volume = 0;

                bigFishSoundEffect.volume = 0;
                
                jackpotSoundEffect.volume = 0;

                soundUI.volume = 0;
            }

        }
        void SetUpMusic()
        {
            if (isPlayMusic)
            {
                backgroundMusicAudio.volume = 1;
            }
            else
            {
                backgroundMusicAudio.volume = 0;
            }
        }

        public void SaveStatusAudio()
        {
            // Stores the MusicState and SoundState enum values as ints. SetUpAudioStartGame
            // compares against the same codes when it reads them back.
            if (isPlayMusic)
            {
                EncryptedPlayerPrefs.SetInt(CONFIG.KEY_MUSIC, (int)MusicState.MUSIC_ON);
            }
            else
                EncryptedPlayerPrefs.SetInt(CONFIG.KEY_MUSIC, (int)MusicState.MUSIC_OFF);

            if (isPlaySound)
            {
                EncryptedPlayerPrefs.SetInt(CONFIG.KEY_SOUND, (int)SoundState.SOUND_ON);
            }
            else
                EncryptedPlayerPrefs.SetInt(CONFIG.KEY_SOUND, (int)SoundState.SOUND_OFF);

        }

        public bool GetBoolPlayMusic()
        {
            return isPlayMusic;
        }

        public bool GetBoolPlaySound()
        {
            return isPlaySound;
        }


        /// <summary>
        /// Applies the new volume right away and persists it. The current track keeps playing
        /// because only its volume changes.
        /// </summary>
        public void ChangeStatusPlayMusic()
        {
            isPlayMusic = !isPlayMusic;

            SetUpMusic();
            SaveStatusAudio();
        }

        public void ChangeStatusPlaySound()
        {
            isPlaySound = !isPlaySound;

            SetUpSound();
            SaveStatusAudio();
        }

        #endregion
    }
      
}
