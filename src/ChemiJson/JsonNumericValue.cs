using System.Globalization;

namespace ChemiJson
{
    /// <summary>
    /// A JSON number. An integral number is held as a long, so its ToString() prints like an
    /// integer (1700000060000); any other number is a double.
    /// </summary>
    public class JsonNumericValue : JsonObject
    {
        private object m_pValue;

        public JsonNumericValue(long value) : base(null)
        {
            m_pValue = value;
        }

        public JsonNumericValue(string name, long value) : base(name)
        {
            m_pValue = value;
        }

        public JsonNumericValue(double value) : base(null)
        {
            m_pValue = value;
        }

        public JsonNumericValue(string name, double value) : base(name)
        {
            m_pValue = value;
        }

        public override object GetValue()
        {
            return m_pValue;
        }

        public override string ToString()
        {
            if (m_pValue is long)
                return ((long)m_pValue).ToString(CultureInfo.InvariantCulture);
            return ((double)m_pValue).ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
