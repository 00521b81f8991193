namespace ObroTor
{
    /// <summary>
    /// Parameter keys of the time sync: the client's send time and the server's answer.
    /// </summary>
    public enum ParameterCode : byte
    {
        TIME = 1,
        CLIENT_SEND_TIME = 2,
        SERVER_TIME = 3
    }
}
