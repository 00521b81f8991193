namespace ObroTor
{
    /// <summary>
    /// The error body the game's web API sends with status 303.
    /// </summary>
    public class ResponseFishingJoy
    {
        public int ErrorCode { get; set; }
        public string Description { get; set; }
    }
}
