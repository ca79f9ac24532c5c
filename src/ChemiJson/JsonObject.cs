using System.Globalization;
using System.Text;

namespace ChemiJson
{
    /// <summary>
    /// A JSON value, named when it is a member of an object. GetValue() gives the .NET value and
    /// ToString() the JSON text.
    /// </summary>
    public abstract class JsonObject
    {
        protected string m_strName;

        protected JsonObject(string name)
        {
            m_strName = name;
        }

        public string GetName()
        {
            return m_strName;
        }

        public abstract object GetValue();

        public abstract override string ToString();

        // Quotes and escapes a string as JSON text.
        public static string Quote(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length + 2);
            sb.Append('"');
            foreach (char c in value)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < 0x20)
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
            return sb.ToString();
        }
    }
}
