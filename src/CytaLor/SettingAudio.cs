/*
 * Loads the sound-effect and music switches from EncryptedPlayerPrefs, applies them to
 * AudioManager and sets the matching button sprites. Each click handler flips one switch, updates
 * the audio and sprite, and saves both values straight away. StartSetting must run before the
 * handlers, because they toggle the fields it loads.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class SettingAudio : MonoBehaviour

    {

        public Sprite noSoundImg;
        public Sprite noMusicImg;
        public Sprite soundImg;
        public Sprite musicImg;

        public GameObject soundImage;
        public GameObject musicImage;

        /// <summary>
        /// Stored flags use 0 for on and 1 for off. StartSetting treats any nonzero stored value as
        /// off.
        /// </summary>
        private int isMusic;
        private int isSound;

        public void StartSetting()
        {
            if (EncryptedPlayerPrefs.HasKey(Config.GetInstance().KEY_SOUND))
				isSound = 0;	
			else
				isSound = EncryptedPlayerPrefs.GetInt(Config.GetInstance().KEY_SOUND);

			if (EncryptedPlayerPrefs.HasKey(Config.GetInstance().KEY_MUSIC))
				isMusic = 0;
			else
				isMusic = EncryptedPlayerPrefs.GetInt(Config.GetInstance().KEY_MUSIC);

			isSound = EncryptedPlayerPrefs.GetInt(Config.GetInstance().KEY_SOUND);
			isMusic = EncryptedPlayerPrefs.GetInt(Config.GetInstance().KEY_MUSIC);

			// 0 turns effects on and shows the sound sprite; any other value turns them off.
			if (isSound == 0) 
			{
				AudioManager.getInst().TurnOnEffectAudio ();
				soundImage.GetComponent<Image>().sprite = soundImg;
			} 
			else 
			{
				AudioManager.getInst().TurnOffEffectAudio ();
				soundImage.GetComponent<Image>().sprite = noSoundImg;
			}
				
			if (isMusic == 0) 
			{
				AudioManager.getInst().TurnOnBackgroundAudio();
				musicImage.GetComponent<Image>().sprite = musicImg;
			}
			else 
			{
				AudioManager.getInst().TurnOffBackgroundAudio();
				musicImage.GetComponent<Image>().sprite = noMusicImg;
			}
        }

        /// <summary>
        /// Writes both flags every time, so toggling one also saves the current value of the other.
        /// </summary>
        public void SaveAudioSetting()
        {
            EncryptedPlayerPrefs.SetInt(Config.GetInstance().KEY_SOUND, isSound);
            EncryptedPlayerPrefs.SetInt(Config.GetInstance().KEY_MUSIC, isMusic);
        }

        /// <summary>
        /// Toggles background music only; sound effects are unaffected.
        /// </summary>
        public void ClickMusicBtn()
        {
            if (isMusic == 0)
            {
                AudioManager.getInst().TurnOffBackgroundAudio();
                musicImage.GetComponent<Image>().sprite = noMusicImg;
                isMusic = 1;
            }
            else 
            {
				AudioManager.getInst().TurnOnBackgroundAudio();
                musicImage.GetComponent<Image>().sprite = musicImg;
                isMusic = 0;
            }
            SaveAudioSetting();
        }

        public void ClickSoundBtn()
        {
            if (isSound == 0)
            {
                AudioManager.getInst().TurnOffEffectAudio();
                soundImage.GetComponent<Image>().sprite = noSoundImg;
                isSound = 1;
            }
            else 
            {
                AudioManager.getInst().TurnOnEffectAudio();
                soundImage.GetComponent<Image>().sprite = soundImg;
                isSound = 0;
            }
            SaveAudioSetting();
        }
    }
}
