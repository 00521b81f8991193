using System.Collections.Generic;

namespace DraleTiaPlugin
{
    /// <summary>
    /// A hub's "message" push: a message code, its parameters and, for some codes, the text itself.
    /// </summary>
    public class MessageObj
    {
        public int Code;
        public List<string> Prms;
        public string Content;
    }
}
