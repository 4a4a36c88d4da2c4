// Replacement for the Umeng plugin's JSON array node (built by JSON.Parse for "[...]").
using System.Collections.Generic;
using System.IO;

namespace Umeng
{
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNodeType Tag
        {
            get { return JSONNodeType.Array; }
        }

        /// <summary>
        /// Out of range reads give null and writes are ignored; null is stored as JSONNull.
        /// </summary>
        public override JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= m_List.Count)
                {
                    return null;
                }
                return m_List[aIndex];
            }
            set
            {
                if (aIndex < 0 || aIndex >= m_List.Count)
                {
                    return;
                }
                m_List[aIndex] = value ?? new JSONNull();
            }
        }

        public override int Count
        {
            get { return m_List.Count; }
        }

        /// <summary>
        /// Appends the item; an array has no keys, so aKey is not used.
        /// </summary>
        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(aItem ?? new JSONNull());
        }

        public override JSONNode Remove(int aIndex)
        {
            if (aIndex < 0 || aIndex >= m_List.Count)
            {
                return null;
            }
            JSONNode tmp = m_List[aIndex];
            m_List.RemoveAt(aIndex);
            return tmp;
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            return m_List.Remove(aNode) ? aNode : null;
        }

        public override IEnumerable<JSONNode> Children
        {
            get
            {
                foreach (JSONNode n in m_List)
                {
                    yield return n;
                }
            }
        }

        public override string ToString()
        {
            string result = "[";
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0)
                {
                    result += ", ";
                }
                result += m_List[i].ToString();
            }
            return result + "]";
        }

        internal override string ToString(string aIndent, string aPrefix)
        {
            string result = "[ ";
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0)
                {
                    result += ", ";
                }
                result += "\n" + aPrefix + aIndent + m_List[i].ToString(aIndent, aPrefix + aIndent);
            }
            return result + "\n" + aPrefix + "]";
        }

        /// <summary>
        /// Tag byte, int count, then each item's own bytes.
        /// </summary>
        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Array);
            aWriter.Write(m_List.Count);
            foreach (JSONNode n in m_List)
            {
                n.Serialize(aWriter);
            }
        }
    }
}
