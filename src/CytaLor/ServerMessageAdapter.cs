using Lean;

namespace CytaLor
{
    /// <summary>
    /// A server's error code as the player's text: the phrase "MESSAGE_SERVER_LOGIC_code" or
    /// "MESSAGE_SERVER_API_code"; empty when no phrase has that code.
    /// </summary>
    public static class ServerMessageAdapter
    {
        public static string GetMessageFromServer(int code, MESSAGE_TYPE type)
        {
            string key = type + "_" + code;
            return LeanLocalization.Translations.ContainsKey(key) ? LeanLocalization.GetTranslationText(key) : string.Empty;
        }
    }

    /// <summary>A web error code as the phrase the command popup shows ("ERROR_CODE_code", or ERROR_UNKNOW).</summary>
    public static class ErrorCodeManager
    {
        public static string GetErrorCode(int code)
        {
            string key = "ERROR_CODE_" + code;
            return LeanLocalization.Translations.ContainsKey(key) ? key : "ERROR_UNKNOW";
        }
    }
}
