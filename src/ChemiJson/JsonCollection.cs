/*
 * Shared storage for JSON objects and arrays. Members go into one list in the order Add receives
 * them. The list is exposed by count, by position and by enumeration, and subclasses read it
 * directly to print their own brackets.
 */
using System.Collections;
using System.Collections.Generic;

namespace ChemiJson
{
    /// <summary>
    /// Base of objects and arrays: an ordered list of values.
    /// </summary>
    public abstract class JsonCollection : JsonObject, IEnumerable<JsonObject>
    {
        /// <summary>
        /// Duplicate entries are kept. JsonObjectCollection's name lookup scans from the end, so
        /// the latest entry with a name wins.
        /// </summary>
        protected List<JsonObject> m_lItems = new List<JsonObject>();

        protected JsonCollection(string name) : base(name)
        {
        }

        public int Count
        {
            get { return m_lItems.Count; }
        }

        /// <summary>
        /// An index outside 0..Count-1 throws ArgumentOutOfRangeException from the list.
        /// </summary>
        public JsonObject this[int index]
        {
            get { return m_lItems[index]; }
        }

        public virtual void Add(JsonObject item)
        {
            m_lItems.Add(item);
        }

        // A collection's value is the collection itself.
        public override object GetValue()
        {
            return this;
        }

        public IEnumerator<JsonObject> GetEnumerator()
        {
            return m_lItems.GetEnumerator();
        }

        /// <summary>
        /// The non-generic form lets plain IEnumerable code iterate the same list.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_lItems.GetEnumerator();
        }
    }
}
