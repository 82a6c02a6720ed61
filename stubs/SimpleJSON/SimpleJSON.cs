// Stand-in for the SimpleJSON library: the node API that the game files call (JSON.Parse, JSONNode, JSONArray).
// Parsing is handed to Newtonsoft.Json; this is only a thin wrapper over its tokens.
// A missing key or index gives a node that reads as 0, "" or false and equals null;
// the JSON literal null reads as the text "null".
using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            var reader = new JsonTextReader(new StringReader(aJSON));
            reader.DateParseHandling = DateParseHandling.None;
            reader.FloatParseHandling = FloatParseHandling.Decimal;
            return JSONNode.Wrap(JToken.ReadFrom(reader));
        }
    }

    public class JSONNode
    {
        readonly JToken token; // null for a missing key or index

        internal JSONNode(JToken token) { this.token = token; }

        internal static JSONNode Wrap(JToken token)
        {
            return token is JArray ? new JSONArray(token) : new JSONNode(token);
        }

        /// <summary>
        /// The indexers are read-only here, while SimpleJSON also lets a key or an index be set.
        /// </summary>
        public JSONNode this[string aKey]
        {
            get
            {
                var obj = token as JObject;
                JToken child;
                return obj != null && obj.TryGetValue(aKey, out child) ? Wrap(child) : new JSONNode(null);
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                var arr = token as JArray;
                return arr != null && aIndex >= 0 && aIndex < arr.Count ? Wrap(arr[aIndex]) : new JSONNode(null);
            }
        }

        public int Count { get { var c = token as JContainer; return c == null ? 0 : c.Count; } }

        public bool Contains(string aKey)
        {
            var obj = token as JObject;
            return obj != null && obj.ContainsKey(aKey);
        }

        public string Value
        {
            get
            {
                var v = token as JValue;
                if (v == null) return "";
                if (v.Type == JTokenType.Null) return "null";
                if (v.Type == JTokenType.Boolean) return (bool)v.Value ? "true" : "false";
                return Convert.ToString(v.Value, CultureInfo.InvariantCulture);
            }
        }

        public JSONArray AsArray { get { return this as JSONArray; } }

        public int AsInt { get { return (int)AsDouble; } }
        public uint AsUInt { get { return (uint)AsLong; } }
        public long AsLong { get { long v; return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (long)AsDouble; } }
        public ulong AsULong { get { ulong v; return ulong.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; } }
        public float AsFloat { get { return (float)AsDouble; } }
        public double AsDouble { get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0; } }
        /// <summary>
        /// Only the text true or false, in any case, parses, and any other text gives false;
        /// SimpleJSON reads any other non-empty text as true.
        /// </summary>
        public bool AsBool { get { bool v; return bool.TryParse(Value, out v) && v; } }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.token == null;
            var bNode = b as JSONNode;
            bool bNull = b == null || (bNode != null && bNode.token == null);
            if (aNull || bNull) return aNull && bNull;
            // Two distinct nodes with equal JSON content compare equal here, where SimpleJSON
            // compares node references.
            return ReferenceEquals(a, b) || (bNode != null && JToken.DeepEquals(a.token, bNode.token));
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }

        public override bool Equals(object obj) { return this == obj; }

        public override int GetHashCode() { return token == null ? 0 : JToken.EqualityComparer.GetHashCode(token); }

        public override string ToString() { return token == null ? "" : token.ToString(Formatting.None); }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JToken token) : base(token) { }
    }
}
