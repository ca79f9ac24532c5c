/*
 * Holds an ordered list of values and writes it as JSON array text. Each element prints through
 * its own ToString; any names the elements carry are not written.
 */
using System.Text;

namespace ChemiJson
{
    /// <summary>
    /// A JSON array ([]).
    /// </summary>
    public class JsonArrayCollection : JsonCollection
    {
        public JsonArrayCollection(string name) : base(name)
        {
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append('[');
            // Commas go only between elements, so an empty list prints "[]" and two numbers print
            // "[1,2]".
            for (int i = 0; i < m_lItems.Count; i++)
            {
                if (i != 0)
                    sb.Append(',');
                sb.Append(m_lItems[i].ToString());
            }
            sb.Append(']');
            return sb.ToString();
        }
    }
}
