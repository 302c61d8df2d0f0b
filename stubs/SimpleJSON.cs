// Stand-in for SimpleJSON, handing on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        JsonElement element;

        public JSONNode(JsonElement element)
        {
            this.element = element;
        }

        /// <summary>
        /// Missing keys throw here; real SimpleJSON returns a placeholder.
        /// </summary>
        public JSONNode this[string key] => new JSONNode(element.GetProperty(key));
        public string Value => element.GetString();
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            return new JSONNode(JsonDocument.Parse(text).RootElement);
        }
    }
}
