namespace Assets.Scripts.Manager.Tournament
{
    /// <summary>
    /// A tournament room by its id; None (0) asks for all rooms. Room4 and Room5 are poker's.
    /// </summary>
    public enum ETourType
    {
        None = 0,
        Room1 = 1,
        Room2 = 2,
        Room3 = 3,
        Room4 = 4,
        Room5 = 5
    }
}
