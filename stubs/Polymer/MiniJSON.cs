// Stands in for Polymer's MiniJSON: a small JSON encoder and decoder. jsonDecode gives Hashtable (objects),
// ArrayList (arrays), double (numbers), string, bool and null, or null when the text is not JSON.
// jsonEncode writes dictionaries, lists, strings, numbers, bools and null; it gives null for a value it
// cannot write.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Polymer
{
    public class MiniJSON
    {
        public static object jsonDecode(string json)
        {
            if (json == null)
            {
                return null;
            }
            Parser parser = new Parser(json);
            object value;
            if (!parser.TryParseValue(out value))
            {
                return null;
            }
            parser.SkipWhite();
            return parser.IsEnd ? value : null;
        }

        public static string jsonEncode(object json)
        {
            StringBuilder builder = new StringBuilder();
            return Serialize(json, builder) ? builder.ToString() : null;
        }

        private sealed class Parser
        {
            private readonly string m_strJson;
            private int m_iIndex;

            public Parser(string json)
            {
                m_strJson = json;
            }

            public bool IsEnd
            {
                get { return m_iIndex >= m_strJson.Length; }
            }

            public void SkipWhite()
            {
                while (m_iIndex < m_strJson.Length && char.IsWhiteSpace(m_strJson[m_iIndex]))
                {
                    m_iIndex++;
                }
            }

            public bool TryParseValue(out object value)
            {
                value = null;
                SkipWhite();
                if (IsEnd)
                {
                    return false;
                }
                char c = m_strJson[m_iIndex];
                switch (c)
                {
                    case '{':
                        return TryParseObject(out value);
                    case '[':
                        return TryParseArray(out value);
                    case '"':
                        {
                            string text;
                            bool ok = TryParseString(out text);
                            value = text;
                            return ok;
                        }
                    case 't':
                        value = true;
                        return TryWord("true");
                    case 'f':
                        value = false;
                        return TryWord("false");
                    case 'n':
                        value = null;
                        return TryWord("null");
                    default:
                        if (c == '-' || char.IsDigit(c))
                        {
                            return TryParseNumber(out value);
                        }
                        return false;
                }
            }

            private bool TryWord(string word)
            {
                if (string.CompareOrdinal(m_strJson, m_iIndex, word, 0, word.Length) != 0)
                {
                    return false;
                }
                m_iIndex += word.Length;
                return true;
            }

            private bool TryParseObject(out object value)
            {
                value = null;
                Hashtable table = new Hashtable();
                m_iIndex++;
                SkipWhite();
                if (!IsEnd && m_strJson[m_iIndex] == '}')
                {
                    m_iIndex++;
                    value = table;
                    return true;
                }
                while (true)
                {
                    SkipWhite();
                    if (IsEnd || m_strJson[m_iIndex] != '"')
                    {
                        return false;
                    }
                    string key;
                    if (!TryParseString(out key))
                    {
                        return false;
                    }
                    SkipWhite();
                    if (IsEnd || m_strJson[m_iIndex] != ':')
                    {
                        return false;
                    }
                    m_iIndex++;
                    object item;
                    if (!TryParseValue(out item))
                    {
                        return false;
                    }
                    table[key] = item;
                    SkipWhite();
                    if (IsEnd)
                    {
                        return false;
                    }
                    char c = m_strJson[m_iIndex++];
                    if (c == '}')
                    {
                        value = table;
                        return true;
                    }
                    if (c != ',')
                    {
                        return false;
                    }
                }
            }

            private bool TryParseArray(out object value)
            {
                value = null;
                ArrayList list = new ArrayList();
                m_iIndex++;
                SkipWhite();
                if (!IsEnd && m_strJson[m_iIndex] == ']')
                {
                    m_iIndex++;
                    value = list;
                    return true;
                }
                while (true)
                {
                    object item;
                    if (!TryParseValue(out item))
                    {
                        return false;
                    }
                    list.Add(item);
                    SkipWhite();
                    if (IsEnd)
                    {
                        return false;
                    }
                    char c = m_strJson[m_iIndex++];
                    if (c == ']')
                    {
                        value = list;
                        return true;
                    }
                    if (c != ',')
                    {
                        return false;
                    }
                }
            }

            private bool TryParseString(out string value)
            {
                value = null;
                StringBuilder builder = new StringBuilder();
                m_iIndex++;
                while (m_iIndex < m_strJson.Length)
                {
                    char c = m_strJson[m_iIndex++];
                    if (c == '"')
                    {
                        value = builder.ToString();
                        return true;
                    }
                    if (c != '\\')
                    {
                        builder.Append(c);
                        continue;
                    }
                    if (IsEnd)
                    {
                        return false;
                    }
                    char escape = m_strJson[m_iIndex++];
                    switch (escape)
                    {
                        case '"':
                        case '\\':
                        case '/':
                            builder.Append(escape);
                            break;
                        case 'b':
                            builder.Append('\b');
                            break;
                        case 'f':
                            builder.Append('\f');
                            break;
                        case 'n':
                            builder.Append('\n');
                            break;
                        case 'r':
                            builder.Append('\r');
                            break;
                        case 't':
                            builder.Append('\t');
                            break;
                        case 'u':
                            {
                                int code;
                                if (m_iIndex + 4 > m_strJson.Length || !int.TryParse(m_strJson.Substring(m_iIndex, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                                {
                                    return false;
                                }
                                builder.Append((char)code);
                                m_iIndex += 4;
                                break;
                            }
                        default:
                            return false;
                    }
                }
                return false;
            }

            private bool TryParseNumber(out object value)
            {
                value = null;
                int start = m_iIndex;
                while (m_iIndex < m_strJson.Length && "+-0123456789.eE".IndexOf(m_strJson[m_iIndex]) >= 0)
                {
                    m_iIndex++;
                }
                double number;
                if (!double.TryParse(m_strJson.Substring(start, m_iIndex - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return false;
                }
                value = number;
                return true;
            }
        }

        private static bool Serialize(object value, StringBuilder builder)
        {
            if (value == null)
            {
                builder.Append("null");
                return true;
            }
            if (value is string)
            {
                SerializeString((string)value, builder);
                return true;
            }
            if (value is char)
            {
                SerializeString(value.ToString(), builder);
                return true;
            }
            if (value is bool)
            {
                builder.Append((bool)value ? "true" : "false");
                return true;
            }
            if (value is IDictionary)
            {
                IDictionary dictionary = (IDictionary)value;
                builder.Append('{');
                bool isFirst = true;
                foreach (DictionaryEntry entry in dictionary)
                {
                    if (!isFirst)
                    {
                        builder.Append(',');
                    }
                    isFirst = false;
                    SerializeString(Convert.ToString(entry.Key, CultureInfo.InvariantCulture), builder);
                    builder.Append(':');
                    if (!Serialize(entry.Value, builder))
                    {
                        return false;
                    }
                }
                builder.Append('}');
                return true;
            }
            if (value is IList)
            {
                builder.Append('[');
                bool isFirst = true;
                foreach (object item in (IList)value)
                {
                    if (!isFirst)
                    {
                        builder.Append(',');
                    }
                    isFirst = false;
                    if (!Serialize(item, builder))
                    {
                        return false;
                    }
                }
                builder.Append(']');
                return true;
            }
            if (value is double || value is float || value is decimal)
            {
                double number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (double.IsNaN(number) || double.IsInfinity(number))
                {
                    return false;
                }
                builder.Append(number.ToString("R", CultureInfo.InvariantCulture));
                return true;
            }
            if (value is int || value is long || value is short || value is byte || value is sbyte || value is uint || value is ulong || value is ushort)
            {
                builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                return true;
            }
            if (value is Enum)
            {
                builder.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                return true;
            }
            return false;
        }

        private static void SerializeString(string text, StringBuilder builder)
        {
            builder.Append('"');
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"':
                        builder.Append("\\\"");
                        break;
                    case '\\':
                        builder.Append("\\\\");
                        break;
                    case '\b':
                        builder.Append("\\b");
                        break;
                    case '\f':
                        builder.Append("\\f");
                        break;
                    case '\n':
                        builder.Append("\\n");
                        break;
                    case '\r':
                        builder.Append("\\r");
                        break;
                    case '\t':
                        builder.Append("\\t");
                        break;
                    default:
                        if (c < ' ')
                        {
                            builder.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            builder.Append('"');
        }
    }
}
