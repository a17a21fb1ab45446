// Stand-in for SimpleJSON (no registry serves it): the members that the game's scripts call, handing the
// parsing to System.Text.Json. A missing key gives a node whose Value is "".
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text) { return new JSONNode(JsonNode.Parse(text)); }
    }

    public class JSONNode
    {
        private readonly JsonNode _node;

        internal JSONNode(JsonNode node) { _node = node; }

        public JSONNode this[string key]
        {
            get
            {
                JsonNode child = null;
                return new JSONNode(_node is JsonObject o && o.TryGetPropertyValue(key, out child) ? child : null);
            }
        }

        public string Value
        {
            get
            {
                string text;
                return _node is JsonValue v ? (v.TryGetValue(out text) ? text : v.ToJsonString()) : string.Empty;
            }
        }

        public override string ToString() { return _node == null ? string.Empty : _node.ToJsonString(); }
    }
}
