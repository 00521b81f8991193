// Stand-in for the SimpleJSON library (JSON.Parse, JSONNode): parses and writes for real by handing on to
// Newtonsoft.Json. Only the members the built files call.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public partial class JSONNode
    {
        readonly JToken token;

        public JSONNode(JToken token) { this.token = token; }

        public static JSONNode Parse(string json) { return new JSONNode(JToken.Parse(json)); }

        /// <summary>The member of an object; a missing one is a node holding null, as in SimpleJSON.</summary>
        public JSONNode this[string key]
        {
            get { return new JSONNode(token is JObject o ? o[key] : null); }
        }

        public string Value
        {
            get { return token == null || token.Type == JTokenType.Null ? string.Empty : token.ToString(Formatting.None).Trim('"'); }
        }

        public override string ToString()
        {
            return token == null ? "null" : token.ToString(Formatting.None);
        }
    }

    public static partial class JSON
    {
        public static JSONNode Parse(string json) { return JSONNode.Parse(json); }
    }
}
