/*
 * Wraps one bool and prints it as the lowercase JSON literal.
 */
namespace ChemiJson
{
    public class JsonBooleanValue : JsonObject
    {
        private bool m_isValue;

        public JsonBooleanValue(bool value) : base(null)
        {
            m_isValue = value;
        }

        public JsonBooleanValue(string name, bool value) : base(name)
        {
            m_isValue = value;
        }

        /// <summary>
        /// Returns the boxed bool. JsonObjectCollection.GetBool checks for this type before it
        /// falls back to parsing text.
        /// </summary>
        public override object GetValue()
        {
            return m_isValue;
        }

        public override string ToString()
        {
            return m_isValue ? "true" : "false";
        }
    }
}
