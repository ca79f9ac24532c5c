using System.Text;

namespace ChemiJson
{
    /// <summary>
    /// A JSON object ({}): named members in the order they were added.
    /// </summary>
    public class JsonObjectCollection : JsonCollection
    {
        public JsonObjectCollection() : base(null)
        {
        }

        public JsonObjectCollection(string name) : base(name)
        {
        }

        /// <summary>
        /// The member with this name (the last one when a name repeats), or null when there is none.
        /// </summary>
        public JsonObject this[string name]
        {
            get
            {
                for (int i = m_lItems.Count - 1; i >= 0; i--)
                {
                    if (m_lItems[i].GetName() == name)
                        return m_lItems[i];
                }
                return null;
            }
        }

        /// <summary>
        /// The member's value as an int, or defaultValue when the member is missing or null.
        /// </summary>
        public int GetInt(string name, int defaultValue)
        {
            JsonObject member = this[name];
            if (member == null || member.GetValue() == null)
                return defaultValue;
            return int.Parse(member.GetValue().ToString());
        }

        /// <summary>
        /// The member's value as a bool (true/false, or a number: nonzero is true), or defaultValue
        /// when the member is missing or null.
        /// </summary>
        public bool GetBool(string name, bool defaultValue)
        {
            JsonObject member = this[name];
            if (member == null || member.GetValue() == null)
                return defaultValue;
            object value = member.GetValue();
            if (value is bool)
                return (bool)value;
            if (value is long)
                return (long)value != 0;
            return bool.Parse(value.ToString());
        }

        /// <summary>
        /// The member's value as text, or defaultValue when the member is missing or null.
        /// </summary>
        public string GetString(string name, string defaultValue)
        {
            JsonObject member = this[name];
            if (member == null || member.GetValue() == null)
                return defaultValue;
            return member.GetValue().ToString();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append('{');
            for (int i = 0; i < m_lItems.Count; i++)
            {
                if (i != 0)
                    sb.Append(',');
                sb.Append(Quote(m_lItems[i].GetName() ?? string.Empty));
                sb.Append(':');
                sb.Append(m_lItems[i].ToString());
            }
            sb.Append('}');
            return sb.ToString();
        }
    }
}
