namespace ObroTor
{
    /// <summary>
    /// The screens UIManager shows.
    /// </summary>
    public enum UI_SCREEN_CODE
    {
        LOGIN = 0,
        LOBBY = 1,
        INGAME = 2
    }
}
