/*
 * Represents a JSON null; it carries only an optional member name.
 */
namespace ChemiJson
{
    /// <summary>
    /// JSON null: GetValue() is null.
    /// </summary>
    public class JsonNullValue : JsonObject
    {
        public JsonNullValue(string name) : base(name)
        {
        }

        /// <summary>
        /// Because this returns null, the JsonObjectCollection getters return their default value
        /// for it.
        /// </summary>
        public override object GetValue()
        {
            return null;
        }

        public override string ToString()
        {
            return "null";
        }
    }
}
