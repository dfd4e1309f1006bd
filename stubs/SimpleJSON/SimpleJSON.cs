// Stand-in for SimpleJSON: parsing and reading are handed on to Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => JSONNode.Wrap(JToken.Parse(aJSON));
    }

    public abstract class JSONNode
    {
        protected readonly JToken token;

        protected JSONNode(JToken token)
        {
            this.token = token;
        }

        internal static JSONNode Wrap(JToken token) => token is JArray ? new JSONArray(token) : (JSONNode)new JSONValue(token);

        // A missing entry reads as an empty node, whose Value is "".
        public virtual JSONNode this[int aIndex] =>
            Wrap(token is JArray array && aIndex >= 0 && aIndex < array.Count ? array[aIndex] : null);

        public virtual JSONNode this[string aKey] => Wrap((token as JObject)?[aKey]);

        /// <summary>
        /// Arrays and objects give their JSON text here, whereas SimpleJSON's arrays and objects
        /// give "".
        /// </summary>
        public virtual string Value => token == null || token.Type == JTokenType.Null ? "" :
            token is JValue value ? System.Convert.ToString(value.Value, System.Globalization.CultureInfo.InvariantCulture) : token.ToString();

        public virtual JSONArray AsArray => this as JSONArray;
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JToken token) : base(token) { }
    }

    class JSONValue : JSONNode
    {
        internal JSONValue(JToken token) : base(token) { }
    }
}
