/*
 * Keeps the music and effect switches in encrypted prefs. A stored 1 means off, and a stored 0 or
 * a missing key means on. Start reads both flags, applies them to AudioManager and shows the
 * matching on or off icon. Each button flips one flag, updates the audio and icons, and saves both
 * flags.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace CytaLor
{
public class SettingSoundPopup : BasePopup
{

    public GameObject onMusic;
    public GameObject offMusic;
    public GameObject onSound;
    public GameObject offSound;

    /// <summary>
    /// Both flags hold only 0 for on or 1 for off.
    /// </summary>
    int isMusic;
    int isSound;


    // Use this for initialization
    void Start()
    {
        // A missing key counts as 0, so audio starts on for a first-time player.
        if (!EncryptedPlayerPrefs.HasKey(Config.GetInstance().KEY_SOUND))
        {
            isSound = 0;
        }
        else
        {
            isSound = EncryptedPlayerPrefs.GetInt(Config.GetInstance().KEY_SOUND);
        }

        if (!EncryptedPlayerPrefs.HasKey(Config.GetInstance().KEY_MUSIC))
        {
            isMusic = 0;
        }
        else
        {
            isMusic = EncryptedPlayerPrefs.GetInt(Config.GetInstance().KEY_MUSIC);
        }
        //xong xac dinh trang thai tat mo am nhac hay am thanh tu luc vo

        //neu am thanh dang tat thi hien anh tat ra, sau do tat sound di
        if (isSound == 1)
        {
            AudioManager.getInst().TurnOffEffectAudio();
            onSound.SetActive(false);
            offSound.SetActive(true);
        }
        else //neu am thanh dang bat thi hien thi anh bat ra
        {
            AudioManager.getInst().TurnOnEffectAudio();
            onSound.SetActive(true);
            offSound.SetActive(false);
        }

        // Example: if KEY_MUSIC holds 1, background audio is turned off and only offMusic is
        // shown.
        if (isMusic == 1)
        {
            AudioManager.getInst().TurnOffBackgroundAudio();
            onMusic.SetActive(false);
            offMusic.SetActive(true);
        }
        else
        {
            AudioManager.getInst().TurnOnBackgroundAudio();
            onMusic.SetActive(true);
            offMusic.SetActive(false);
        }
    }

    public void SaveAudioSetting()
    {
        // Both keys are written on every save, even when only one flag changed.
        EncryptedPlayerPrefs.SetInt(Config.GetInstance().KEY_SOUND, isSound);
        EncryptedPlayerPrefs.SetInt(Config.GetInstance().KEY_MUSIC, isMusic);
    }
    public void ClickMusicBtn()
    {
        // From 0, the music is switched off and the flag becomes 1; from 1, it is switched back
        // on.
        if (isMusic == 0)
        {
            AudioManager.getInst().TurnOffBackgroundAudio();
            onMusic.SetActive(false);
            offMusic.SetActive(true);
            isMusic = 1;
        }
        else
        {
            AudioManager.getInst().TurnOnBackgroundAudio();
            onMusic.SetActive(true);
            offMusic.SetActive(false);
            isMusic = 0;
        }
        SaveAudioSetting();
    }

    public void ClickSoundBtn()
    {
        if (isSound == 0)
        {
            AudioManager.getInst().TurnOffEffectAudio();
            onSound.SetActive(false);
            offSound.SetActive(true);
            isSound = 1;
        }
        else
        {
            AudioManager.getInst().TurnOnEffectAudio();
            onSound.SetActive(true);
            offSound.SetActive(false);
            isSound = 0;
        }
        SaveAudioSetting();

    }
    public void Hide(){
        // Closing goes through ScreenManager rather than deactivating this object directly.
        ScreenManager.getInst().HideSoundPopup();    
    }
}
}
