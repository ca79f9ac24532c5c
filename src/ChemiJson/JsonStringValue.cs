/*
 * Holds one text value and prints it quoted and escaped through JsonObject.Quote.
 */
namespace ChemiJson
{
    public class JsonStringValue : JsonObject
    {
        private string m_strValue;

        public JsonStringValue(string value) : base(null)
        {
            m_strValue = value;
        }

        public JsonStringValue(string name, string value) : base(name)
        {
            m_strValue = value;
        }

        public override object GetValue()
        {
            return m_strValue;
        }

        public override string ToString()
        {
            // A null string prints as a JSON null instead of "" and has a null GetValue. The
            // JsonObjectCollection getters therefore give their default for it.
            return m_strValue == null ? "null" : Quote(m_strValue);
        }
    }
}
