namespace ObroTor
{
    /// <summary>
    /// Stored sound and music settings.
    /// </summary>
    public enum SoundState
    {
        SOUND_OFF = 0,
        SOUND_ON = 1
    }

    public enum MusicState
    {
        MUSIC_OFF = 0,
        MUSIC_ON = 1
    }
}
