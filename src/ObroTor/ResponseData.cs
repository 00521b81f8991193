namespace ObroTor
{
    /// <summary>
    /// The outcome of a web request: the body, a transport error code, the HTTP status, or a
    /// timeout.
    /// </summary>
    public class ResponseData
    {
        public string data;
        public int errorCode;
        public int statusCodeFishingJoy;
        public bool isTimeOut;
    }

    /// <summary>
    /// The error body the game's web API sends with status 303.
    /// </summary>
    public class ResponseFishingJoy
    {
        public int ErrorCode { get; set; }
        public string Description { get; set; }
    }
}
