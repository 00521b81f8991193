// Stand-in for the EncryptedPlayerPrefs script (a third-party helper over PlayerPrefs): the values go to the
// stand-in's PlayerPrefs as they are; there is no disk to hide them on.
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
    public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
}
