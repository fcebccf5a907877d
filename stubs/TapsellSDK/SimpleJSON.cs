// Stand-in for the Tapsell SDK's SimpleJSON reader: JSON.Parse and node["key"].AsBool, parsed by
// System.Text.Json.
using System.Text.Json;

namespace TapsellSimpleJSON
{
    public static class JSON
    {
        /// <summary>
        /// Returns null when the text is not JSON.
        /// </summary>
        public static JSONNode Parse(string text)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(text ?? ""))
                {
                    return new JSONNode(doc.RootElement.Clone());
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    public class JSONNode
    {
        private readonly JsonElement value;

        internal JSONNode(JsonElement value)
        {
            this.value = value;
        }

        /// <summary>
        /// A missing key, or a key asked of a non-object, gives an empty node.
        /// </summary>
        public JSONNode this[string key]
        {
            get
            {
                JsonElement child;
                if (value.ValueKind == JsonValueKind.Object && value.TryGetProperty(key, out child))
                    return new JSONNode(child);
                return new JSONNode(default(JsonElement));
            }
        }

        /// <summary>
        /// True for JSON true or the string "true"; false for anything else, missing included.
        /// </summary>
        public bool AsBool
        {
            get
            {
                bool parsed;
                if (value.ValueKind == JsonValueKind.String)
                    return bool.TryParse(value.GetString(), out parsed) && parsed;
                return value.ValueKind == JsonValueKind.True;
            }
        }
    }
}
