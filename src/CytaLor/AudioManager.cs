/*
 * Plays the game's music and sound effects through one shared AudioManager reached by getInst().
 * Music always goes through backgroundAudio; effects are spread over effectAudio, otherEffect,
 * fishEffect, bigFishEffect and jackpotEffect. Each Play method assigns a clip to its source and
 * restarts it, so a new sound on a source cuts off the one already playing there. Normal-game
 * music loops by scheduling PlayNomalGameAudio again when each clip ends, and several other music
 * methods cancel that pending call so their own track is not replaced. AudioBuildBoot overrides
 * the methods in its region with empty bodies, so those calls make no sound.
 */
using UnityEngine;
using UnityEngine.UI;
using CytaLor;
using System.Reflection;

namespace CytaLor
{
    /// <summary>
    /// Every override here has an empty body, so volume changes, on/off toggles and the listed Play
    /// methods do nothing. Start still runs from the base class, and the treasure and kill-fish-X
    /// methods are not overridden, so they still play through the base sources.
    /// </summary>
    public class AudioBuildBoot : AudioManager
    {
        #region override AudioManager
        public override void SetSoundLevel(float volume) { }
        public override void SetMusicLevel(float musicLevel) { }
        public override void TurnOffBackgroundAudio() { }
        public override void TurnOffEffectAudio() { }
        public override void TurnOnBackgroundAudio() { }
        public override void TurnOnEffectAudio() { }

        //========================== PLAY BACKGROUND MUSIC==================

        public override void PlayLoginGameAudio() { }
        public override void PlayMenuGameAudio() { }
        public override void PlayChallengeGameAudio() { }
        public override void PlayNomalGameAudio() { }
        public override void PlayWaittingAudio() { }
        public override void PlayCountDownAudio()
        { }
        public override void PlayChooseListRoomNomalGame() { }
        public override void PlayChooseListRoomBattle() { }
        public override void PlayEndGameBattleAudio() { }
        public override void BornJackpotAudio() { }
        public override void PlayFreeGameAudio() { }
        //=====================PLAY EFFECT SOUND=============================
        public override void PlayGunShootAudio123() { }
        public override void PlayGunShootAudio456() { }
        public override void PlayGunShootAudio7() { }
        public override void PlayExplosiveJackpot1() { }
        public override void PlayExplosiveJackpot2() { }
        public override void PlayExplosiveJackpot3() { }
        public override void PlayGunShootAudio8() { }
        public override void PlayChangeGunAudioFree() { }
        public override void PlayClickAudio() { }
        public override void PlayCloseAudio() { }
        public override void PlayKillBigFishAudio() { }
        public override void PlayChangeGunAudio() { }
        public override void PlayCoinAudio() { }
        #endregion
    }

    public class AudioManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to run Awake and never replaced after that; getInst returns
        /// null until some instance has awakened.
        /// </summary>
        static AudioManager _instance;

        /// <summary>
        /// The single music channel: every background method swaps its clip and restarts it, so
        /// only one track plays at a time.
        /// </summary>
        public AudioSource backgroundAudio;
        public AudioSource effectAudio;

        /// <summary>
        /// The sound level set by SetSoundLevel applies to otherEffect, fishEffect, bigFishEffect
        /// and effectAudio. jackpotEffect is left out of it, and only the on/off toggles change its
        /// volume.
        /// </summary>
        public AudioSource otherEffect;
        public AudioSource fishEffect;
        public AudioSource bigFishEffect;
        public AudioSource jackpotEffect;

        //=========BACKGROUND SOUND=========
        public AudioClip loginAudio;
        public AudioClip menuAudio;
        public AudioClip freeGameAudio;
        public AudioClip bornJackpotGame;
        public AudioClip challengeGameAudio; //VIP
        public AudioClip countDownAudio;// VIP
        public AudioClip chooseChallengeRoomAudio;//VIP
        public AudioClip chooseListRoomNormalGameAudio; //VIP
        public AudioClip endGameBattleAudio; //VIP
        public AudioClip killBigfishAudio; //VIP
        /// <summary>
        /// PlayNomalGameAudio picks a random clip from this pool, so the array needs at least one
        /// entry.
        /// </summary>
        public AudioClip[] nomalGameAudio;
        //==========EFFECT SOUND===========
        //Bắn
        public AudioClip clickAudio;
        public AudioClip closeAudio;
        public AudioClip changeGunAudio;
        public AudioClip changeGunAudioFree;
        public AudioClip coinAudio;
        //Player bắn.
        public AudioClip gunShootAudio12;
        public AudioClip gunShootAudio34;
        public AudioClip gunShootAudio567;
        public AudioClip gunShootAudio8;

        /// <summary>
        /// PlayExplosiveJackpot1 to 3 read indexes 0 to 2, so the array needs at least three clips.
        /// </summary>
        public AudioClip[] explosiveJackpot;
        //Trò chơi Vòng Quay.

        public AudioClip showTreasureIcon;
        public AudioClip dialTreasure;
        public AudioClip winValueTreasure;
        public AudioClip LoseTreasure;

        //Cá chết X.
        public AudioClip killFishX;
        int num;

        public static AudioManager getInst()
        {
            return _instance;
        }

        /// <summary>
        /// The first instance wins; a later AudioManager still runs its own Start, but getInst
        /// keeps returning the first one.
        /// </summary>
        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
        }

        private void Start()
        {
            // The menu track starts first, and then the game data's SetVolume runs.
            // ScreenManager.getInst must already return an instance when this Start runs.
            PlayMenuGameAudio();
            ScreenManager.getInst().getGameData.SetVolume();
        }

        /// <summary>
        /// Values are passed through unchanged, and Unity limits AudioSource.volume to 0..1, so 1.5
        /// plays at full level. jackpotEffect is not affected.
        /// </summary>
        public virtual void SetSoundLevel(float volume)
        {
            effectAudio.volume = volume;
            otherEffect.volume = volume;
            fishEffect.volume = volume;
            bigFishEffect.volume = volume;
        }

        public virtual void SetMusicLevel(float musicLevel)
        {
            backgroundAudio.volume = musicLevel;
        }

        /// <summary>
        /// Both the volume and playback are cleared, so TurnOnBackgroundAudio has to set the volume
        /// and call Play again.
        /// </summary>
        public virtual void TurnOffBackgroundAudio()
        {
            backgroundAudio.volume = 0;
            backgroundAudio.Stop();
        }

        /// <summary>
        /// Silences and stops all five effect sources, including jackpotEffect, which SetSoundLevel
        /// does not touch.
        /// </summary>
        public virtual void TurnOffEffectAudio()
        {
            effectAudio.volume = 0;
            otherEffect.volume = 0;
            fishEffect.volume = 0;
            bigFishEffect.volume = 0;
            jackpotEffect.volume = 0;
            effectAudio.Stop();
            otherEffect.Stop();
            fishEffect.Stop();
            bigFishEffect.Stop();
            jackpotEffect.Stop();
        }

        /// <summary>
        /// Play restarts whatever clip is assigned now. The volume goes back to 1 whatever
        /// SetMusicLevel set before, so 0.4 becomes 1.
        /// </summary>
        public virtual void TurnOnBackgroundAudio()
        {
            backgroundAudio.volume = 1;
            backgroundAudio.Play();
        }

        /// <summary>
        /// Only resets each effect volume to 1 and replays nothing, so sounds return with their
        /// next Play call. Any earlier SetSoundLevel value is overwritten.
        /// </summary>
        public virtual void TurnOnEffectAudio()
        {
            effectAudio.volume = 1;
            otherEffect.volume = 1;
            fishEffect.volume = 1;
            bigFishEffect.volume = 1;
            jackpotEffect.volume = 1;
        }

        //========================== PLAY BACKGROUND MUSIC==================
        [ObfuscationAttribute(Feature = "renaming", Exclude = true)]
        public virtual void PlayLoginGameAudio()
        {
            backgroundAudio.clip = loginAudio;
            backgroundAudio.Play();
            // Cancelling by method name removes a pending normal-game loop. Without this,
            // PlayNomalGameAudio would fire when its clip ends and replace the login track.
            CancelInvoke("PlayNomalGameAudio");
        }

        public virtual void PlayMenuGameAudio()
        {
            backgroundAudio.clip = menuAudio;
            backgroundAudio.Play();
            CancelInvoke("PlayNomalGameAudio");
        }

        public virtual void PlayChallengeGameAudio()
        {
            backgroundAudio.clip = challengeGameAudio;
            backgroundAudio.Play();
            CancelInvoke("PlayNomalGameAudio");
        }

        public virtual void PlayNomalGameAudio()
        {
            // Random.Range with int bounds excludes the maximum, so with 3 clips the index is 0, 1
            // or 2.
            backgroundAudio.clip = nomalGameAudio[Random.Range(0, nomalGameAudio.Length)];
            backgroundAudio.Play();
            // Schedules the next random pick after the chosen clip's length; a 95-second clip
            // triggers it after 95 s. The loop continues until a method that calls CancelInvoke on
            // it runs.
            Invoke("PlayNomalGameAudio", backgroundAudio.clip.length);
        }

        /// <summary>
        /// Uses the same clip as PlayChooseListRoomBattle, and like it, leaves any pending
        /// normal-game loop in place.
        /// </summary>
        public virtual void PlayWaittingAudio()
        {
            backgroundAudio.clip = chooseChallengeRoomAudio;
            backgroundAudio.Play();
        }

        public virtual void PlayCountDownAudio()
        {
            backgroundAudio.clip = countDownAudio;
            backgroundAudio.Play();
            CancelInvoke("PlayNomalGameAudio");
        }

        public virtual void PlayChooseListRoomNomalGame()
        {
            backgroundAudio.clip = chooseListRoomNormalGameAudio;
            backgroundAudio.Play();
            CancelInvoke("PlayNomalGameAudio");
        }

        public virtual void PlayChooseListRoomBattle()
        {
            backgroundAudio.clip = chooseChallengeRoomAudio;
            backgroundAudio.Play();
        }

        public virtual void PlayEndGameBattleAudio()
        {
            backgroundAudio.clip = endGameBattleAudio;
            backgroundAudio.Play();
        }

        /// <summary>
        /// Plays on jackpotEffect rather than the music channel, so the current background track
        /// keeps playing.
        /// </summary>
        public virtual void BornJackpotAudio()
        {
            jackpotEffect.clip = bornJackpotGame;
            jackpotEffect.Play();
        }

        public virtual void PlayFreeGameAudio()
        {
            backgroundAudio.clip = freeGameAudio;
            backgroundAudio.Play();
        }
        //=====================PLAY EFFECT SOUND=============================
        public virtual void PlayGunShootAudio123()
        {
            // Gun shots share effectAudio with click and close sounds, so each new shot or click
            // restarts the source and cuts off the previous sound.
            effectAudio.clip = gunShootAudio12;
            effectAudio.Play();
        }
        public virtual void PlayGunShootAudio456()
        {
            effectAudio.clip = gunShootAudio34;
            effectAudio.Play();
        }
        public virtual void PlayGunShootAudio7()
        {
            effectAudio.clip = gunShootAudio567;
            effectAudio.Play();
        }
        public virtual void PlayExplosiveJackpot1()
        {
            // Jackpot clips 0 and 2 play on jackpotEffect, but clip 1 uses otherEffect. Clip 1 can
            // therefore overlap a jackpot sound, but it interrupts coin, gun-change and treasure
            // sounds.
            jackpotEffect.clip = explosiveJackpot[0];
            jackpotEffect.Play();
        }
        public virtual void PlayExplosiveJackpot2()
        {
            otherEffect.clip = explosiveJackpot[1];
            otherEffect.Play();
        }
        public virtual void PlayExplosiveJackpot3()
        {
            jackpotEffect.clip = explosiveJackpot[2];
            jackpotEffect.Play();
        }
        public virtual void PlayGunShootAudio8()
        {
            effectAudio.clip = gunShootAudio8;
            effectAudio.Play();
        }
        public virtual void PlayChangeGunAudioFree()
        {
            otherEffect.clip = changeGunAudioFree;
            otherEffect.Play();
        }

        public virtual void PlayClickAudio()
        {
            effectAudio.clip = clickAudio;
            effectAudio.Play();
        }

        public virtual void PlayCloseAudio()
        {
            effectAudio.clip = closeAudio;
            effectAudio.Play();
        }


        public virtual void PlayKillBigFishAudio()
        {
            bigFishEffect.clip = killBigfishAudio;
            // PlayOneShot lets repeated big-fish sounds overlap instead of restarting the source,
            // unlike the Play calls elsewhere.
            bigFishEffect.PlayOneShot(bigFishEffect.clip);
        }

        public virtual void PlayChangeGunAudio()
        {
            otherEffect.clip = changeGunAudio;
            otherEffect.Play();
        }

        public virtual void PlayCoinAudio()
        {
            otherEffect.clip = coinAudio;
            otherEffect.Play();
        }
        //Play Sound Treasure.
        public virtual void PlayShowTreasureIconAudio()
        {
            // Treasure and kill-fish-X sounds all share otherEffect, so starting one cuts off the
            // previous one.
            otherEffect.clip = showTreasureIcon;
            otherEffect.Play();
        }
        public virtual void PlayDialTreasureAudio()
        {
            otherEffect.clip = dialTreasure;
            otherEffect.Play();
        }
        public virtual void PlayWinTreasureAudio()
        {
            otherEffect.clip = winValueTreasure;
            otherEffect.Play();
        }

        public virtual void PlayLoseTreasureAudio()
        {
            otherEffect.clip = LoseTreasure;
            otherEffect.Play();
        }
        public virtual void PlayKillFishXAudio()
        {
            otherEffect.clip = killFishX;
            otherEffect.Play();
        }
    }
}
