/*
 * Builds the JsonObject tree from JSON text by recursive descent over one string and one shared
 * cursor. Parse resets both. ParseValue then looks at the current character and hands off to the
 * object, array, string, number or literal reader, and objects and arrays call ParseValue again
 * for each element. Each reader starts with the cursor on its first character and leaves it just
 * past what it consumed. SkipSpace runs between tokens. Most failures are built by Error, which
 * appends the cursor position.
 */
using System;
using System.Globalization;
using System.Text;

namespace ChemiJson
{
    /// <summary>
    /// Reads JSON text: an object gives a JsonObjectCollection, an array a JsonArrayCollection, a
    /// single value its value class. Malformed text throws FormatException.
    /// </summary>
    public class JsonTextParser
    {
        /// <summary>
        /// Set by each Parse call, so one instance can be reused but must not run two parses at the
        /// same time.
        /// </summary>
        private string m_strText;
        private int m_iPos;

        public JsonObject Parse(string json)
        {
            if (json == null)
                throw new ArgumentNullException("json");

            m_strText = json;
            m_iPos = 0;

            SkipSpace();
            // A null name marks the top-level value. Member names are passed down so values are
            // built already named.
            JsonObject result = ParseValue(null);
            SkipSpace();
            // The whole text must be one value. In "1 2" the number ends, SkipSpace stops at index
            // 2, and the call throws.
            if (m_iPos != m_strText.Length)
                throw Error("unexpected text after the value");

            return result;
        }

        private JsonObject ParseValue(string name)
        {
            if (m_iPos >= m_strText.Length)
                throw Error("unexpected end of text");

            char c = m_strText[m_iPos];
            switch (c)
            {
                case '{': return ParseObject(name);
                case '[': return ParseArray(name);
                case '"': return new JsonStringValue(name, ParseString());
                // ReadWord checks the whole literal, so "tru" or "nulx" fails here rather than
                // being taken from its first letter.
                case 't': ReadWord("true"); return new JsonBooleanValue(name, true);
                case 'f': ReadWord("false"); return new JsonBooleanValue(name, false);
                case 'n': ReadWord("null"); return new JsonNullValue(name);
            }

            // A number may start only with '-' or a digit, so "+1" and ".5" are rejected as
            // unexpected characters.
            if (c == '-' || (c >= '0' && c <= '9'))
                return ParseNumber(name);

            throw Error("unexpected character '" + c + "'");
        }

        private JsonObjectCollection ParseObject(string name)
        {
            JsonObjectCollection collection = new JsonObjectCollection(name);
            // Steps over '{'. The empty check must come before the loop, which otherwise demands a
            // quoted member name.
            m_iPos++;
            SkipSpace();
            if (Peek() == '}')
            {
                m_iPos++;
                return collection;
            }

            while (true)
            {
                SkipSpace();
                // A trailing comma such as {"a":1,} ends up here, because '}' follows the comma
                // where a name is required.
                if (Peek() != '"')
                    throw Error("member name expected");
                string memberName = ParseString();
                SkipSpace();
                Expect(':');
                SkipSpace();
                collection.Add(ParseValue(memberName));
                SkipSpace();

                char c = Peek();
                // The cursor moves past the separator before it is checked, so a bad separator is
                // reported one position after it.
                m_iPos++;
                if (c == '}')
                    return collection;
                if (c != ',')
                    throw Error("',' or '}' expected");
            }
        }

        private JsonArrayCollection ParseArray(string name)
        {
            JsonArrayCollection collection = new JsonArrayCollection(name);
            m_iPos++;
            SkipSpace();
            if (Peek() == ']')
            {
                m_iPos++;
                return collection;
            }

            while (true)
            {
                SkipSpace();
                // Array elements are unnamed. A trailing comma such as [1,] fails in ParseValue on
                // ']'.
                collection.Add(ParseValue(null));
                SkipSpace();

                char c = Peek();
                m_iPos++;
                if (c == ']')
                    return collection;
                if (c != ',')
                    throw Error("',' or ']' expected");
            }
        }

        private string ParseString()
        {
            // Raw control characters between the quotes are copied unchanged. Only backslash
            // sequences are translated.
            Expect('"');
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                if (m_iPos >= m_strText.Length)
                    throw Error("unterminated string");

                char c = m_strText[m_iPos++];
                if (c == '"')
                    return sb.ToString();

                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }

                if (m_iPos >= m_strText.Length)
                    throw Error("unterminated string");

                char e = m_strText[m_iPos++];
                switch (e)
                {
                    case '"': sb.Append('"'); break;
                    case '\\': sb.Append('\\'); break;
                    case '/': sb.Append('/'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        // Four characters must remain. Non-hex digits make int.Parse throw its own
                        // FormatException, without the cursor position.
                        if (m_iPos + 4 > m_strText.Length)
                            throw Error("bad \\u escape");
                        sb.Append((char)int.Parse(m_strText.Substring(m_iPos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        m_iPos += 4;
                        break;
                    default:
                        throw Error("bad escape '\\" + e + "'");
                }
            }
        }

        private JsonNumericValue ParseNumber(string name)
        {
            int start = m_iPos;
            bool isIntegral = true;

            if (Peek() == '-')
                m_iPos++;
            // The scan takes any run of digits and sign, dot or exponent characters and leaves
            // validity to TryParse. "1-2" is consumed whole and then rejected.
            while (m_iPos < m_strText.Length)
            {
                char c = m_strText[m_iPos];
                if (c >= '0' && c <= '9')
                {
                    m_iPos++;
                }
                else if (c == '.' || c == 'e' || c == 'E' || c == '+' || c == '-')
                {
                    isIntegral = false;
                    m_iPos++;
                }
                else
                {
                    break;
                }
            }

            string text = m_strText.Substring(start, m_iPos - start);

            long longValue;
            // "-12" becomes a long. "1.5e3" is marked non-integral and becomes the double 1500.
            // "99999999999999999999" overflows long and falls through to double 1E+20.
            if (isIntegral && long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out longValue))
                return new JsonNumericValue(name, longValue);

            double doubleValue;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
                return new JsonNumericValue(name, doubleValue);

            throw Error("bad number '" + text + "'");
        }

        private void ReadWord(string word)
        {
            // CompareOrdinal also returns nonzero when fewer than word.Length characters remain,
            // so a literal cut off at the end fails.
            if (string.CompareOrdinal(m_strText, m_iPos, word, 0, word.Length) != 0)
                throw Error("'" + word + "' expected");
            m_iPos += word.Length;
        }

        private void Expect(char c)
        {
            if (Peek() != c)
                throw Error("'" + c + "' expected");
            m_iPos++;
        }

        private char Peek()
        {
            // Throwing here rather than returning a sentinel turns every premature end of text
            // into a FormatException.
            if (m_iPos >= m_strText.Length)
                throw Error("unexpected end of text");
            return m_strText[m_iPos];
        }

        private void SkipSpace()
        {
            // char.IsWhiteSpace also accepts Unicode spaces such as the no-break space.
            while (m_iPos < m_strText.Length && char.IsWhiteSpace(m_strText[m_iPos]))
                m_iPos++;
        }

        private FormatException Error(string message)
        {
            // The position is the zero-based cursor index at the moment of failure. Callers throw
            // the returned exception themselves.
            return new FormatException("JSON: " + message + " at " + m_iPos);
        }
    }
}
