namespace ObroTor
{
    /// <summary>The outcome of a web call of the second fish game: the body, or an error code, or a timeout.</summary>
    public class ResponseData
    {
        public string data;
        public int errorCode;
        public int statusCodeFishingJoy;
        public bool isTimeOut;
    }
}
