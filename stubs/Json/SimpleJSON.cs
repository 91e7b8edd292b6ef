// Small working replacement for SimpleJSON (outside code), in its old string-only form: a node converts
// implicitly to string only, so that `switch (obj["Result"])` compiles; a missing key gives a node that
// compares equal to null. Parsing is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>The tree of a JSON text; null for an empty or malformed text.</summary>
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON)) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(aJSON)) return JSONNode.From(doc.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    public class JSONNode
    {
        static readonly JSONNode Missing = new JSONNode();

        string value;
        string raw;
        Dictionary<string, JSONNode> members;
        List<JSONNode> items;

        internal static JSONNode From(JsonElement e)
        {
            var node = new JSONNode { raw = e.GetRawText() };
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    node.members = new Dictionary<string, JSONNode>();
                    foreach (JsonProperty p in e.EnumerateObject()) node.members[p.Name] = From(p.Value);
                    break;
                case JsonValueKind.Array:
                    node.items = new List<JSONNode>();
                    foreach (JsonElement item in e.EnumerateArray()) node.items.Add(From(item));
                    break;
                case JsonValueKind.String:
                    node.value = e.GetString();
                    break;
                case JsonValueKind.Null:
                    break;
                default:
                    node.value = node.raw;
                    break;
            }
            return node;
        }

        bool IsNothing { get { return value == null && members == null && items == null; } }

        public virtual JSONNode this[string aKey]
        {
            get
            {
                JSONNode n;
                return members != null && members.TryGetValue(aKey, out n) ? n : Missing;
            }
        }

        public virtual JSONNode this[int aIndex]
        {
            get { return items != null && aIndex >= 0 && aIndex < items.Count ? items[aIndex] : Missing; }
        }

        public virtual int Count { get { return items != null ? items.Count : members != null ? members.Count : 0; } }

        public static implicit operator string(JSONNode d)
        {
            if (ReferenceEquals(d, null)) return null;
            return d.value ?? (d.IsNothing ? null : d.raw);
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null) return ReferenceEquals(a, null) || a.IsNothing;
            if (ReferenceEquals(a, null)) return false;
            if (b is string) return (string)a == (string)b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }

        public override bool Equals(object obj) { return this == obj; }
        public override int GetHashCode() { return raw == null ? 0 : raw.GetHashCode(); }
        public override string ToString() { return raw ?? ""; }
    }
}
