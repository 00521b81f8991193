// Stand-in for the EncryptedPlayerPrefs plugin (PlayerPrefs with encrypted values): the values are kept in
// the PlayerPrefs stand-in as they are.
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
    public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
}
